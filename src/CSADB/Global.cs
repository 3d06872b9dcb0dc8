/*
 * Wraps adb.exe verbs as short methods. Each call goes through the shared ADBCmd, so it blocks
 * until adb exits and leaves the trimmed output and errors in Android.Output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CSADB
{
    /// <summary>
    /// adb's own verbs: the server, connections and packages.
    /// </summary>
    public static class Global
    {
        public static string Run(string args) => Android.ADB.GetADBRaw("adb.exe " + args);

        /// <summary>
        /// Splits on both CR and LF and drops empty entries, so blank lines and Windows line ends
        /// leave no empty strings.
        /// </summary>
        public static string[] Lines(string args) =>
            Run(args).Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

        public static void StartServer() => Run("start-server");

        public static void KillServer() => Run("kill-server");

        public static string Connect(string ip, int port) => Run($"connect {ip}:{port}");

        /// <summary>
        /// Null or empty serials send one bare disconnect; otherwise there is one disconnect per
        /// serial, and the answers keep the order of the serials.
        /// </summary>
        public static List<string> Disconnect(string[] serials) =>
            serials == null || serials.Length == 0
                ? new List<string> { Run("disconnect") }
                : serials.Select(serial => Run("disconnect " + serial)).ToList();

        public static string[] Reconnect() => Lines("reconnect");

        public static void TCPIP(int port) => Run("tcpip " + port);

        public static void USB(string serial) =>
            Run(string.IsNullOrEmpty(serial) ? "usb" : $"-s {serial} usb");

        public static string[] InstallApk(string path, string filter, bool replace, bool toSdcard) =>
            Lines($"install {(replace ? "-r " : "")}{(toSdcard ? "-s " : "")}{path}")
                .Where(line => Regex.IsMatch(line, filter)).ToArray();

        public static string UninstallApk(string name) => Run("uninstall " + name);
    }
}
