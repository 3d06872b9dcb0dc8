using System;
using System.Diagnostics;
using System.Text;

namespace CSADB
{
    public class ADBCmd
    {
        /// <summary>
        /// Runs a command line (the program is its first word), waits, and returns its output
        /// and errors, which also stay in Android.Output.
        /// </summary>
        public string GetADBRaw(string command)
        {
            using (var process = Start(command))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                return Android.Output = output.TrimEnd();
            }
        }

        /// <summary>
        /// Runs a command line and writes each line of its output to the console as it arrives.
        /// </summary>
        public static void GetADBAsync(string command, Func<string, string> convert = null)
        {
            using (var process = Start(command))
            {
                DataReceivedEventHandler write = (s, e) =>
                {
                    var line = e.Data == null || convert == null ? e.Data : convert(e.Data);
                    if (line != null) Console.WriteLine(line);
                };
                process.OutputDataReceived += write;
                process.ErrorDataReceived += write;
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                process.WaitForExit();
            }
        }

        static Process Start(string command)
        {
            var parts = command.Split(new[] { ' ' }, 2);
            return Process.Start(new ProcessStartInfo(parts[0], parts.Length > 1 ? parts[1] : "")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8,
            });
        }
    }
}
