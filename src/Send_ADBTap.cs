/*
 * Taps the screen either at Left/Top coordinates or at a Pos value, passing Count (default 1) and
 * Sleep (default 0) to the matching Input.Tap overload.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommunications.Send, "ADBTap"
        , DefaultParameterSetName = "Point")]
    [Alias("adbtap")]
    public class Send_ADBTap : PSCmdlet
    {
        [Parameter(ParameterSetName = "Point", Position = 0, Mandatory = true)]
        public int Left { get; set; }
        [Parameter(ParameterSetName = "Point", Position = 1, Mandatory = true)]
        public int Top { get; set; }
        [Parameter(ParameterSetName = "Pos", Position = 0, Mandatory = true)]
        public Pos Pos { get; set; }
        [Parameter(ParameterSetName = "Point", Position = 2)]
        [Parameter(ParameterSetName = "Pos", Position = 1)]
        public int Count = 1;
        [Parameter(ParameterSetName = "Point", Position = 3)]
        [Parameter(ParameterSetName = "Pos", Position = 2)]
        public int Sleep;
        protected override void ProcessRecord()
        {
            // The set name is compared exactly. Point is the default set, so Left and Top are
            // required unless the Pos set is chosen.
            if (this.ParameterSetName == "Pos")
                Input.Tap(Pos, Count, Sleep);
            else
                Input.Tap(Left, Top, Count, Sleep);
        }
    }
}
