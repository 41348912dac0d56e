using System;
using System.Collections.Specialized;
using System.IO;

namespace MelsaFen
{
    /// <summary>
    /// Reads a Windows ini file such as the imaging program's OurImaging.ini.
    /// </summary>
    public class IniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            _path = path;
        }

        /// <summary>
        /// The lines of the section, as "key=value", without blank lines and ';' comments. The
        /// section name is matched without case; a missing file or section gives no lines.
        /// </summary>
        public StringCollection GetINISection(string section)
        {
            var lines = new StringCollection();
            if (!File.Exists(_path))
                return lines;

            bool inSection = false;
            foreach (string rawLine in File.ReadAllLines(_path))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                else if (inSection && line.Length > 0 && !line.StartsWith(";"))
                    lines.Add(line);
            }
            return lines;
        }
    }
}
