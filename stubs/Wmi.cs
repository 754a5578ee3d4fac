// Stand-in for WMI (System.Management), which can't be had off Windows. It answers the two
// queries that HsPassword makes from this machine itself: Win32_processor's processorId from the
// first processor's identity lines in /proc/cpuinfo, and Win32_BaseBoard's SerialNumber from
// /etc/machine-id. A missing file gives an empty value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string className;

        public ManagementObjectSearcher(string queryString)
        {
            string[] words = queryString.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("from", StringComparison.OrdinalIgnoreCase));
            className = from >= 0 && from + 1 < words.Length ? words[from + 1] : "";
        }

        public IEnumerable<ManagementObject> Get()
        {
            if (className.Equals("Win32_processor", StringComparison.OrdinalIgnoreCase))
            {
                yield return new ManagementObject("processorId", ProcessorId());
            }
            else if (className.Equals("Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
            {
                string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
                yield return new ManagementObject("SerialNumber", id);
            }
        }

        private static readonly string[] identityKeys =
        {
            "vendor_id", "cpu family", "model", "stepping",
            "CPU implementer", "CPU part", "CPU variant", "CPU revision"
        };

        private static string ProcessorId()
        {
            if (!File.Exists("/proc/cpuinfo"))
            {
                return "";
            }
            var values = new Dictionary<string, string>();
            foreach (string line in File.ReadLines("/proc/cpuinfo"))
            {
                int colon = line.IndexOf(':');
                if (colon < 0)
                {
                    // A line without a colon is the blank line that ends the first processor.
                    if (values.Count > 0) break;
                    continue;
                }
                values.TryAdd(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim());
            }
            return string.Concat(identityKeys.Where(values.ContainsKey).Select(k => values[k]));
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(string name, object value)
        {
            properties[name] = value;
        }

        public object GetPropertyValue(string propertyName)
        {
            return properties[propertyName];
        }
    }
}
