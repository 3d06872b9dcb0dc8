/*
 * Sends one key through Input.KeyEvent, forwarding LongPress as the second argument. KeyName binds
 * to the KeyCode enum, so PowerShell accepts its member names.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommunications.Send, "ADBKeyEvent")]
    [Alias("adbkeyev")]
    public class Send_ADBKeyEvent : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true)]
        public KeyCode KeyName { get; set; }
        [Parameter(Position = 1)]
        public SwitchParameter LongPress { get; set; }
        protected override void ProcessRecord()
        {
            Input.KeyEvent(KeyName, LongPress);
        }
    }
}
