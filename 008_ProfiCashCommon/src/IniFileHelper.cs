using System;
using System.IO;

namespace ProfiCash.Common
{
    /// <summary>
    /// Reads INI files in managed code: sections and keys are matched without regard to case,
    /// values are trimmed, and a missing file, section or key gives the default.
    /// </summary>
    public partial class IniFileHelper
    {
        public static string ReadValue(string section, string key, string path, string defaultValue)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return defaultValue;
            }

            string currentSection = null;
            foreach (string rawLine in File.ReadAllLines(path, Encodings.LocalEncoding))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    currentSection = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }

                int separator = line.IndexOf('=');
                if (separator > 0 && string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(separator + 1).Trim();
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// The environment variable WPCINIPATH names wpc.ini itself and takes precedence; otherwise
        /// key PRGDATEN of section INI in wpcdir.ini beside the program names its folder, else the
        /// program folder holds it.
        /// </summary>
        public static string GetWpcIniPath()
        {
            string wpcIniPath = Environment.GetEnvironmentVariable("WPCINIPATH");
            if (!string.IsNullOrEmpty(wpcIniPath) && File.Exists(wpcIniPath))
            {
                return wpcIniPath;
            }

            string programFolder = Path.GetDirectoryName(PathUtils.ApplicationPath);
            string wpcFolder = ReadValue("INI", "PRGDATEN", Path.Combine(programFolder, "wpcdir.ini"), "");
            return Path.Combine(string.IsNullOrEmpty(wpcFolder) ? programFolder : wpcFolder, "wpc.ini");
        }
    }
}
