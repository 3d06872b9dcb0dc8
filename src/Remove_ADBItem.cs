/*
 * Deletes each listed device path in turn through AndroidFile.Delete, always passing true as its
 * second argument, and writes nothing.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Remove, "ADBItem")]
    [Alias("adbrm")]
    public class Remove_ADBItem : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true)]
        public string[] Path { get; set; }
        protected override void ProcessRecord()
        {
            foreach (var item in Path)
                AndroidFile.Delete(item, true);
        }
    }
}
