/*
 * Holds the updater and installer executable names and builds the update log path in the folder
 * set by key 'Daten' of section 'INI' in the ini file.
 */
using System.IO;

namespace ProfiCash.Common.Updater
{
    public static class Constants
    {
        private const string LogfileName = "Profi cash Update.log";
        public const string UpdaterExecutableName = "Profi cash Update.exe";
        public const string InstallerExecutableName12 = "Profi_cash_12_Installer.exe";
        public const string InstallerExecutableName13 = "Profi_cash_13_Installer.exe";

        /// <summary>
        /// Evaluated on each access, so every LogHelper.Log call queries IniFileHelper again.
        /// </summary>
        public static string LogFile => 
            Path.Combine(IniFileHelper.ReadValue("INI", "Daten", IniFileHelper.GetWpcIniPath(), ""), LogfileName);        
    }
}
