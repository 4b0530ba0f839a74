// Stand-in for Windows' device query (System.Management, WMI), which does not exist here.
// It answers the Win32_PnPEntity queries of SerialPortInfoList: each "COMn" symbolic link in the
// working directory is one serial-port entity (class Ports) named "<link target> (COMn)".
// Bluetooth entities are never reported.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class EnumerationOptions
    {
        public bool Rewindable { get; set; } = true;
        public bool ReturnImmediately { get; set; } = true;
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> Properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            Properties = properties;
        }

        public object this[string propertyName]
        {
            // An unknown property name gives null in this stub, whereas System.Management throws a
            // ManagementException.
            get { return Properties.TryGetValue(propertyName, out object value) ? value : null; }
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> Items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            Items = items;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private const string PortsClassGuid = "{4d36e978-e325-11ce-bfc1-08002be10318}";
        private readonly string Query;

        public EnumerationOptions Options { get; set; } = new EnumerationOptions();

        /// <summary>
        /// The scope argument is ignored here, whereas the library runs the query in that
        /// namespace.
        /// </summary>
        public ManagementObjectSearcher(string scope, string queryString)
        {
            Query = queryString;
        }

        public void Dispose()
        {
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buf, int bufsiz);

        private static string LinkTarget(string path)
        {
            var buf = new byte[4096];
            int n = readlink(path, buf, buf.Length);
            return n < 0 ? null : Encoding.UTF8.GetString(buf, 0, n);
        }

        public ManagementObjectCollection Get()
        {
            var items = new List<ManagementObject>();
            // Any query text that contains both the class name and the Ports GUID is answered. The
            // library parses the WQL and evaluates its conditions.
            if (Query.IndexOf("Win32_PnPEntity", StringComparison.OrdinalIgnoreCase) >= 0
                && Query.IndexOf(PortsClassGuid, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                foreach (string path in Directory.GetFiles(Directory.GetCurrentDirectory(), "COM*"))
                {
                    string name = Path.GetFileName(path);
                    string target = Regex.IsMatch(name, "^COM[0-9]+$") ? LinkTarget(path) : null;
                    if (target == null) { continue; }
                    items.Add(new ManagementObject(new Dictionary<string, object>()
                    {
                        { "PNPDeviceID", "PTY\\" + name },
                        { "Name", target + " (" + name + ")" },
                    }));
                }
            }
            return new ManagementObjectCollection(items);
        }
    }
}
