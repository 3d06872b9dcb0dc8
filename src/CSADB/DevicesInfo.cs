/*
 * Parses adb devices -l. After the header line, each line is split on spaces and tabs into serial,
 * state and key:value pairs. A line with fewer than two parts is dropped.
 */
using System.Collections.Generic;
using System.Linq;

namespace CSADB
{
    /// <summary>
    /// One line of `adb devices -l`.
    /// </summary>
    public class DevicesInfo
    {
        public string Serial { get; set; }
        public string State { get; set; }
        public string Product { get; set; }
        public string Model { get; set; }
        public string Device { get; set; }
        public string TransportId { get; set; }

        public static List<DevicesInfo> GetLists() =>
            Global.Lines("devices -l").Skip(1).Select(line => line.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries))
                .Where(parts => parts.Length > 1).Select(parts => new DevicesInfo
                {
                    Serial = parts[0],
                    State = parts[1],
                    Product = Field(parts, "product"),
                    Model = Field(parts, "model"),
                    Device = Field(parts, "device"),
                    TransportId = Field(parts, "transport_id"),
                }).ToList();

        /// <summary>
        /// Returns the text after "name:" from the first matching pair past serial and state, or
        /// null when the line has none; "model:sdk_gphone64" gives sdk_gphone64.
        /// </summary>
        static string Field(string[] parts, string name) =>
            parts.Skip(2).Where(part => part.StartsWith(name + ":")).Select(part => part.Substring(name.Length + 1)).FirstOrDefault();
    }
}
