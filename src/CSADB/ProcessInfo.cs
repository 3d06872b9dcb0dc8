namespace CSADB
{
    /// <summary>
    /// One line of the device's `ps -A`.
    /// </summary>
    public class ProcessInfo
    {
        public string User { get; set; }
        public int PID { get; set; }
        public int PPID { get; set; }
        public long VSZ { get; set; }
        public long RSS { get; set; }
        public string WCHAN { get; set; }
        public string ADDR { get; set; }
        public string S { get; set; }
        public string Name { get; set; }
    }
}
