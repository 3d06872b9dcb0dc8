/*
 * Calls Global.KillServer; it takes no parameters and writes nothing.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsLifecycle.Stop, "ADBServer")]
    public class Stop_ADBServer : Cmdlet
    {
        protected override void ProcessRecord()
        {
            Global.KillServer();
        }
    }
}
