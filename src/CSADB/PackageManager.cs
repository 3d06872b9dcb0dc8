using System.Linq;
using System.Text.RegularExpressions;

namespace CSADB
{
    public static class PackageManager
    {
        /// <summary>
        /// The names of the packages that pm lists for the filter, those matching the pattern.
        /// </summary>
        public static string[] ListPackages(PackagerModule module, string filter) =>
            Global.Lines("shell pm list packages" + (module == PackagerModule.All ? "" : " -" + (char)module))
                .Where(line => line.StartsWith("package:")).Select(line => line.Substring(8))
                .Where(name => filter == null || Regex.IsMatch(name, filter)).ToArray();
    }
}
