/*
 * Disconnects the devices named in Serial or, with the Reconnect switch, calls Global.Reconnect
 * instead. Either call's result is written to the pipeline.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommunications.Disconnect, "ADBDevice", DefaultParameterSetName = "Disconnect")]
    public class Disconnect_ADBDevice : PSCmdlet
    {
        [Parameter(Position = 0, ParameterSetName = "Disconnect")]
        public string[] Serial { get; set; }
        [Parameter(Position = 0, ParameterSetName = "Reconnect")]
        public SwitchParameter Reconnect { get; set; }

        protected override void ProcessRecord()
        {
            // Dispatch goes by parameter set name. Disconnect is the default set, so a call with
            // no arguments passes a null Serial to Global.Disconnect.
            switch (this.ParameterSetName)
            {
                case "Disconnect":
                    WriteObject(Global.Disconnect(this.Serial));
                    break;
                case "Reconnect":
                    WriteObject(Global.Reconnect());
                    break;
            }
        }
    }
}
