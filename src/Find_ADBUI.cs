/*
 * Passes a filter string, an AndroidUI array and an integer Bias to UIAutomator.Search, then
 * writes its result.
 */
using CSADB;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommon.Find, "ADBUI")]
    public class Find_ADBUI : Cmdlet
    {
        [Parameter(Position = 0)]
        public string Filter { get; set; }
        [Parameter(Position = 1)]
        public AndroidUI[] Nodes { get; set; }
        /// <summary>
        /// Bias stays 0 when it is not supplied.
        /// </summary>
        [Parameter(Position = 2)]
        public int Bias = 0;
        protected override void ProcessRecord()
        {
            WriteObject(UIAutomator.Search(Filter, Nodes, Bias));
        }
    }
}
