/*
 * Takes no parameters and writes the result of DevicesInfo.GetLists as a single pipeline object.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Get, "ADBDevices")]
    [Alias("adbdevices")]
    public class Get_ADBDevices : Cmdlet
    {
        protected override void ProcessRecord()
        {
            WriteObject(DevicesInfo.GetLists());
        }
    }
}
