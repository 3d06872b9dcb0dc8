/*
 * Writes device properties: either the full set or a filtered lookup.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Get, "ADBProperty")]
    [Alias("adbprop")]
    public class Get_ADBProperty : Cmdlet
    {
        [Parameter(Position = 0)]
        public string Filter { get; set; }
        protected override void ProcessRecord()
        {
            // A null or empty Filter writes the whole Shell.Propertys value; any other text is
            // handed to Shell.GetProperty.
            if (string.IsNullOrEmpty(this.Filter))
                WriteObject(Shell.Propertys);
            else
                WriteObject(Shell.GetProperty(Filter));
        }
    }
}
