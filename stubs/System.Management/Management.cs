// A stand-in for WMI, which Mono's System.Management leaves unimplemented and Linux does not have.
// It serves the instances that a MOF file declares: the environment variable WMI_MOF names the
// file, written in WMI's own instance syntax ("instance of Win32_BIOS { Name = value; ... };").
// A quoted value is a string, a value in braces a ushort array, TRUE and FALSE are booleans,
// NULL is null, and any other value stays as written.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        /// <summary>
        /// The instances of the queried class, in file order; the file is read at each call.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            var query = Regex.Match(queryString, @"^\s*select\s+\*\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!query.Success)
                throw new NotSupportedException("Only 'select * from CLASS' is served: " + queryString);

            var objects = new List<ManagementObject>();
            var path = Environment.GetEnvironmentVariable("WMI_MOF");
            if (string.IsNullOrEmpty(path))
                return new ManagementObjectCollection(objects);

            var text = File.ReadAllText(path);
            foreach (Match instance in Regex.Matches(text, @"instance\s+of\s+(\w+)\s*\{((?:[^{}]|\{[^{}]*\})*)\}\s*;"))
            {
                if (!string.Equals(instance.Groups[1].Value, query.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                    continue;

                var properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (Match property in Regex.Matches(instance.Groups[2].Value, @"(\w+)\s*=\s*(""[^""]*""|\{[^}]*\}|[^;]*?)\s*;"))
                    properties[property.Groups[1].Value] = ParseValue(property.Groups[2].Value);
                objects.Add(new ManagementObject(properties));
            }
            return new ManagementObjectCollection(objects);
        }

        private static object ParseValue(string value)
        {
            if (value.StartsWith("\""))
                return value.Substring(1, value.Length - 2);
            if (value.StartsWith("{"))
            {
                var items = value.Trim('{', '}').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                return Array.ConvertAll(items, item => ushort.Parse(item.Trim()));
            }
            if (value == "TRUE" || value == "FALSE")
                return value == "TRUE";
            if (value == "NULL")
                return null;
            return value;
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// The property's value, null for NULL; a property the instance does not declare throws.
        /// </summary>
        public object GetPropertyValue(string propertyName)
        {
            return properties[propertyName];
        }

        public object this[string propertyName]
        {
            get
            {
                return GetPropertyValue(propertyName);
            }
        }
    }
}
