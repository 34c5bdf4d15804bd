// Stand-in for WMI's System.Management (Mono's throws NotImplementedException): the two classes the service reads,
// win32_logicaldisk's VolumeSerialNumber and win32_processor's processorID, answered from this machine's own files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        private readonly PropertyDataCollection properties = new PropertyDataCollection();

        public ManagementObject(string path)
        {
            if (path.StartsWith("win32_logicaldisk", StringComparison.OrdinalIgnoreCase))
            {
                // the volume's serial: the first eight hex digits of this machine's id (of this boot's, where the machine has none)
                string id = File.Exists("/etc/machine-id") ? "/etc/machine-id" : "/proc/sys/kernel/random/boot_id";
                properties.Add("VolumeSerialNumber", File.ReadAllText(id).Trim().Substring(0, 8).ToUpperInvariant());
            }
        }

        internal ManagementObject(PropertyDataCollection properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName].Value; }
        }

        public PropertyDataCollection Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// Get does nothing in this stub, unlike WMI's Get, which binds to the object and loads its
        /// properties; here the constructor has already filled them.
        /// </summary>
        public void Get()
        {
        }

        public void Dispose()
        {
        }
    }

    public class ManagementClass
    {
        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> instances = new List<ManagementObject>();
            if (path.Equals("win32_processor", StringComparison.OrdinalIgnoreCase))
            {
                // the processor's signature from the first processor's numeric id fields of /proc/cpuinfo
                string[] fields = { "cpu family", "model", "stepping", "CPU implementer", "CPU variant", "CPU part", "CPU revision" };
                ulong id = 0;
                foreach (string line in File.ReadLines("/proc/cpuinfo").TakeWhile(l => l.Trim() != ""))
                {
                    string[] pair = line.Split(':');
                    if (pair.Length == 2 && fields.Contains(pair[0].Trim()))
                    {
                        string value = pair[1].Trim();
                        // Each id field found shifts the earlier ones left 12 bits, so family 6,
                        // model 158, stepping 10 gives 0x609E00A, printed as 000000000609E00A, not
                        // the value WMI reports.
                        id = (id << 12) | (value.StartsWith("0x") ? Convert.ToUInt64(value.Substring(2), 16) : Convert.ToUInt64(value));
                    }
                }
                PropertyDataCollection properties = new PropertyDataCollection();
                properties.Add("processorID", id.ToString("X16"));
                instances.Add(new ManagementObject(properties));
            }
            return new ManagementObjectCollection(instances);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> items = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        internal void Add(string name, object value)
        {
            items[name] = new PropertyData { Value = value };
        }

        public PropertyData this[string propertyName]
        {
            get { return items[propertyName]; }
        }
    }
}
