// Stand-in for Windows' WMI (System.Management), which Mono does not implement, with only the members
// this project calls. It answers one query, Win32_Printer: the printers of the printer stand-in, the
// sub-folders of the appSetting PrinterSpool (the first is the default one; all are shared).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object GetPropertyValue(string propertyName)
        {
            return properties[propertyName];
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public List<ManagementBaseObject> Get()
        {
            if (!query.EndsWith("Win32_Printer", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException(query);
            var spool = ConfigurationManager.AppSettings["PrinterSpool"];
            var names = Directory.Exists(spool) ? Directory.GetDirectories(spool).Select(Path.GetFileName).OrderBy(n => n).ToList() : new List<string>();
            return names.Select((name, i) => new ManagementBaseObject(new Dictionary<string, object>
            {
                { "Name", name }, { "Default", i == 0 }, { "Network", true }
            })).ToList();
        }
    }
}
