/*
 * Creates each given device path, as a file unless Directory is set. With PassThru it then writes
 * back one AndroidFileInfo per path.
 */
using CSADB;
using System.Collections.Generic;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.New, "ADBItem"), Alias("adbmk")]
    public class New_ADBItem : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true)]
        public string[] Path { get; set; }

        [Parameter(Position = 1), Alias("Dir")]
        public SwitchParameter Directory { get; set; }
        [Parameter(Position = 2)]
        public SwitchParameter PassThru { get; set; }
        protected override void ProcessRecord()
        {
            foreach (var item in Path)
                AndroidFile.Creat(item, !Directory);

            if(PassThru)
            {
                // Lookups start only after every path has been created. Results follow Path order
                // and are written as one list object.
                var list = new List<AndroidFileInfo>();
                foreach (var item in Path)
                    list.Add(AndroidFile.ListFirstOrDefault(item));
                WriteObject(list);
            }
        }
    }
}
