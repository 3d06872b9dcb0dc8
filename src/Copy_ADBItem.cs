/*
 * Copies each given path to one destination. The operation is chosen by which switch is set: Pull
 * with ToLocal, Push with FromLocal, and otherwise an on-device Copy. ToLocal and FromLocal belong
 * to separate parameter sets, so they cannot be given together.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Copy, "ADBItem", DefaultParameterSetName = "Remote")]
    [Alias("adbcopy")]
    public class Copy_ADBItem : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ParameterSetName = "Remote")]
        [Parameter(Position = 0, Mandatory = true, ParameterSetName = "Pull")]
        [Parameter(Position = 0, Mandatory = true, ParameterSetName = "Push")]
        public string[] Path { get; set; }
        [Parameter(Position = 1, Mandatory = true, ParameterSetName = "Remote")]
        [Parameter(Position = 1, Mandatory = true, ParameterSetName = "Pull")]
        [Parameter(Position = 1, Mandatory = true, ParameterSetName = "Push")]
        public string Densition { get; set; }
        [Parameter(Position = 2, ParameterSetName = "Pull")]
        public SwitchParameter ToLocal { get; set; }
        [Parameter(Position = 2, ParameterSetName = "Push")]
        public SwitchParameter FromLocal { get; set; }

        protected override void ProcessRecord()
        {
            // Each path gets its own AndroidFile call, and nothing is written to the pipeline.
            foreach (var item in Path)
            {
                // ToLocal is tested first. Neither switch exists in the default Remote set, so in
                // that set the loop falls through to Copy.
                if (ToLocal)
                    AndroidFile.Pull(item, Densition);
                else if (FromLocal)
                    AndroidFile.Push(item, Densition);
                else
                    AndroidFile.Copy(item, Densition);
            }
        }
    }
}
