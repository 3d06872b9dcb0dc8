/*
 * Sends input events. The Send set calls Input.SendEvent with a position list, a sleep value and a
 * count. The Run set calls Input.RunDefaultBash with only the count.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommunications.Send, "ADBEvent"
        , DefaultParameterSetName = "Send")]
    [Alias("adbsendev")]
    public class Send_ADBEvent : PSCmdlet
    {
        [Parameter(Position = 0, ParameterSetName = "Send")]
        public string PosList = "";
        [Parameter(Position = 1, ParameterSetName = "Send")]
        [Parameter(Position = 0, ParameterSetName = "Run")]
        public int Sleep;
        [Parameter(Position = 2, ParameterSetName = "Send")]
        [Parameter(Position = 1, ParameterSetName = "Run")]
        public int Count = 1;
        [Parameter(Position = 2, ParameterSetName = "Run")]
        [Alias("RunBash")]
        public SwitchParameter RunDefaultBash { get; set; }
        protected override void ProcessRecord()
        {
            // Send is also the default set, so a call with no arguments sends an empty PosList
            // once.
            if (this.ParameterSetName.Contains("Send"))
                Input.SendEvent(PosList, Sleep, Count);
            else
                Input.RunDefaultBash(Count);
        }
    }
}
