/*
 * Removes an app by passing the mandatory APPName to Global.UninstallApk and writing the value it
 * returns.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsLifecycle.Uninstall, "ADBApk")]
    public class Uninstall_ADBApk : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true)]
        public string APPName { get; set; }

        protected override void ProcessRecord()
        {
            WriteObject(Global.UninstallApk(APPName));
        }
    }
}
