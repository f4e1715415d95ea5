/*
 * Command-line entry point that reads the option pairs '-a update', '-i <ini file>' and '-e
 * <executable>', then starts the installer named by Constants.InstallerExecutableName13. The
 * installer is looked up in the 'Update' subfolder of the data folder set in the ini file. It
 * receives the executable's folder and the ini path as arguments. Invalid options and start
 * failures are logged and reported on the console in German.
 */
using System;
using System.Diagnostics;
using System.IO;
using ProfiCash.Common;
using ProfiCash.Common.Updater;

namespace ProfiCash.Updater
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            string iniPath = null;
            string wpcPath = null;
            bool actionUpdate = false;
            bool iniFileExists = false;
            bool directoryExists = false;
            try
            {
                // Arguments are read as flag/value pairs, and unknown flags are skipped. A
                // trailing flag without a value makes args[i + 1] throw; the catch swallows this
                // and keeps whatever was parsed before.
                for (int i = 0; i < args.Length; i += 2)
                {
                    switch (args[i].ToLowerInvariant())
                    {
                        case "-a":
                            if (args[i + 1].ToLowerInvariant() == "update")
                            {
                                actionUpdate = true;
                            }
                            break;
                        case "-i":
                            iniPath = args[i + 1];
                            iniFileExists = File.Exists(iniPath);
                            break;
                        case "-e":
                            string executablePath = args[i + 1];
                            // directoryExists is true only when the given executable file itself
                            // exists, and wpcPath becomes the folder that holds it.
                            directoryExists = File.Exists(executablePath);
                            wpcPath = Path.GetDirectoryName(executablePath);
                            break;
                    }
                }
            }
            catch
            {
                // ignored
            }

            // All three conditions are required; any missing option leaves its flag false and ends
            // the run here.
            if (!actionUpdate || !iniFileExists || !directoryExists)
            {
                LogHelper.Log("Invalid command options");
                Console.WriteLine("Ungültiger Programm-Aufruf!");
                
                return;
            }

            // A relative ini path is resolved against the executable's folder, e.g. ".\\x.ini"
            // with wpcPath "C:\\P" becomes "C:\\P\\x.ini"; Replace changes every ".\\" in the
            // string.
            if (iniPath.StartsWith(".\\"))
            {
                iniPath = iniPath.Replace(".\\", wpcPath + "\\");
            }

            string updaterFolder = Path.Combine(Path.Combine(IniFileHelper.ReadValue("INI", "daten", iniPath, ""), "Update"),
                Constants.InstallerExecutableName13);
            string updaterArguments = "/update /maindir=\"" + wpcPath + "\" /ini=\"" + iniPath + "\"";

            LogHelper.Log("Starting " + updaterFolder + " with parameters " + updaterArguments);
            
            try
            {
                // The installer is started without waiting for it, so this process ends right
                // after launching.
                Process.Start(updaterFolder, updaterArguments);
                
            }
            catch (Exception ex)
            {
                LogHelper.Log("Error starting installer:", ex);
                Console.WriteLine("Fehler beim Starten des Installers!");
            }
        }
    }
}
