/*
 * Records the screen through Shell.ScreenRecord, passing the local Path, a time limit, a bit rate,
 * an optional size and the fixed device file /sdcard/Download/_screenrecord.mp4.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsData.Save, "ADBScreenRecoder")]
    public class Save_ADBScreenRecoder : Cmdlet
    {
        [Parameter(Position = 0)]
        public string Path { get; set; }
        [Parameter(Position = 1)]
        public int TimeLimit;
        [Parameter(Position = 2)]
        public int BitRate;
        [Parameter(Position = 3)]
        [ValidatePattern(@"^[0-9]+x[0-9]+$")]
        [AllowNull]
        public string Size { get; set; }
        protected override void ProcessRecord()
        {
            Shell.ScreenRecord(Path, TimeLimit, BitRate, Size, "/sdcard/Download/_screenrecord.mp4");
        }
    }
}
