/*
 * Installs an APK by passing its path, a filter string and the Replace and ToSdcard switches to
 * Global.InstallApk, then writes the value it returns.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsLifecycle.Install, "ADBApk")]
    public class Install_ADBApk : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true)]
        [ValidatePattern(@"\.apk$")]
        public string Path { get; set; }
        [Parameter(Position = 1)]
        public string Filter = ".*";
        [Parameter(Position = 2)]
        public SwitchParameter Replace { get; set; }
        [Parameter(Position = 3)]
        public SwitchParameter ToSdcard { get; set; }

        protected override void ProcessRecord()
        {
            WriteObject(Global.InstallApk(Path, Filter, Replace, ToSdcard));
        }
    }
}
