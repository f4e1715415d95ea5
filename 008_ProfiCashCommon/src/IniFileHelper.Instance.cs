using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ProfiCash.Common
{
    /// <summary>
    /// The INI file given to the constructor, read and written with the rules of ReadValue.
    /// </summary>
    public partial class IniFileHelper
    {
        private readonly string path;

        public IniFileHelper(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// The value of key in section, or an empty string when the file, section or key is missing.
        /// </summary>
        public string IniReadValue(string section, string key)
        {
            return ReadValue(section, key, path, "");
        }

        /// <summary>
        /// Sets key in section to value: an existing key keeps its spelling, a new key goes after the
        /// last line of its section, a new section at the end of the file (created if missing).
        /// </summary>
        public void IniWriteValue(string section, string key, string value)
        {
            var lines = File.Exists(path) ? File.ReadAllLines(path, Encodings.LocalEncoding).ToList() : new List<string>();
            string newLine = key + "=" + value;
            string currentSection = null;
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (IsSection(line))
                {
                    currentSection = SectionName(line);
                    continue;
                }

                if (!string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (string.Equals(KeyName(line), key, StringComparison.OrdinalIgnoreCase))
                {
                    lines[i] = KeyName(line) + "=" + value;
                    File.WriteAllLines(path, lines, Encodings.LocalEncoding);
                    return;
                }

                if (line.Length > 0)
                {
                    sectionEnd = i;
                }
            }

            if (sectionEnd < 0)
            {
                int header = lines.FindIndex(x => IsSection(x.Trim()) && string.Equals(SectionName(x.Trim()), section, StringComparison.OrdinalIgnoreCase));
                if (header < 0)
                {
                    lines.Add("[" + section + "]");
                    header = lines.Count - 1;
                }

                sectionEnd = header;
            }

            lines.Insert(sectionEnd + 1, newLine);
            File.WriteAllLines(path, lines, Encodings.LocalEncoding);
        }

        /// <summary>
        /// The keys of section in file order; none when the file or section is missing.
        /// </summary>
        public IEnumerable<string> ReadKeys(string section)
        {
            string currentSection = null;
            foreach (string line in ReadLines())
            {
                if (IsSection(line))
                {
                    currentSection = SectionName(line);
                }
                else if (string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase) && KeyName(line) != null)
                {
                    yield return KeyName(line);
                }
            }
        }

        /// <summary>
        /// The section names in file order; none when the file is missing.
        /// </summary>
        public IEnumerable<string> ReadSections()
        {
            return ReadLines().Where(IsSection).Select(SectionName).ToList();
        }

        private IEnumerable<string> ReadLines()
        {
            return File.Exists(path) ? File.ReadAllLines(path, Encodings.LocalEncoding).Select(x => x.Trim()) : Enumerable.Empty<string>();
        }

        private static bool IsSection(string line) => line.StartsWith("[") && line.EndsWith("]");

        private static string SectionName(string line) => line.Substring(1, line.Length - 2).Trim();

        private static string KeyName(string line)
        {
            int separator = line.IndexOf('=');
            return separator > 0 ? line.Substring(0, separator).Trim() : null;
        }
    }
}
