namespace CSADB
{
    /// <summary>
    /// One address of a device network interface.
    /// </summary>
    public class NetInfo
    {
        public string Name { get; set; }
        public string State { get; set; }
        public string Address { get; set; }
        public string MAC { get; set; }
    }
}
