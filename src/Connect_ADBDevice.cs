/*
 * Connects to a device by passing an IP and port to Global.Connect, then writes whatever that call
 * returns.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommunications.Connect, "ADBDevice")]
    public class Connect_ADBDevice : Cmdlet
    {
        [Parameter(Position = 0)]
        public string IP { get; set; }
        [Parameter(Position = 1)]
        public int EndPoint = 5555;
        protected override void ProcessRecord()
        {
            WriteObject(Global.Connect(IP, EndPoint));
        }
    }
}
