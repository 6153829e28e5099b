using System.Collections.Generic;
using System.IO;

namespace Melsarex
{
    /// <summary>
    /// Reads a licence file of NAME=VALUE lines. A missing file holds no properties.
    /// </summary>
    public class SimpleLicense
    {
        private Dictionary<string, string> properties = new Dictionary<string, string>();

        public SimpleLicense(string path)
        {
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    properties[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }
        }

        /// <summary>
        /// Returns null when the name is not in the file.
        /// </summary>
        public string GetProperty(string name)
        {
            string value;
            return properties.TryGetValue(name, out value) ? value : null;
        }
    }
}
