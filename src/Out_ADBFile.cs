using CSADB;
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;

namespace psadb
{
    /// <summary>
    /// The verb is Out, so the cmdlet is Out-ADBFile despite the file name.
    /// </summary>
    [Cmdlet(VerbsData.Out, "ADBFile")]
    public class Out_ADBFile : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true
            , ValueFromPipeline = true
            , ValueFromPipelineByPropertyName = true)]
        public string[] InputObject { get; set; }
        [Parameter(Position = 1, Mandatory = true
            , ValueFromPipelineByPropertyName = true)]
        public string Path { get; set; }
        [Parameter(Position = 2)]
        public Encoding Encoding = Encoding.UTF8;
        [Parameter(Position = 3)]
        public SwitchParameter Append { get; set; }
        readonly HashSet<string> Written = new HashSet<string>();
        protected override void ProcessRecord()
        {
            // Append adds the lines; otherwise the first record for a path overwrites the file and
            // the records piped after it add to it.
            if (Append || !Written.Add(Path))
                AndroidFile.Append(Path, Encoding, InputObject);
            else
                AndroidFile.Write(Path, Encoding, InputObject);
        }
    }
}
