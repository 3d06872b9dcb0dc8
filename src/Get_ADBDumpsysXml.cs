/*
 * Calls UIAutomator.Dump with an optional path and the Compress switch. Any output comes from that
 * call, since this cmdlet writes nothing itself.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Get, "ADBDumpsysXml")]
    public class Get_ADBDumpsysXml : Cmdlet
    {
        [Parameter(Position = 0)]
        public string Path { get; set; }
        [Parameter(Position = 1)]
        public SwitchParameter Compress { get; set; }
        protected override void ProcessRecord()
        {
            UIAutomator.Dump(Path, Compress);
        }
    }
}
