/*
 * Reads a device file as text through AndroidFile.Read, using UTF-8 unless another Encoding is
 * given.
 */
using CSADB;
using System.Management.Automation;
using System.Text;

namespace psadb
{
    [Cmdlet(VerbsCommunications.Read, "ADBFile")]
    [Alias("adbcat")]
    public class Read_ADBFile : Cmdlet
    {
        /// <summary>
        /// Path binds from piped strings or from a Path property, so ProcessRecord runs once for
        /// each piped item.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true
            , ValueFromPipeline = true
            , ValueFromPipelineByPropertyName = true)]
        public string Path { get; set; }
        [Parameter(Position = 1)]
        public Encoding Encoding = Encoding.UTF8;
        protected override void ProcessRecord()
        {
            WriteObject(AndroidFile.Read(Path, Encoding));
        }
    }
}
