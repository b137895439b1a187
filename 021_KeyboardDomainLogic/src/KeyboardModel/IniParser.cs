using System;
using System.Collections.Generic;
using System.IO;

namespace KeyboardModel
{
    /// <summary>
    /// Reads an INI file once: "[Section]" lines and "key=value" lines below them; lines starting with ';'
    /// or '#' are comments. Sections and keys match without regard to case; values are trimmed.
    /// </summary>
    public class IniParser
    {
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public IniParser(string iniPath)
        {
            string section = string.Empty;

            foreach (string raw in File.ReadAllLines(iniPath))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                    continue;

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }

                int equals = line.IndexOf('=');
                if (equals > 0)
                    settings[section + "\n" + line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
        }

        /// <summary>The value of key in section, or null when the file has no such key.</summary>
        public string GetSetting(string sectionName, string settingName)
        {
            string value;
            return settings.TryGetValue(sectionName + "\n" + settingName, out value) ? value : null;
        }
    }
}
