using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CSADB
{
    /// <summary>
    /// Files on the device: '/'-separated paths, handled by the device's shell.
    /// </summary>
    public static class AndroidFile
    {
        static string Shell(string command) => Global.Run("shell " + command);

        public static List<AndroidFileInfo> Lists(string path) => List(path, "-l");

        /// <summary>
        /// The entry for exactly this path, or null when there is none.
        /// </summary>
        public static AndroidFileInfo ListFirstOrDefault(string path) => List(path, "-ld").FirstOrDefault();

        static List<AndroidFileInfo> List(string path, string options)
        {
            var output = Shell($"ls {options} {path}");
            // A folder's listing starts with its total; a single entry's name is the path itself.
            var folder = output.StartsWith("total");
            return Regex.Matches(output, @"^(\S+)\s+\d+\s+\S+\s+\S+\s+(\d+)\s+(\d{4}-\d\d-\d\d \d\d:\d\d) (.+?)(?: -> .*)?\r?$", RegexOptions.Multiline)
                .Cast<Match>().Select(match =>
                {
                    var full = folder ? path.TrimEnd('/') + "/" + match.Groups[4].Value : path;
                    return new AndroidFileInfo
                    {
                        Mode = match.Groups[1].Value,
                        Length = long.Parse(match.Groups[2].Value),
                        LastWriteTime = DateTime.Parse(match.Groups[3].Value),
                        Name = GetName(full),
                        Path = full,
                    };
                }).ToList();
        }

        public static bool Exists(string path) => Shell($"ls -d {path} >/dev/null 2>&1 && echo True") == "True";

        public static string GetName(string path)
        {
            var trimmed = path.TrimEnd('/');
            return trimmed.Substring(trimmed.LastIndexOf('/') + 1);
        }

        public static string GetDirectoryName(string path)
        {
            var end = path.TrimEnd('/').LastIndexOf('/');
            return end > 0 ? path.Substring(0, end) : "/";
        }

        public static void Creat(string path, bool isFile) =>
            Shell(isFile ? $"mkdir -p {GetDirectoryName(path)} && touch {path}" : "mkdir -p " + path);

        public static void Copy(string path, string destination) => Shell($"cp -r {path} {destination}");

        public static void Move(string path, string destination) => Shell($"mv -f {path} {destination}");

        public static void Rename(string path, string newName) =>
            Shell($"mv {path} {GetDirectoryName(path).TrimEnd('/')}/{newName}");

        public static void Delete(string path, bool recurse) => Shell($"rm {(recurse ? "-r " : "")}{path}");

        public static void Pull(string path, string local) => Global.Run($"pull {path} {local}");

        public static void Push(string local, string path) => Global.Run($"push {local} {path}");

        /// <summary>
        /// The file's text, pulled here and decoded with the encoding.
        /// </summary>
        public static string Read(string path, Encoding encoding)
        {
            var local = Path.GetTempFileName();
            try
            {
                Pull(path, local);
                return File.ReadAllText(local, encoding);
            }
            finally { File.Delete(local); }
        }

        public static void Write(string path, Encoding encoding, string[] lines) => Send(path, encoding, lines, false);

        public static void Append(string path, Encoding encoding, string[] lines) => Send(path, encoding, lines, true);

        /// <summary>
        /// Writes the lines to a local file in the encoding and pushes it, so the text reaches the
        /// device as given; an append pushes beside the file and joins the two there.
        /// </summary>
        static void Send(string path, Encoding encoding, string[] lines, bool append)
        {
            var local = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(local, encoding.GetBytes(string.Join("\n", lines) + "\n"));
                Push(local, append ? path + ".append" : path);
                if (append)
                    Shell($"cat {path}.append >> {path} && rm {path}.append");
            }
            finally { File.Delete(local); }
        }
    }
}
