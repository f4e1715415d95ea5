/*
 * Builds the list of due items for a reminder window and opens the external program for the one
 * the user picks. The constructor does all the loading. GetWzedTxtFile finds the record file
 * through a chain of INI lookups, and GetDueItems keeps the fixed-width records that are already
 * due. The list is then de-duplicated and sorted, and if nothing is due the application shuts down
 * at once. Picking a row starts the executable with the selected entry's digits as an argument,
 * then shuts the application down whether or not the start worked.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using System;
using System.Collections.Generic;
using System.Text;
using ProfiCash.DueDateReminder.Resources;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows;

namespace ProfiCash.DueDateReminder.ViewModels
{
    /// <summary>
    /// The DevExpress POCO attribute makes the framework generate a subclass at runtime, so the
    /// virtual properties raise change notifications and MessageBoxService is supplied by the view.
    /// </summary>
    [POCOViewModel]
    public class MainViewModel
    {
        /// <summary>
        /// Each INI read below passes an empty default, so a missing file, section or key leaves
        /// the buffer empty.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        private readonly string WpcDirIniName = "wpcdir.ini";
        private readonly string WpcDirIniApp = "ini";
        private readonly string WpcDirIniKey = "prgdaten";

        private readonly string WpcIniName = "wpc.ini";
        private readonly string WpcIniApp = "ini";
        private readonly string WpcIniKey = "daten";
        
        private readonly string ProfiCashIniName = "Profi cash\\Profi cash.ini";
        private readonly string ProfiCashIniApp = "Profi cash";
        private readonly string ProfiCashIniKeyData = "daten";
        private readonly string ProfiCashIniKeyPath = "path";

        private readonly string WzedTxtName = "wzed.txt";
        private readonly string ProfiCashExeName = "Profi cash.exe";

        private readonly string DateFormat = "yyyyMMdd";

        /// <summary>
        /// The four lengths describe the record layout: company number, a yyyyMMdd date, kind id
        /// and marker. A record must therefore hold at least 15 characters.
        /// </summary>
        private readonly int CompanyLength = 5;
        private readonly int DateLength = 8;
        private readonly int IdLength = 1;
        private readonly int MarkLength = 1;

        public virtual ObservableCollection<string> DueItems { get; set; }

        public virtual string SelectedItem { get; set; }

        protected virtual IMessageBoxService MessageBoxService
        {
            get { return null; } // this property will be injected by a service
        }

        public MainViewModel()
        {
            string wzedTxtFile = GetWzedTxtFile();
            List<string> dueItems = GetDueItems(wzedTxtFile);

            // The return is needed because Shutdown does not stop this constructor, and
            // DueItems[0] would fail on an empty list.
            if (dueItems.Count < 1)
            {
                Application.Current.Shutdown();
                return;
            }

            // Several records for the same company and kind format to the same text, so each item
            // appears only once.
            List<string> distinctDueItems = dueItems.Distinct().ToList();
            distinctDueItems.Sort();

            DueItems = new ObservableCollection<string>(distinctDueItems);
            // Preselecting the first row lets StartProfiCash run without an explicit user
            // selection.
            SelectedItem = DueItems[0];
        }

        public void OnRowDoubleClick()
        {
            StartProfiCash();
        }

        public void StartProfiCash()
        {
            string companyPath = ReadProfiCashIni(ProfiCashIniApp, ProfiCashIniKeyPath);
            // A missing path key gives an empty string here, never null, so Path.Combine in the
            // error message still works.
            string profiCashWD = (string.IsNullOrEmpty(companyPath) ? "" : companyPath);
            ProcessStartInfo startInfo = new ProcessStartInfo(ProfiCashExeName)
            {
                WorkingDirectory = profiCashWD,
                Arguments = "-frm" + new string(SelectedItem.Where(c => char.IsDigit(c)).ToArray())
            };

            Process process = new Process
            {
                StartInfo = startInfo
            };

            try
            {
                process.Start();
            }
            catch (Exception ex)
            {
                MessageBoxService.ShowMessage(
                    string.Format(Literals.MainViewProcessStartError,
                    Path.Combine(profiCashWD, ProfiCashExeName),
                    ex.Message),
                    Literals.MainWindowTitle, MessageButton.OK, MessageIcon.Warning
                    );
            }

            // Runs after both success and the warning, so the window always closes once a start
            // has been attempted.
            Application.Current.Shutdown();
        }

        public void ExitApplication()
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Each later source overrides the earlier ones. WPCINIPATH is used only when it names an
        /// existing file; otherwise wpcdir.ini next to the executable gives the folder of wpc.ini,
        /// with the executable's own folder as fallback. The result is null when neither wpc.ini
        /// nor the shared INI gives a data path.
        /// </summary>
        private string GetWzedTxtFile()
        {
            // where this executable is
            string thisPath = AppDomain.CurrentDomain.BaseDirectory;

            // wpcdir.ini always resides next to this executable
            string wpcDirFile = Path.Combine(thisPath, WpcDirIniName);

            // evaluate path to wpc.ini
            string wpcPath;
            string wpcFile = null;

            // there is an environment variable WPCINIPATH that has precedence over wpcdir.ini
            string wpcIniPath = Environment.GetEnvironmentVariable("WPCINIPATH");

            if (!string.IsNullOrEmpty(wpcIniPath) && File.Exists(wpcIniPath))
            {
                wpcFile = wpcIniPath;
            }
            else
            {
                wpcPath = ReadIniFile(WpcDirIniApp, WpcDirIniKey, wpcDirFile);
                wpcFile = (string.IsNullOrEmpty(wpcPath) ? Path.Combine(thisPath, WpcIniName) : Path.Combine(wpcPath, WpcIniName));
            }

            // data path from wpc.ini
            string dataPath = ReadIniFile(WpcIniApp, WpcIniKey, wpcFile);
            // A null result makes File.Exists false in GetDueItems, which yields an empty list and
            // shuts the application down.
            string wzedTxtFile = (string.IsNullOrEmpty(dataPath) ? null : Path.Combine(dataPath, WzedTxtName));

            // Profi cash ini in %ALLUSERSPROFILE% may cite another wzed.txt location (but does not always even exist)
            dataPath = ReadProfiCashIni(ProfiCashIniApp, ProfiCashIniKeyData);
            // The shared INI's data path wins over wpc.ini whenever it is present.
            wzedTxtFile = (string.IsNullOrEmpty(dataPath) ? wzedTxtFile : Path.Combine(dataPath, WzedTxtName));

            return wzedTxtFile;
        }

        private List<string> GetDueItems(string file)
        {
            List<string> dueItems = new List<string>();

            if (File.Exists(file))
            {
                DateTime today = DateTime.Today;
                // Monthly reports (kind 2) are compared with the first day of the current month. A
                // report dated the 15th of this month is therefore not due yet, while kinds 0 and
                // 1 with that date become due once today reaches the 15th.
                DateTime thisMonth = new DateTime(today.Year, today.Month, 1);

                foreach (string line in File.ReadLines(file))
                {
                    // Shorter lines are skipped, and any characters after the marker are ignored.
                    if (line.Length < CompanyLength + DateLength + IdLength + MarkLength)
                        continue;

                    string companyNo = line.Substring(0, CompanyLength);
                    string dateString = line.Substring(CompanyLength, DateLength);
                    string itemId = line.Substring(CompanyLength + DateLength, IdLength);
                    string itemMarker = line.Substring(CompanyLength + DateLength + IdLength, MarkLength);
                    // Leading zeros are dropped, so "00042" is shown as 42.
                    int companyNoNum = Int32.Parse(companyNo);

                    // A record whose date field does not parse exactly as yyyyMMdd is skipped
                    // without notice.
                    if (DateTime.TryParseExact(dateString, DateFormat, null, System.Globalization.DateTimeStyles.None, out DateTime lineDate))
                        switch (itemId)
                        {
                            case "0":
                                if (lineDate <= today)
                                {
                                    // Only the marker 'A' selects the foreign-payments text; any
                                    // other marker counts as an ordinary payment.
                                    if (itemMarker[0] != 'A')
                                    {
                                        dueItems.Add(string.Format(Literals.MainViewDuePayments, companyNoNum));
                                    }
                                    else
                                    {
                                        dueItems.Add(string.Format(Literals.MainViewDueForeignPayments, companyNoNum));
                                    }
                                }
                                break;
                            case "1":
                                if (lineDate <= today)
                                {
                                    dueItems.Add(string.Format(Literals.MainViewDueJobs, companyNoNum));
                                }
                                break;
                            case "2":
                                if (lineDate <= thisMonth)
                                {
                                    dueItems.Add(string.Format(Literals.MainViewExternalPaymentReports, companyNoNum));
                                }
                                break;
                            // Kind ids other than 0, 1 and 2 produce no item.
                            default:
                                break;
                        }
                }
            }

            return dueItems;
        }

        /// <summary>
        /// Returns null, not an empty string, when nothing was read. Values longer than the
        /// 512-character buffer come back truncated.
        /// </summary>
        private string ReadIniFile(string appName, string keyName, string iniFile)
        {
            StringBuilder returnString = new StringBuilder(512);
            string iniValue = null;

            GetPrivateProfileString(appName, keyName, "", returnString, returnString.Capacity, iniFile);

            if (returnString.Length > 0)
            {
                iniValue = returnString.ToString();
            }

            return iniValue;
        }

        private string ReadProfiCashIni(string appName, string keyName)
        {
            StringBuilder returnString = new StringBuilder(512);
            // The shared INI lives in a subfolder of the common application-data folder. It may
            // not exist, which simply yields null.
            string profiCashIniFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProfiCashIniName);
            string iniValue = null;

            GetPrivateProfileString(appName, keyName, "", returnString, returnString.Capacity, profiCashIniFile);

            if (returnString.Length > 0)
            {
                iniValue = returnString.ToString();
            }

            return iniValue;
        }
    }
}
