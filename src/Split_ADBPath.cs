/*
 * Returns either the last segment of a device path, through AndroidFile.GetName, or its directory
 * part, through AndroidFile.GetDirectoryName.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Split, "ADBPath", DefaultParameterSetName = "Name")]
    public class Split_ADBPath : PSCmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ParameterSetName = "Name")]
        [Parameter(Position = 0, Mandatory = true, ParameterSetName = "Directory")]
        public string Path { get; set; }
        [Parameter(Position = 1, ParameterSetName = "Name")]
        public SwitchParameter Leaf { get; set; }
        [Parameter(Position = 1, ParameterSetName = "Directory")]
        public SwitchParameter Parent { get; set; }

        protected override void ProcessRecord()
        {
            // Name is the default set, so a bare path with neither switch returns the name. Parent
            // switches the output to the directory.
            switch (ParameterSetName)
            {
                case "Name":
                    WriteObject(AndroidFile.GetName(Path));
                    break;
                case "Directory":
                    WriteObject(AndroidFile.GetDirectoryName(Path));
                    break;
            }
        }
    }
}
