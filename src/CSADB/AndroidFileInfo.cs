using System;

namespace CSADB
{
    /// <summary>
    /// One entry of the device's `ls -l`.
    /// </summary>
    public class AndroidFileInfo
    {
        public string Mode { get; set; }
        public long Length { get; set; }
        public DateTime LastWriteTime { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
    }
}
