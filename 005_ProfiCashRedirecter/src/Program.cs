/*
 * Launches "Profi cash.exe" with this program's own command-line arguments, joined by single
 * spaces. The working directory comes from the "path" key in the "Profi cash" section of an INI
 * file under the common application data folder. Main first creates a folder under common
 * documents so the log can be written there. Each run appends timestamped lines for start, target
 * path, arguments, any launch error and stop. The started process is not waited for.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ProfiCash.Redirecter
{
    static class Program
    {
        /// <summary>
        /// Relative path, joined to the common application data folder in ReadProfiCashIni.
        /// </summary>
        static readonly string ProfiCashIniName = @"Profi cash\Profi cash.ini";
        static readonly string ProfiCashIniApp = "Profi cash";
        static readonly string ProfiCashIniKeyPath = "path";

        static readonly string ProfiCashExeName = "Profi cash.exe";

        static readonly string LogName = "wpc.log";

        static readonly string LogFileName = Path.Combine(
            Environment.GetFolderPath(
            Environment.SpecialFolder.CommonDocuments),
                Resources.Literals.ProfiCashBaseName,
                    LogName);

        /// <summary>
        /// Win32 INI reader: copies at most nSize characters of the value into lpReturnedString, or
        /// lpDefault when the file, section or key is absent.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern uint GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            int nSize,
            string lpFileName);

        static void Main(string[] args)
        {
            Directory.CreateDirectory(
                Path.Combine(
                    Environment.GetFolderPath(
                        Environment.SpecialFolder.CommonDocuments),
                            Resources.Literals.ProfiCashBaseName));

            WriteLog(Resources.Literals.Started);

            string arguments = string.Empty;

            StringBuilder allArgs = new StringBuilder();

            for (int i = 0; i < args.Length; i++)
            {
                allArgs.Append(args[i]).Append(" ");
            }

            // Drops the trailing space the loop leaves, so "a","b" becomes "a b " then "a b"; with
            // no arguments the length is 0 and nothing is removed.
            if (allArgs.Length > 1)
            {
                allArgs.Remove(allArgs.Length - 1, 1);
            }

            arguments = allArgs.ToString();

            string pathFromIniFile = ReadProfiCashIni(ProfiCashIniApp, ProfiCashIniKeyPath);

            // Turns a null result from ReadProfiCashIni into "", so Path.Combine below never gets
            // null.
            string workingDirectory = string.IsNullOrEmpty(pathFromIniFile) ? "" : pathFromIniFile;

            // Only the file name is given; the INI path is used just as the working directory.
            ProcessStartInfo startInfo = new ProcessStartInfo(ProfiCashExeName);
            startInfo.WorkingDirectory = workingDirectory;
            startInfo.Arguments = arguments;

            WriteLog(
                    string.Format("{0,-17}{1}",
                        Resources.Literals.ProfiCashBaseName,
                            Path.Combine(workingDirectory, startInfo.FileName)));

            WriteLog(
                    string.Format("{0,-17}{1}",
                        Resources.Literals.Arguments,
                            startInfo.Arguments));

            Process process = new Process();
            process.StartInfo = startInfo;

            try
            {
                process.Start();
            }

            catch (Exception exc)
            {
                WriteLog(
                        string.Format("{0,-17}{1}",
                            Resources.Literals.Error,
                                exc.Message));
            }

            WriteLog(Resources.Literals.Stopped + "\n");
        }

        /// <summary>
        /// Opens the log in append mode on each call and closes it at once; any error is swallowed
        /// so logging cannot stop the launch.
        /// </summary>
        static void WriteLog(string message)
        {
            try
            {
                using (StreamWriter w = new StreamWriter(LogFileName, true))
                {
                    w.WriteLine(string.Format("{0,-20} {1}", DateTime.Now, message));
                }
            }
            catch (Exception) { /* do not write to log */}
        }

        /// <summary>
        /// Returns null when the value is empty or missing, since the default passed is "". Values
        /// longer than the 512-character buffer come back cut off.
        /// </summary>
        static string ReadProfiCashIni(string appName, string keyName)
        {
            StringBuilder buffer = new StringBuilder(512);
            string iniFileName = Path.Combine(Environment.GetFolderPath(
                Environment.SpecialFolder.CommonApplicationData), ProfiCashIniName);

            GetPrivateProfileString(appName, keyName, "", buffer, buffer.Capacity, iniFileName);

            string profiCashPath = null;

            if (buffer.Length > 0)
            {
                profiCashPath = buffer.ToString();
            }
            return profiCashPath;
        }
    }
}
