/*
 * Starts and stops apps through am over adb shell, then blocks the calling thread for the given
 * milliseconds; the focused activity is matched out of dumpsys text.
 */
using System.Text.RegularExpressions;
using System.Threading;

namespace CSADB
{
    /// <summary>
    /// Activities through am; every Sleep is in milliseconds.
    /// </summary>
    public static class ActivityManager
    {
        public static string Start(string package, Intent intent, int sleep, int restart, bool force, bool wait)
        {
            // With force, wait, restart 2 and Component this sends "shell am start -S -W -R 2 -n
            // pkg/.Main"; a restart at or below zero leaves out -R.
            var answer = Global.Run("shell am start" + (force ? " -S" : "") + (wait ? " -W" : "")
                + (restart > 0 ? " -R " + restart : "") + $" -{(char)intent} {package}");
            Thread.Sleep(sleep);
            return answer;
        }

        /// <summary>
        /// The focused activity's component name, from dumpsys activity.
        /// </summary>
        public static string GetCurrentActivity() =>
            Regex.Match(Global.Run("shell dumpsys activity activities"), @"mResumedActivity: ActivityRecord\{\S+ \S+ (\S+)").Groups[1].Value;

        public static void Stop(string package, int sleep)
        {
            Global.Run("shell am force-stop " + package.Split('/')[0]);
            Thread.Sleep(sleep);
        }
    }
}
