/*
 * Decides whether a newer version is offered and whether the installer named in parsed update
 * information is already present and intact in an update folder. CheckForUpdate compares version
 * strings as decimal numbers. CheckForInstallerDownloaded gets the installer entry from
 * RefDatParser, then checks that the file exists, then its byte length, then its SHA-1 checksum,
 * logging each outcome through LogHelper. The cheaper checks come first, so the whole file is
 * hashed only when it exists and has the expected size.
 */
using ProfiCash.Common.Extensions;
using System;

namespace ProfiCash.Common.Updater
{
    public static class FileUtils
    {
        public static bool CheckForUpdate(ProgramUpdateInformation updateInfo, string installedVersionString)
        {
            // Both strings are parsed with en-US culture, so '.' is the decimal separator whatever
            // the machine locale. If either string fails to parse, the method falls through to
            // false. Because versions compare as numbers, installed "12.10" is lower than offered
            // "12.5".
            if (decimal.TryParse(updateInfo.Version, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out decimal latestVersion)
                && decimal.TryParse(installedVersionString, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out decimal installedVersion))
            {
                // Only a strictly lower installed version counts; an equal or newer one returns
                // false.
                if (installedVersion < latestVersion)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool CheckForInstallerDownloaded(ProgramUpdateInformation updateInfo, string updateFolderPath)
        {
            LogHelper.Log("Checking for downloaded Installer...");
            var installerInfo = RefDatParser.GetInstallerFileInfo(updateInfo);
            if(installerInfo != null)
            {
                // The installer is looked for under its compressed file name, directly inside
                // updateFolderPath.
                var downloadedInstallerInfo = new System.IO.FileInfo(System.IO.Path.Combine(updateFolderPath, installerInfo.CompressedFileName));
                if (!downloadedInstallerInfo.Exists)
                {
                    LogHelper.Log("Installer not yet downloaded");
                    return false;
                }
                else if (downloadedInstallerInfo.Length != installerInfo.FileSize)
                {
                    LogHelper.Log($"Installer found, but size mismatch - expected {installerInfo.FileSize}");
                    return false;
                }
                else if (GetSha1FileChecksum(downloadedInstallerInfo.FullName) != installerInfo.Checksum)
                {
                    LogHelper.Log($"Installer found, but checksum mismatch - expected {installerInfo.Checksum}");
                    return false;
                }
                else
                {
                    LogHelper.Log("Installer found and available for update.");
                    return true;
                }
            }
            // With no installer entry in the update information there is nothing to verify, so the
            // result is false.
            return false;
        }
        /// <summary>
        /// Reads the whole file through a buffered stream and returns its SHA-1 digest as 40
        /// uppercase hex characters. The caller compares this with the reference checksum by exact,
        /// case-sensitive string equality, so a lowercase reference value never matches.
        /// </summary>
        private static string GetSha1FileChecksum(string file)
        {
            LogHelper.Log($"Calculating SHA-1 checksum for file {file}");
            using (var fileStream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                using (var bufferedStream = new System.IO.BufferedStream(fileStream))
                {
                    using (var hashAlgorithm = new System.Security.Cryptography.SHA1Managed())
                    {
                        // Compute the hash value from the bytes that are read.
                        var hash = hashAlgorithm.ComputeHash(bufferedStream);

                        // Convert to hexadecimal string
                        var stringBuilder = new System.Text.StringBuilder(2 * hash.Length);

                        foreach (var b in hash)
                        {
                            // X2 gives two uppercase, zero-padded digits per byte, for example 10
                            // becomes "0A".
                            stringBuilder.AppendFormat("{0:X2}", b);
                        }
                        var hashString = stringBuilder.ToString();
                        LogHelper.Log($"SHA-1 checksum for file {file}: {hashString}");
                        return hashString;
                    }
                }
            }
        }
    }
}
