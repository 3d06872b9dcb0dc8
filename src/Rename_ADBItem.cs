/*
 * Renames one device path to NewName through AndroidFile.Rename. Both parameters are mandatory,
 * and nothing is written to the pipeline.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Rename, "ADBItem")]
    [Alias("adbrn")]
    public class Rename_ADBItem : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true)]
        public string Path { get; set; }
        [Parameter(Position = 1, Mandatory = true)]
        public string NewName { get; set; }
        protected override void ProcessRecord()
        {
            AndroidFile.Rename(Path, NewName);
        }
    }
}
