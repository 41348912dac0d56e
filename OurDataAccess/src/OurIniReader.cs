using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace OurDataAccess
{
    /// <summary>
    /// Reads the values of an INI file: a "[Section]" line opens a section, and each "key=value"
    /// line below it belongs to that section. Section and key names ignore case; blank lines and
    /// lines starting with ';' are skipped, and a key given twice keeps its first value.
    /// </summary>
    public class OurIniReader
    {
        private readonly Dictionary<string, StringCollection> _sections =
            new Dictionary<string, StringCollection>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reads the whole file at once; a missing file reads as an empty one.
        /// </summary>
        public OurIniReader(string fileName)
        {
            if (!File.Exists(fileName))
                return;

            StringCollection section = null;
            foreach (string fileLine in File.ReadAllLines(fileName))
            {
                string line = fileLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!_sections.TryGetValue(name, out section))
                        _sections[name] = section = new StringCollection();
                }
                else if (section != null && line.Length > 0 && !line.StartsWith(";"))
                    section.Add(line);
            }
        }

        /// <summary>
        /// The section that ReadString reads from.
        /// </summary>
        public string Section { get; set; }

        /// <summary>
        /// The lines of the section, as "key=value"; a missing section gives no lines.
        /// </summary>
        public StringCollection GetINISection(string section)
        {
            StringCollection lines;
            return section != null && _sections.TryGetValue(section, out lines) ? lines : new StringCollection();
        }

        /// <summary>
        /// The key's value in Section, or an empty string when the section or the key is missing.
        /// </summary>
        public string ReadString(string key)
        {
            foreach (string line in GetINISection(Section))
            {
                int equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(equals + 1).Trim();
            }
            return string.Empty;
        }
    }
}
