/*
 * Builds an event with Input.CreatEvent from a position list and a sleep value. With the ToBash
 * switch the event is handed to Input.WriteDefaultBash; otherwise it is written to the pipeline.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.New, "ADBEvent")]
    public class New_ADBEvent : Cmdlet
    {
        [Parameter(Position = 0)]
        public string PosList = "";
        [Parameter(Position = 1)]
        public int Sleep;
        [Parameter(Position = 2)]
        [Alias("ToBash")]
        public SwitchParameter WriteDefaultBash { get; set; }
        protected override void ProcessRecord()
        {
            if (this.WriteDefaultBash)
                Input.WriteDefaultBash(Input.CreatEvent(PosList, Sleep));
            else
                WriteObject(Input.CreatEvent(PosList, Sleep));
        }
    }
}
