/*
 * Each test builds folders and INI files under its own temp folder, runs a console program through
 * Run, and then waits for the file that the started script writes. The script runs as a process of
 * its own, so that file can appear after the program has exited. Run passes the INI path through
 * the WPCINIPATH environment variable and returns what the program wrote to standard output, which
 * the tests search for messages. The redirecter test also writes an INI in a folder shared by the
 * machine, and puts back whatever was there before once it is done.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// Runs the updater and the redirecter through their Main, as separate Mono processes, on
    /// folders and INI files the test makes. The programs they start are shell scripts that write
    /// their arguments to a file.
    /// </summary>
    public class ConsoleProgramsTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "pc-tests-" + Guid.NewGuid().ToString("N"));

        public ConsoleProgramsTests() => Directory.CreateDirectory(root);

        public void Dispose() => Directory.Delete(root, true);

        /// <summary>
        /// The exe is run by the mono command from the test's output folder. Its path is quoted
        /// because the program names contain spaces.
        /// </summary>
        private static string Run(string exeName, string arguments, string workingDirectory, string wpcIniPath = null)
        {
            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exeName) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = workingDirectory,
            };
            // The variable is set on every run, empty when no path is given, so the test process's
            // own WPCINIPATH (DatabaseLayerTests sets one) never reaches the program.
            startInfo.EnvironmentVariables["WPCINIPATH"] = wpcIniPath ?? "";
            using (var process = Process.Start(startInfo))
            {
                // Standard output is read to its end before WaitForExit, so a full pipe cannot
                // hold up the child while the test waits for it.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>A program that writes the arguments it was started with into args.txt beside it.</summary>
        private static string WriteRecordingProgram(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The script finds its own folder through dirname of $0, so args.txt lands beside it
            // whatever the working folder. "$@" is echoed space-joined. chmod is waited for, so
            // the script can be started right after.
            File.WriteAllText(path, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/args.txt\"\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return Path.Combine(Path.GetDirectoryName(path), "args.txt");
        }

        private static string WaitForFile(string path)
        {
            // Polls up to 100 times at 100 ms, about ten seconds, then waits once more so the
            // write can finish. Null means the file never appeared, which is what the refused call
            // asserts.
            for (int i = 0; i < 100 && !File.Exists(path); i++)
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(100);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }

        [Fact]
        public void Updater_StartsTheInstallerFromTheDataFolder_OnlyWhenAllThreeOptionsAreValid()
        {
            string data = Path.Combine(root, "daten");
            string program = Path.Combine(root, "prog");
            Directory.CreateDirectory(program);
            string exe = Path.Combine(program, "Profi cash.exe");
            File.WriteAllText(exe, "");
            string ini = Path.Combine(program, "wpc.ini");
            File.WriteAllText(ini, "[INI]\ndaten=" + data + "\n");
            // The installer goes into Update below the data folder that the INI's daten key names,
            // which is where the started file is expected.
            string installerArgs = WriteRecordingProgram(Path.Combine(data, "Update", "Profi_cash_13_Installer.exe"));

            // This first call has no -e option. The updater must print its invalid-call message
            // and start nothing.
            string output = Run("Profi cash Update.exe", "-a update -i \"" + ini + "\"", root, ini);

            Assert.Contains("Ungültiger Programm-Aufruf!", output);
            Assert.Null(WaitForFile(installerArgs));

            // With -e added, the call goes through even though "-A" and "Update" are written in
            // other letter case than before.
            output = Run("Profi cash Update.exe", "-A Update -i \"" + ini + "\" -e \"" + exe + "\"", root, ini);

            Assert.DoesNotContain("Ungültiger", output);
            // The installer receives /update, the folder of the exe given by -e as main folder,
            // and the INI path. The log lies in the data folder and records both the refused first
            // call and the start.
            Assert.Equal("/update /maindir=" + program + " /ini=" + ini, WaitForFile(installerArgs));
            string log = File.ReadAllText(Path.Combine(data, "Profi cash Update.log"));
            Assert.Contains("Invalid command options", log);
            Assert.Contains("Starting " + Path.Combine(data, "Update", "Profi_cash_13_Installer.exe"), log);
        }

        [Fact]
        public void Redirecter_StartsProfiCashFromTheIniPathWithItsArguments_AndLogsAFailedStart()
        {
            // Mono answers /usr/share for CommonApplicationData and an empty CommonDocuments, so
            // the INI is read from there and the log is written below the working folder.
            string iniFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Profi cash");
            string ini = Path.Combine(iniFolder, "Profi cash.ini");
            // The shared INI's earlier content is kept so the finally block can restore it, or
            // delete the file if there was none.
            string savedIni = File.Exists(ini) ? File.ReadAllText(ini) : null;
            Directory.CreateDirectory(iniFolder);
            try
            {
                string program = Path.Combine(root, "prog");
                string programArgs = WriteRecordingProgram(Path.Combine(program, "Profi cash.exe"));
                File.WriteAllText(ini, "[Profi cash]\npath=" + program + "\n");

                // Mono finds the bare program name in the working folder, not in the start's folder.
                Run("ProfiCash.Redirecter.exe", "-frm3 -auto42 user", program);

                // The redirecter hands its arguments on unchanged.
                Assert.Equal("-frm3 -auto42 user", WaitForFile(programArgs));
                string log = File.ReadAllText(Path.Combine(program, "Profi cash", "wpc.log"));
                // Newlines are turned into spaces so that ".*" can span lines. The log must show,
                // in this order, the start, the program path, the arguments and the stop.
                Assert.Matches(@"Started\s+.*Profi cash\s+" + Path.Combine(program, "Profi cash.exe") + @"\s+.*Arguments\s+-frm3 -auto42 user\s+.*Stopped", log.Replace("\n", " "));
                Assert.DoesNotContain("Error", log);

                // The INI now names a folder with no program in it. The start must fail, and the
                // log then holds an Error entry with text before Stopped.
                string empty = Path.Combine(root, "empty");
                Directory.CreateDirectory(empty);
                File.WriteAllText(ini, "[Profi cash]\npath=" + empty + "\n");

                Run("ProfiCash.Redirecter.exe", "", empty);

                log = File.ReadAllText(Path.Combine(empty, "Profi cash", "wpc.log"));
                Assert.Matches(@"Error\s+\S.*\s+.*Stopped", log.Replace("\n", " "));
            }
            finally
            {
                // Restores the machine-wide INI even when an assert above has failed.
                if (savedIni != null) File.WriteAllText(ini, savedIni); else File.Delete(ini);
            }
        }
    }
}
