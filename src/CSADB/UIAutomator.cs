using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace CSADB
{
    /// <summary>
    /// The screen's layout through uiautomator dump.
    /// </summary>
    public static class UIAutomator
    {
        const string Remote = "/sdcard/Download/_uidump.xml";

        /// <summary>
        /// Dumps the layout on the device and, with a path, pulls it to that local folder or file.
        /// </summary>
        public static void Dump(string path, bool compress)
        {
            Global.Run($"shell uiautomator dump {(compress ? "--compressed " : "")}{Remote}");
            if (!string.IsNullOrEmpty(path))
                AndroidFile.Pull(Remote, path);
        }

        public static AndroidUI[] ResolveDumpXml(bool compress)
        {
            Dump(null, compress);
            return XDocument.Parse(AndroidFile.Read(Remote, Encoding.UTF8)).Descendants("node").Select(node =>
            {
                var ui = new AndroidUI();
                foreach (var attribute in node.Attributes())
                {
                    var property = typeof(AndroidUI).GetProperty(attribute.Name.LocalName.Replace("-", ""),
                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    property?.SetValue(ui, Convert.ChangeType(attribute.Value, property.PropertyType));
                }
                return ui;
            }).ToArray();
        }

        /// <summary>
        /// Finds the first node whose text or description matches the filter and takes the node
        /// bias places after it: whether one was found, its text, and the middle of its bounds.
        /// </summary>
        public static Hashtable Search(string filter, AndroidUI[] nodes, int bias)
        {
            nodes = nodes ?? ResolveDumpXml(false);
            filter = filter ?? "";
            var found = Array.FindIndex(nodes, n => Regex.IsMatch(n.Text ?? "", filter) || Regex.IsMatch(n.ContentDesc ?? "", filter));
            var index = found + bias;
            if (found < 0 || index < 0 || index >= nodes.Length)
                return new Hashtable { ["Found"] = false };
            var b = Regex.Matches(nodes[index].Bounds, @"\d+").Cast<Match>().Select(m => int.Parse(m.Value)).ToArray();
            return new Hashtable
            {
                ["Found"] = true,
                ["Text"] = nodes[index].Text,
                ["Pos"] = new Pos { X = (b[0] + b[2]) / 2, Y = (b[1] + b[3]) / 2 },
            };
        }
    }
}
