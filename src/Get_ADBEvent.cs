/*
 * Forwards the ToHex and CN switches to Input.GetEvent and writes nothing to the pipeline. Any
 * output comes from that call.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Get, "ADBEvent")]
    public class Get_ADBEvent : Cmdlet
    {
        [Parameter(Position = 0)]
        public SwitchParameter ToHex { get; set; }
        [Parameter(Position = 1)]
        public SwitchParameter CN { get; set; }

        protected override void ProcessRecord()
        {
            Input.GetEvent(ToHex, CN);
        }
    }
}
