using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CSADB
{
    /// <summary>
    /// The device's information and screen, read through its shell.
    /// </summary>
    public static class Shell
    {
        /// <summary>
        /// Every property of getprop, name to value.
        /// </summary>
        public static Hashtable Propertys => GetProperty(".*");

        public static Hashtable GetProperty(string filter)
        {
            var table = new Hashtable();
            foreach (Match match in Regex.Matches(Global.Run("shell getprop"), @"^\[(.+?)\]: \[(.*)\]", RegexOptions.Multiline))
                if (Regex.IsMatch(match.Groups[1].Value, filter))
                    table[match.Groups[1].Value] = match.Groups[2].Value;
            return table;
        }

        /// <summary>
        /// One entry per interface address of `ip addr`, whose name, state, address and hardware
        /// address, joined by spaces, match the filter.
        /// </summary>
        public static List<NetInfo> GetNets(string filter)
        {
            var list = new List<NetInfo>();
            string name = null, state = null, mac = null;
            foreach (var line in Global.Lines("shell ip addr"))
            {
                Match match;
                if ((match = Regex.Match(line, @"^\d+: ([^:@]+).*? state (\S+)")).Success)
                {
                    name = match.Groups[1].Value;
                    state = match.Groups[2].Value;
                    mac = null;
                }
                else if ((match = Regex.Match(line, @"^\s+link/\S+ (\S+)")).Success)
                    mac = match.Groups[1].Value;
                else if ((match = Regex.Match(line, @"^\s+inet6? (\S+)")).Success
                    && Regex.IsMatch($"{name} {state} {match.Groups[1].Value} {mac}", filter))
                    list.Add(new NetInfo { Name = name, State = state, Address = match.Groups[1].Value, MAC = mac });
            }
            return list;
        }

        public static List<ProcessInfo> GetProcess(string filter) =>
            Global.Lines("shell ps -A").Skip(1).Where(line => Regex.IsMatch(line, filter))
                .Select(line => line.Split(new[] { ' ' }, 9, System.StringSplitOptions.RemoveEmptyEntries))
                .Select(c => new ProcessInfo
                {
                    User = c[0], PID = int.Parse(c[1]), PPID = int.Parse(c[2]), VSZ = long.Parse(c[3]), RSS = long.Parse(c[4]),
                    WCHAN = c[5], ADDR = c[6], S = c[7], Name = c[8].Trim(),
                }).ToList();

        public static void ScreenCapture(string path, string remote)
        {
            Global.Run("shell screencap -p " + remote);
            AndroidFile.Pull(remote, path ?? ".");
        }

        /// <summary>
        /// Records the screen; a zero time limit or bit rate and no size leave that option out.
        /// </summary>
        public static void ScreenRecord(string path, int timeLimit, int bitRate, string size, string remote)
        {
            Global.Run("shell screenrecord" + (timeLimit > 0 ? " --time-limit " + timeLimit : "")
                + (bitRate > 0 ? " --bit-rate " + bitRate : "")
                + (string.IsNullOrEmpty(size) ? "" : " --size " + size) + " " + remote);
            AndroidFile.Pull(remote, path ?? ".");
        }
    }
}
