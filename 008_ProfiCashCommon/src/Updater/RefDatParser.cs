/*
 * Turns a line-based reference file into a ProgramUpdateInformation and resolves where each listed
 * file lives locally. The static constructor runs once before first use. It records the
 * executable's folder and a data folder read from WPCDIR.INI beside it, and GetAbsolutePathForFile
 * depends on both. FileUtils then uses GetInstallerFileInfo to pick the installer entry from the
 * parsed list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace ProfiCash.Common.Updater
{
    public static class RefDatParser
    {
        private static string exePath;
        private static string wpcdirIniPath;
        private static string prgDatenPath;
        static RefDatParser()
        {
            exePath = Path.GetDirectoryName(PathUtils.ApplicationPath);
            wpcdirIniPath = Path.Combine(exePath, "WPCDIR.INI");
            prgDatenPath = IniFileHelper.ReadValue("INI", "PRGDATEN", wpcdirIniPath, "");
        }
        public static ProgramUpdateInformation ParseReferenceFile(string referenceFile)
        {
            var updateInformation = new ProgramUpdateInformation();
            foreach (var line in File.ReadAllLines(referenceFile))
            {
                if (!string.IsNullOrEmpty(line))
                {
                    var actLine = line.Trim();
                    // A line of only whitespace passes the first check but is empty after
                    // trimming, so this second check is what skips it.
                    if (!string.IsNullOrEmpty(actLine))
                    {
                        var firstChar = actLine[0];
                        // Lines starting with '#' are skipped. A '*' line sets Message and a '='
                        // line sets Version, with leading and trailing markers trimmed, so
                        // "*Hello*" gives "Hello". A later line of either kind overwrites an
                        // earlier one.
                        switch (firstChar)
                        {
                            case '#':
                                continue;
                            case '*':
                                updateInformation.Message = actLine.Trim('*');
                                continue;
                            case '=':
                                updateInformation.Version = actLine.Trim('=');
                                continue;
                        }
                        // Any other line is split on commas and becomes a file entry only with
                        // exactly eight fields; other counts are ignored. Field 3 (yyyyMMdd) and
                        // field 4 (HHmm) are joined into one timestamp. A bad date, size or
                        // check-method name throws and aborts the whole parse.
                        var fields = actLine.Split(new char[] { ',' });
                        if (fields.Length == 8)
                        {
                            updateInformation.FileUpdateInfos.Add(new ProgramFileUpdateInformation()
                            {
                                FileName = fields[0],
                                CompressedFileName = fields[1],
                                PathInfo = fields[2],
                                FileDate = DateTime.ParseExact($"{fields[3]}{fields[4]}", "yyyyMMddHHmm", CultureInfo.InvariantCulture),
                                FileSize = long.Parse(fields[5]),
                                CheckMethod = (ProgramFileUpdateCheckMethod)Enum.Parse(typeof(ProgramFileUpdateCheckMethod), fields[6]),
                                Checksum = fields[7],
                                AbsoluteFilePath = GetAbsolutePathForFile(fields[2])
                            });
                        }
                    }
                }
            }
            return updateInformation;
        }

        /// <summary>
        /// Matches either of two installer file names case-insensitively and returns the first
        /// match in list order, or null when neither is listed.
        /// </summary>
        public static ProgramFileUpdateInformation GetInstallerFileInfo(ProgramUpdateInformation programUpdateInformation)
        {
            foreach(var file in programUpdateInformation.FileUpdateInfos)
            {
                if (file.FileName.ToLower() == "Profi_cash_12_Installer.exe".ToLower() || file.FileName.ToLower() == "Profi_cash_13_Installer.exe".ToLower())
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// "%%" must be tested before "%", because every "%%" path also starts with "%".
        /// "%%DATA\x.dll" becomes DATA\x.dll under prgDatenPath. "%KEY%" returns the value of KEY
        /// from the INI section of the file given by GetWpcIniPath. Any other path is taken
        /// relative to the executable's folder.
        /// </summary>
        private static string GetAbsolutePathForFile(string pathInfo)
        {
            if (pathInfo.StartsWith("%%"))
            {
                return Path.Combine(prgDatenPath, pathInfo.Remove(0, 2));
            }
            else if (pathInfo.StartsWith("%"))
            {
                return IniFileHelper.ReadValue("INI", pathInfo.Trim('%'), IniFileHelper.GetWpcIniPath(), "");
            }
            else
            {
                // Leading backslashes are stripped because Path.Combine drops exePath when the
                // second part is rooted. With them stripped, "\bin\a.dll" resolves under exePath.
                return Path.Combine(exePath, pathInfo.TrimStart(new char[] { '\\' }));
            }
        }
    }
}
