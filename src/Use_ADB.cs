/*
 * Runs a raw adb command line built as "adb.exe " followed by Args, which defaults to "version".
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsOther.Use, "ADB")]
    [Alias("psadbex")]
    public class Use_ADB : Cmdlet
    {
        [Parameter(Position = 0)]
        public string Args = "version";
        [Parameter(Position = 1)]
        public SwitchParameter Async { get; set; }
        protected override void ProcessRecord()
        {
            // With Async the command goes to ADBCmd.GetADBAsync and nothing is written. Otherwise
            // the result of Android.ADB.GetADBRaw is written.
            if (Async)
                ADBCmd.GetADBAsync("adb.exe " + Args);
            else
                WriteObject(Android.ADB.GetADBRaw("adb.exe " + Args));
        }
    }
}
