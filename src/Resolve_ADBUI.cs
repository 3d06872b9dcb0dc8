/*
 * Writes the result of UIAutomator.ResolveDumpXml, forwarding only the Compress switch.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsDiagnostic.Resolve, "ADBUI")]
    [Alias("adbui")]
    public class Resolve_ADBUI : Cmdlet
    {
        [Parameter(Position = 0)]
        public SwitchParameter Compress { get; set; }

        protected override void ProcessRecord()
        {
            WriteObject(UIAutomator.ResolveDumpXml(Compress));
        }
    }
}
