/*
 * Moves each path to one destination. Crossing the device boundary is done as copy then delete:
 * ToLocal pulls the device file and then deletes it on the device, and FromLocal pushes the local
 * file and then deletes it from the local disk. With neither switch, AndroidFile.Move is called on
 * the device.
 */
using CSADB;
using System.IO;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Move, "ADBItem", DefaultParameterSetName = "Remote")]
    [Alias("adbmove")]
    public class Move_ADBItem : Cmdlet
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
            foreach (var item in Path)
            {
                if (ToLocal)
                {
                    AndroidFile.Pull(item, Densition);
                    // The delete comes after the pull; running them in the other order would
                    // remove the device file before it was copied.
                    AndroidFile.Delete(item, true);
                }
                else if (FromLocal)
                {
                    AndroidFile.Push(item, Densition);
                    // This is System.IO's local-disk delete, not a device call, because the pushed
                    // source is a file on this machine.
                    File.Delete(item);
                }
                else
                    AndroidFile.Move(item, Densition);
            }
        }
    }
}
