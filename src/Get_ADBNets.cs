/*
 * Writes the result of Shell.GetNets, passing ".*" as the filter when none is given.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Get, "ADBNets")]
    public class Get_ADBNets : Cmdlet
    {
        [Parameter(Position = 0)]
        public string Filter = ".*";
        protected override void ProcessRecord()
        {
            WriteObject(Shell.GetNets(Filter));
        }
    }
}
