/*
 * Builds full paths to bank-specific images in the application's folder, named after the text of
 * the nine-byte buffer that the native database's get_blz call fills. When the application
 * configuration starts with "Sprint", the splash path skips that lookup and uses a fixed file name
 * instead.
 */
using ProfiCash.Common;
using ProfiCash.Common.Extensions;
using System;
using System.IO;

namespace ProfiCash.Helpers
{
    public static class BankHelper
    {
        public static string BankLogoFilename => GetPath("{0}_LOGO.PNG");
        public static string BankSplashImageFilename
        {
            get
            {
                if (VersionHelper.ApplicationConfiguration.StartsWith("Sprint"))
                {
                    return Path.Combine(Path.GetDirectoryName(PathUtils.ApplicationPath), "proficashartworklogo.png");
                }
                return GetPath("{0}_SPLASH.PNG");
            }
        }

        private static string GetPath(string filename_format)
        {
            var bank_id = new byte[9];
            // A new native database object is created on every call, so each property read repeats
            // the lookup.
            var nativeDB = new DatabaseNative.CDatabaseNative();

            nativeDB.get_blz(bank_id);
            var filename = string.Format(filename_format, bank_id.AsString());

            return Path.Combine(Path.GetDirectoryName(PathUtils.ApplicationPath), filename);
        }
    }
}
