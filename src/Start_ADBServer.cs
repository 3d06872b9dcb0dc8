/*
 * Calls Global.StartServer, then writes Android.Output, which is read only after that call
 * returns.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsLifecycle.Start, "ADBServer")]
    public class Start_ADBServer : Cmdlet
    {
        protected override void ProcessRecord()
        {
            Global.StartServer();
            WriteObject(Android.Output);
        }
    }
}
