/*
 * Lists packages through PackageManager.ListPackages. The module defaults to ThirdParty, and
 * Filter stays null when omitted.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Get, "ADBPackages")]
    public class Get_ADBPackages : PSCmdlet
    {
        [Parameter(Position = 0)]
        public PackagerModule Module = PackagerModule.ThirdParty;
        [Parameter(Position = 1)]
        public string Filter { get; set; }
        protected override void ProcessRecord()
        {
            WriteObject(PackageManager.ListPackages(this.Module, this.Filter));
        }
    }
}
