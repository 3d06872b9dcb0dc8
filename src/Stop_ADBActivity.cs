/*
 * Passes a mandatory package name and a Sleep value (0 by default) to ActivityManager.Stop, and
 * writes nothing to the pipeline.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsLifecycle.Stop, "ADBActivity")]
    public class Stop_ADBActivity : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true)]
        public string Package { get; set; }
        [Parameter(Position = 1)]
        public int Sleep;
        protected override void ProcessRecord()
        {
            ActivityManager.Stop(Package, Sleep);
        }
    }
}
