using System;
using System.Collections.Generic;
using System.IO;

namespace OurDataAccess
{
    /// <summary>
    /// Reads the values of an INI file: a "[Section]" line opens a section, and each "key=value"
    /// line below it belongs to that section. Section and key names ignore case; a key given twice
    /// keeps its first value, and lines starting with ';' are comments.
    /// </summary>
    public class OurIniReader
    {
        private readonly Dictionary<string, Dictionary<string, string>> _sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reads the whole file at once; a missing file throws.
        /// </summary>
        public OurIniReader(string fileName)
        {
            Dictionary<string, string> section = null;
            foreach (string fileLine in File.ReadAllLines(fileName))
            {
                string line = fileLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!_sections.TryGetValue(name, out section))
                    {
                        section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        _sections[name] = section;
                    }
                    continue;
                }

                int equals = line.IndexOf('=');
                if (section != null && equals > 0 && !line.StartsWith(";"))
                {
                    string key = line.Substring(0, equals).Trim();
                    if (!section.ContainsKey(key))
                        section[key] = line.Substring(equals + 1).Trim();
                }
            }
        }

        /// <summary>
        /// The section that ReadString reads from.
        /// </summary>
        public string Section { get; set; }

        /// <summary>
        /// The key's value in Section, or an empty string when the section or the key is missing.
        /// </summary>
        public string ReadString(string key)
        {
            Dictionary<string, string> section;
            string value;
            if (Section != null && _sections.TryGetValue(Section, out section) && section.TryGetValue(key, out value))
                return value;
            return string.Empty;
        }
    }
}
