/*
 * Passes an optional Serial, which is null when omitted, to Global.USB and writes no output.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Reset, "ADBUSB")]
    public class Reset_ADBUSB : Cmdlet
    {
        [Parameter(Position = 0)]
        public string Serial { get; set; }

        protected override void ProcessRecord()
        {
            Global.USB(Serial);
        }
    }
}
