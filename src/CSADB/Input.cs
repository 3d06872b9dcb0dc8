using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace CSADB
{
    /// <summary>
    /// Touches, swipes, keys and raw touch events. Every Sleep is in milliseconds.
    /// </summary>
    public static class Input
    {
        const string Device = "/dev/input/event1";
        const string DefaultBash = "/sdcard/Download/_event.sh", SendBash = "/sdcard/Download/_sendevent.sh";
        // Linux event types and codes of the multi-touch protocol, as sendevent takes them.
        const int EV_SYN = 0, EV_KEY = 1, EV_ABS = 3, BTN_TOUCH = 330;
        const int ABS_MT_POSITION_X = 53, ABS_MT_POSITION_Y = 54, ABS_MT_TRACKING_ID = 57;
        static readonly Dictionary<string, string> Names = new Dictionary<string, string>
        {
            ["0 0"] = "EV_SYN SYN_REPORT", ["1 330"] = "EV_KEY BTN_TOUCH", ["3 53"] = "EV_ABS ABS_MT_POSITION_X",
            ["3 54"] = "EV_ABS ABS_MT_POSITION_Y", ["3 57"] = "EV_ABS ABS_MT_TRACKING_ID",
        };

        public static void Tap(Pos pos, int count, int sleep) => Tap(pos.X, pos.Y, count, sleep);

        public static void Tap(int x, int y, int count, int sleep)
        {
            for (var i = 0; i < count; i++)
            {
                if (i > 0) Thread.Sleep(sleep);
                Global.Run($"shell input tap {x} {y}");
            }
        }

        public static void Swipe(int x1, int y1, int x2, int y2, int milliSeconds) =>
            Global.Run($"shell input swipe {x1} {y1} {x2} {y2}" + (milliSeconds > 0 ? " " + milliSeconds : ""));

        public static void KeyEvent(KeyCode key, bool longPress) =>
            Global.Run($"shell input keyevent {(longPress ? "--longpress " : "")}{(int)key}");

        /// <summary>
        /// The sendevent lines of one touch along the points of a list such as
        /// "500,500->600,700", pausing sleep milliseconds between points.
        /// </summary>
        public static string[] CreatEvent(string posList, int sleep)
        {
            var lines = new List<string> { Event(EV_ABS, ABS_MT_TRACKING_ID, 0), Event(EV_KEY, BTN_TOUCH, 1) };
            var points = posList.Split(new[] { "->" }, System.StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < points.Length; i++)
            {
                var xy = points[i].Split(',');
                if (i > 0 && sleep > 0) lines.Add("sleep " + (sleep / 1000.0).ToString(System.Globalization.CultureInfo.InvariantCulture));
                lines.Add(Event(EV_ABS, ABS_MT_POSITION_X, int.Parse(xy[0])));
                lines.Add(Event(EV_ABS, ABS_MT_POSITION_Y, int.Parse(xy[1])));
                lines.Add(Event(EV_SYN, 0, 0));
            }
            lines.AddRange(new[] { Event(EV_ABS, ABS_MT_TRACKING_ID, -1), Event(EV_KEY, BTN_TOUCH, 0), Event(EV_SYN, 0, 0) });
            return lines.ToArray();
        }

        static string Event(int type, int code, int value) => $"sendevent {Device} {type} {code} {value}";

        public static void WriteDefaultBash(string[] lines) => WriteBash(DefaultBash, lines);

        static void WriteBash(string path, string[] lines) =>
            AndroidFile.Write(path, Encoding.UTF8, new[] { "#!/bin/sh" }.Concat(lines).ToArray());

        public static void RunDefaultBash(int count) => RunBash(DefaultBash, count);

        static void RunBash(string path, int count)
        {
            for (var i = 0; i < count; i++)
                Global.Run("shell sh " + path);
        }

        public static void SendEvent(string posList, int sleep, int count)
        {
            WriteBash(SendBash, CreatEvent(posList, sleep));
            RunBash(SendBash, count);
        }

        /// <summary>
        /// Writes each event that getevent reports, as it comes, as the sendevent line that replays
        /// it. getevent gives hexadecimal: ToHex keeps the values in it (0x...) rather than decimal;
        /// CN (code names) ends each line with a comment naming its type and code where known.
        /// </summary>
        public static void GetEvent(bool toHex, bool codeNames) =>
            ADBCmd.GetADBAsync("adb.exe shell getevent", line =>
            {
                var match = Regex.Match(line, @"^(\S+): ([0-9a-f]+) ([0-9a-f]+) ([0-9a-f]+)$");
                if (!match.Success) return null;
                var values = Enumerable.Range(2, 3).Select(g => System.Convert.ToUInt32(match.Groups[g].Value, 16)).ToArray();
                var text = toHex ? string.Join(" ", values.Select(v => "0x" + v.ToString("x")))
                    : $"{values[0]} {values[1]} {(int)values[2]}";
                return $"sendevent {match.Groups[1].Value} {text}"
                    + (codeNames && Names.TryGetValue($"{values[0]} {values[1]}", out var name) ? " # " + name : "");
            });
    }
}
