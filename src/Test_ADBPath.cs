/*
 * Writes the value AndroidFile.Exists returns for one mandatory device path.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsDiagnostic.Test, "ADBPath")]
    public class Test_ADBPath : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true)]
        public string Path { get; set; }
        protected override void ProcessRecord()
        {
            WriteObject(AndroidFile.Exists(Path));
        }
    }
}
