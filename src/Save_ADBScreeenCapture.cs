/*
 * Saves a screenshot through Shell.ScreenCapture.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsData.Save, "ADBScreenCapture")]
    public class Save_ADBScreeenCapture : Cmdlet
    {
        [Parameter(Position = 0)]
        public string Path { get; set; }
        protected override void ProcessRecord()
        {
            // Every capture passes the fixed device path /sdcard/Download/_screencap.png as the
            // second argument.
            Shell.ScreenCapture(Path, "/sdcard/Download/_screencap.png");
            // Android.Output is read only after ScreenCapture returns.
            WriteObject(Android.Output);
        }
    }
}
