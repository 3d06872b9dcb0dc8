/*
 * Calls Global.TCPIP with a port that defaults to 5555, then writes Android.Output, which is read
 * after that call returns.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Set, "ADBTCPIP")]
    [Alias("adbtcpip")]
    public class Set_ADBTCPIP : Cmdlet
    {
        [Parameter(Position = 0)]
        public int EndPoint = 5555;
        protected override void ProcessRecord()
        {
            Global.TCPIP(EndPoint);
            WriteObject(Android.Output);
        }
    }
}
