/*
 * Writes the result of Shell.GetProcess, passing ".*" as the filter when none is given.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Get, "ADBProcess")]
    public class Get_ADBProcess : Cmdlet
    {
        [Parameter(Position = 0)]
        public string Filter = ".*";
        protected override void ProcessRecord()
        {
            WriteObject(Shell.GetProcess(Filter));
        }
    }
}
