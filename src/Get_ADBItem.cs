/*
 * Lists the entries under a device path through AndroidFile.Lists, using "/" when no path is
 * given.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Get, "ADBItem"), Alias("adbls")]
    public class Get_ADBItem : Cmdlet
    {
        [Parameter(Position = 0)]
        public string Path = "/";
        protected override void ProcessRecord()
        {
            // Passing true enumerates the result, so each entry goes down the pipeline as its own
            // object.
            WriteObject(AndroidFile.Lists(Path), true);
        }
    }
}
