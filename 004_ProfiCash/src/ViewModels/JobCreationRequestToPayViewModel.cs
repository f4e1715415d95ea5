/*
 * Creates SEPA request-to-pay jobs in one of two modes, chosen by the string passed to
 * InitFromModel and kept in DialogMode. In mode "1405" an external XML file is read and checked by
 * getInfoFromRtpFile and matched to an applicant account by its IBAN in checkAccount.
 * doJobExternFile then copies that file into the data directory under a new job. In mode "1406"
 * the accounts with created orders are preselected, a dispatcher dialog returns the chosen orders,
 * and createJob(List) builds and serializes one XML document per applicant alias and marks those
 * orders as job-created. Each successful job adds a preliminary list and two cover sheets to
 * printCollection, which InitFromModel starts and the cancel command shows. InitFromModel must run
 * before either command, because DoCreateJobs and ShowFileDialog call DialogMode.Equals, which
 * throws while DialogMode is still null.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Xpf.Editors.Settings;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.Models.SepaRequestToPay.ActivationRequest;
using ProfiCash.ViewModels.Base;
using ItemChoiceType4 = ProfiCash.Models.SepaRequestToPay.ActivationRequest.ItemChoiceType4;

#endregion

namespace ProfiCash.ViewModels
{
    #region Using

    #endregion
    /// <summary>
    /// Registered as a single instance, so every opening reuses this object; InitFromModel rebuilds
    /// the account table each time but keeps XmlFile, which is why a file chosen earlier is read
    /// again when mode "1405" is reopened.
    /// </summary>
    [IoCRegistration(typeof(IJobCreationRequestToPayViewModel), IoCInstantiationType.SingleInstance)]
    public class JobCreationRequestToPayViewModel : DockingViewModel, IJobCreationRequestToPayViewModel
    {
        #region Private Properties

        /// <summary>
        /// Holds the mode string given to InitFromModel; canCreateJobforIban, DoCreateJobs and
        /// ShowFileDialog branch on it, so it must be set before any of them runs.
        /// </summary>
        private string DialogMode { get; set; }
        private bool canCreateJobs;
        private string xmlFile;
        private bool showFileInfo;
        private string fileInfo;
        private string jobMessage;
        private Kontenauswahl kontenauswahl;
        private ICommand createJobsCommand;
        private ICommand openFileCommand;
        /// <summary>
        /// Both view flags start true; InitFromModel sets them per mode.
        /// </summary>
        private bool isJobCreationFromExternalFile = true;
        private bool isEnabledJobView = true;

        #endregion

        #region Public Properties

        /// <summary>
        /// Written by showInformation, vorhandeneAuftraage, canCreateJobforIban and DoCreateJobs;
        /// Set raises the change notification for each write.
        /// </summary>
        public bool CanCreateJobs
        {
            get => canCreateJobs;
            set => Set(ref canCreateJobs, value);
        }

        /// <summary>
        /// Full path of the external request-to-pay file; it also serves as the start path of the
        /// open-file dialog.
        /// </summary>
        public string XmlFile
        {
            get => xmlFile;
            set => Set(ref xmlFile, value);
        }

        public bool ShowFileInfo
        {
            get => showFileInfo;
            set => Set(ref showFileInfo, value);
        }

        public string FileInfo
        {
            get => fileInfo;
            set => Set(ref fileInfo, value);
        }

        public string JobMessage
        {
            get => jobMessage;
            set => Set(ref jobMessage, value);
        }

        /// <summary>
        /// Plain auto property without change notification, so its value is only seen if set before
        /// the view reads it; InitFromModel sets it to true in both known modes.
        /// </summary>
        public bool ShowCancelButton { get; set; }

        public string HeaderIcon { get; private set; }
        public bool RowSelectionMode { get; set; }


        
        /// <summary>
        /// Konten für Auswahl
        /// </summary>
        public Kontenauswahl Kontenauswahl => kontenauswahl ?? (kontenauswahl = new Kontenauswahl());
        #endregion

        #region Commands

        /// <summary>
        /// CanExecute always returns true, so the command never disables itself; whether creation
        /// makes sense is carried by CanCreateJobs instead.
        /// </summary>
        public ICommand CreateJobsCommand =>
            createJobsCommand ?? (createJobsCommand = new DelegateCommand(DoCreateJobs, () => true));

        /// <summary>
        /// Opens the file picker; a chosen file is read and shown at once in mode "1405".
        /// </summary>
        public ICommand OpenFileCommand => openFileCommand ?? (openFileCommand = new DelegateCommand(ShowFileDialog));

        #endregion

        #region ctor. & Initialisation

        /// <summary>
        /// Result of reading an external file. rc is 0 on success, 1 when the file cannot be
        /// opened, 9 when it cannot be deserialized, 2 for differing creditor IBANs, 3 when the
        /// counted transactions differ from the header count, and 4 when there are none.
        /// </summary>
        public class RtpInfo
        {
            public int rc;
            public string Message;
            public string MsgID;
            public int NbOfTxsl;
            public string CtrlSum;
            public string Name;
            public string Iban;
            public string XmlFilename;
            public DateTime MsgDate;
        }

        /// <summary>
        /// Summary of a created job, handed to printVorabliste and printBegleitzettel; CtrlSum and
        /// MsgDate are stored as already formatted text.
        /// </summary>
        public class SepaRtpFileInfo
        {
            public int NbOfTxsl;
            public string CtrlSum;
            public string Name;
            public string Iban;
            public string Bic;
            public string XmlFilename;
            public string MsgID;
            public string MsgDate;
            public int JobNr;
            public string JobErsteller;
            public string JobEbicsBpd;
            public string JobDatei;
        }

        /// <summary>
        /// Injected services; other services such as IJobsService and ICustomerService are fetched
        /// from IoC inside the methods that use them.
        /// </summary>
        private readonly IApplicantAccountService applicantAccountService;
        private readonly IUserService userService;
        private readonly IBpdService bpdService;
        private readonly IRequestToPayService requestToPayService;
        private readonly IPrintCollection printCollection;

        /// <summary>
        /// The base receives the caption used as the initial display name; InitFromModel replaces
        /// it per mode.
        /// </summary>
        public JobCreationRequestToPayViewModel(IApplicantAccountService applicantAccountService,
            IUserService userService, IBpdService bpdService, IRequestToPayService requestToPayService,
            IPrintCollection printCollection) : base(Captions.RibbonGalleryItem_CreateHbciJob_GetTransactions)
        {
            this.applicantAccountService = applicantAccountService;
            this.userService = userService;
            this.bpdService = bpdService;
            this.requestToPayService = requestToPayService;
            this.printCollection = printCollection;
        }

        /// <summary>
        /// Resets the account table, fills it with the current user's accounts, then applies the
        /// mode. The table must be filled before the switch, because the "1406" branch walks
        /// Kontenauswahl.Values. A mode matching neither case leaves DisplayName, HeaderIcon and
        /// the flags from the previous call.
        /// </summary>
        public void InitFromModel(string t = "")
        {
            DialogMode = t;
            JobMessage = "";
            // Columns and rows are cleared first, since this single instance may be initialised
            // many times and would otherwise collect duplicate columns and accounts.
            Kontenauswahl.Columns.Clear();
            Kontenauswahl.Values.Clear();
            columnsKontenAuswahl();
            verfuegbareEbcsiKonten();

            // "1405" lets the user pick a file and select a single row; "1406" switches to row
            // selection and preselects accounts that have created orders.
            switch (t)
            {
                case "1405":
                    DisplayName = Captions.JobCreationPayment_TITLE_ZV_JOB_EBICS_EXT_SEPA_REQUESTTOPAY;
                    HeaderIcon = "32px/clipboard-new_blue";
                    ShowCancelButton = true;
                    IsEnabledJobView = true;
                    IsJobCreationFromExternalFile = true;
                    RowSelectionMode = false;
                    break;
                case "1406":
                    DisplayName = Captions.JobCreationPayment_TITLE_ZV_JOB_EBICS_REQUESTTOPAY;
                    HeaderIcon = "32px/clipboard-new_blue";
                    ShowCancelButton = true;
                    IsEnabledJobView = false;
                    IsJobCreationFromExternalFile = false;
                    RowSelectionMode = true;
                    // Needs the rows added by verfuegbareEbcsiKonten just above; it also sets
                    // CanCreateJobs from the number of preselected rows.
                    vorhandeneAuftraage();
                    break;
            }

            // Event verbinden
            Kontenauswahl.CanCreateJobCallback = canCreateJobforIban;
            
            // The handler is detached first, so calling InitFromModel again keeps a single
            // subscription.
            Kontenauswahl.SelectedValues.CollectionChanged-= SelectedValues_CollectionChanged;
            Kontenauswahl.SelectedValues.CollectionChanged+= SelectedValues_CollectionChanged;
            // Overrides the false set in the "1406" branch, so the job view ends up enabled in
            // every mode once initialisation is done.
            IsEnabledJobView = true;

            // Wenn Modus zugriff von externer Datei ist, Info anzeigen
            if (DialogMode.Equals("1405") && XmlFile != null)
            {
                // Reuses the path kept from a previous opening, so its summary and the matching
                // account row are shown again without another file dialog.
                var rtpInfo = getInfoFromRtpFile(XmlFile);
                showInformation(rtpInfo);
            }
            // Starts the collection that printVorabliste and printBegleitzettel fill;
            // ExecuteCancelCommand shows it when the dialog closes.
            printCollection.Start(true);
        }



        /// <summary>
        /// Callback from the account table. In mode "1405" the table's answer is adopted into
        /// CanCreateJobs; in any other mode the argument is ignored and the current CanCreateJobs
        /// is returned unchanged.
        /// </summary>
        private bool canCreateJobforIban(bool canCreateJob)
        {
            if (DialogMode.Equals("1405"))
            {
                CanCreateJobs = canCreateJob;
            }
            return CanCreateJobs;
        }
        /// <summary>
        /// Defines six grid columns; each FieldName equals a property name filled on
        /// KontenauswahlKonto in verfuegbareEbcsiKonten and vorhandeneAuftraage.
        /// </summary>
        private void columnsKontenAuswahl()
        {
            Kontenauswahl.Columns.Add(new ColumnInfo
            {
                MinWidth = 120,
                FieldName = "Bankleitzahl",
                Header = "Bankleitzahl"
            });
            Kontenauswahl.Columns.Add(new ColumnInfo
            {
                MinWidth = 120,
                EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Right,
                FieldName = "Kontonummer",
                Header = "Kontonummer"
            });
            Kontenauswahl.Columns.Add(new ColumnInfo
            {
                MinWidth = 120,
                FieldName = "Kontobezeichnung",
                Header = "Kontobezeichnung"
            });
            Kontenauswahl.Columns.Add(new ColumnInfo
            {
                MinWidth = 120,
                FieldName = "Faelligkeit",
                Header = "nächste Fälligkeit"
            });
            Kontenauswahl.Columns.Add(new ColumnInfo
            {
                MinWidth = 120,
                FieldName = "BpdName",
                Header = "BPD-Kürzel"
            });
            // Only the display goes through IbanToFormattedIban; the row keeps the raw IBAN, which
            // showInformation compares against the IBAN from the file.
            Kontenauswahl.Columns.Add(new ColumnInfo
            {
                MinWidth = 240,
                FieldName = "Iban",
                Header = "IBAN",
                Converter = new IbanToFormattedIban()
            });
        }

        /// <summary>
        /// Adds every applicant account whose BPD name belongs to the current user. For example, a
        /// user with BPDs A and B gets accounts with Bpd B listed, while an account with Bpd C is
        /// skipped. bpds is a lazy LINQ query, so its filter runs again for each account.
        /// </summary>
        private void verfuegbareEbcsiKonten()
        {
            var user = userService.GetCurrentUser().UserValue;
            var bpds = bpdService.GetAll().Where(x => x.USER == user).Select(x => x.BPDNAME);
            foreach (var a in applicantAccountService.GetAll())
            {
                var found = false;
                foreach (var bpd in bpds)
                {
                    if (a.Bpd.Equals(bpd))
                    {
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    // Faelligkeit starts empty and is filled only by vorhandeneAuftraage in mode
                    // "1406".
                    Kontenauswahl.Values.Add(new KontenauswahlKonto
                    {
                        Bankleitzahl = a.BLZ.ToString(),
                        BpdName = a.Bpd,
                        Kontobezeichnung = a.Alias,
                        Kontonummer = a.KtoNr.ToString(),
                        Faelligkeit = null,
                        Iban = a.IBAN
                    });
                }
            }
        }


        /// <summary>
        /// Clears the selection, then for each listed account looks for a created order whose
        /// AAlias equals the row's Kontobezeichnung (the account alias). Each match shows that
        /// order's due date and selects the row, and CanCreateJobs ends up true when at least one
        /// row was selected.
        /// </summary>
        private void vorhandeneAuftraage()
        {
            Kontenauswahl.SelectedValues.Clear();
            var requestToPays = requestToPayService.GetAllCreatedOrders();

            foreach (var k in Kontenauswahl.Values)
            {
                // FirstOrDefault takes the first matching order in the order the service returns
                // them, so the date shown is that order's Zahldat and not necessarily the
                // earliest.
                var rtp = requestToPays.Where(x => x.AAlias.Equals(k.Kontobezeichnung)).FirstOrDefault();
                if (rtp != null)
                {
                    k.Faelligkeit = rtp.Zahldat.Date.ToShortDateString();
                    Kontenauswahl.SelectedValues.Add(k);
                }
            }

            this.CanCreateJobs = Kontenauswahl.SelectedValues.Count > 0;
        }

        #endregion

        #region Drag&Drop

        /// <summary>
        /// Returns the number of selected rows and, only when exactly one row is selected, the
        /// account looked up with that row's Kontonummer as alias. For example, two selected rows
        /// give (2, null, false).
        /// </summary>
        private (int count, IApplicantAccount acc, bool DefaultOrders) GetSelectedAccount()
        {
            var count = Kontenauswahl.SelectedValues?.Count() ?? 0;
            if (count == 1)
            {
                // A single selected row with this bank code yields no account and DefaultOrders
                // set to true.
                if (Kontenauswahl.SelectedValues[0].Bankleitzahl.Equals("99999999"))
                {
                    return (count, null, true);
                }

                string kontonr = Kontenauswahl.SelectedValues[0].Kontonummer;
                var acc = applicantAccountService.GetByAlias(kontonr);
                return (count, acc, false);
            }

            return (count, null, false);
        }

        /// <summary>
        ///     Wird getriggert, wenn sich die Selektierung in den Konten ändert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedValues_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        private void CHECKBOX_EINZELAUFTR_BATCHBOOKING_Changed(object sender, PropertyChangedEventArgs e)
        {
        }
        
        private void aktuelleJobsInformationen(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion

        #region implementation of IPrintableViewModel

        /// <summary>
        /// In dialog mode the size is capped at 1200 by 900 before the base class receives the new
        /// mode.
        /// </summary>
        public override ViewMode ViewMode
        {
            get => base.ViewMode;
            set
            {
                if (value == ViewMode.Dialog)
                {
                    MaxHeight = 900;
                    MaxWidth = 1200;
                }

                base.ViewMode = value;
            }
        }

        /// <summary>
        /// Shows the documents collected during this session before the view closes.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            printCollection.Show();
            Close();
        }

        #endregion

        #region Properties


        /// <summary>
        /// True in mode "1405", where jobs come from an external file; false in mode "1406".
        /// </summary>
        public bool IsJobCreationFromExternalFile
        {
            get => isJobCreationFromExternalFile;
            set => Set(ref isJobCreationFromExternalFile, value);
        }
        /// <summary>
        /// Disabled by DoCreateJobs while it runs and enabled again at its end.
        /// </summary>
        public bool IsEnabledJobView
        {
            get => isEnabledJobView;
            set => Set(ref isEnabledJobView, value);
        }
        #endregion

        #region Methodes

        /// <summary>
        /// Mode "1405" turns the one external file into one job. Any other mode asks the dispatcher
        /// dialog for orders and creates one job per applicant alias. Each successful job prints a
        /// preliminary list and two cover sheets.
        /// </summary>
        private void DoCreateJobs()
        {
            string message = "";
            SepaRtpFileInfo separtp = null;
            // The view stays disabled for the whole run, which may include modal message boxes and
            // dialogs, and is enabled again at the end.
            IsEnabledJobView = false;
            if (DialogMode.Equals("1405"))
            {

                // Returns null on any failure; createJob, checkAccount and getInfoFromRtpFile may
                // already have shown their own error box before the summary message below.
                separtp = createJob(XmlFile);
                if (separtp != null)
                {
                    message = "Job Zahlungsanforderung erstellt.";
                    showMessageOk(message);
                    StatusHelper.Show(DisplayName + " beendet!");
                }
                else
                {
                    message = "Job Zahlungsanforderung konnte nicht erstellt werden!";
                    showMessage(message);
                    StatusHelper.Show(DisplayName + " nicht erfolgreich!");
                }

                JobMessage = message;


                // Printing happens only for a created job, after the message, so the documents
                // carry the job number returned by the job service.
                if (separtp != null)
                {
                    printVorabliste(separtp);
                    printBegleitzettel(separtp, 1);
                    printBegleitzettel(separtp, 2);
                }

                // Cleared after every attempt, successful or not, so the same file is not turned
                // into a second job until a file is read again through showInformation.
                CanCreateJobs = false;
            }
            else
            {
                // The aliases of the selected rows limit which orders the dispatcher dialog
                // offers.
                var kontonamen = Kontenauswahl.SelectedValues.Select(x => x.Kontobezeichnung).ToList();

                var vm = IoC.Get<IJobCreationRequestToPayDispatcherViewModel>();
                vm.InitFromModel(kontonamen);
                // ShowDialog is expected to block until the dialog closes; SelectedOrders is read
                // only afterwards.
                IoC.Get<IMainWindowViewModel>().ShowDialog("Übersicht fällige Zahlungsanforderungen", vm);

                if (vm.SelectedOrders != null)
                {
                    int j = 0;
                    int numOrders = 0;
                    // Distinct applicant aliases in first-seen order. For example, orders with
                    // aliases K1, K2, K1 give [K1, K2], so two jobs are created and the K1 job
                    // holds two orders.
                    var list = vm.SelectedOrders.GroupBy(x => x.AAlias).Select(g => g.Key).ToList();
                    foreach (var alias in list)
                    {
                        // Each group is always non-empty because it comes from the aliases just
                        // collected, which createJob(List) relies on when it reads rtpOrders[0].
                        var rtpOrders = vm.SelectedOrders.Where(x => x.AAlias.Equals(alias)).ToList();
                        separtp = createJob(rtpOrders);
                        if (separtp != null)
                        {                          

                            j++;
                            numOrders += separtp.NbOfTxsl;
                            // The counts include successful jobs only. With jobs of 2 and then 1
                            // orders, the message reads "1 Job mit 2" after the first and "2 Jobs
                            // mit insgesamt 3" after the second. A failed group replaces the text
                            // until the next success rewrites it.
                            if (j == 1)
                            {
                                message = $"{j} Job mit {numOrders} Zahlungsanforderung(en) erstellt.";
                            }
                            else
                            {
                                message = $"{j} Jobs mit insgesamt {numOrders} Zahlungsanforderungen erstellt.";
                            }
                            StatusHelper.Show(DisplayName + " beendet!");

                        }
                        else
                        {
                            message = "Job mit Zahlungsanforderung(en) konnte nicht erstellt werden!";
                            StatusHelper.Show(DisplayName + " nicht erfolgreich!");
                        }

                        JobMessage = message;

                        if (separtp != null)
                        {
                            printVorabliste(separtp);
                            printBegleitzettel(separtp, 1);
                            printBegleitzettel(separtp, 2);
                        }
                    }
                }
                // Rebuilds the selection and due dates from the orders that are still in the
                // created state, and recomputes CanCreateJobs.
                vorhandeneAuftraage();
            }

            IsEnabledJobView = true;
        }

        /// <summary>
        /// Clears the last job message, lets the user choose a file and, in mode "1405", reads it
        /// and shows its summary at once. Cancelling the dialog leaves XmlFile unchanged.
        /// </summary>
        private void ShowFileDialog()
        {
            JobMessage = "";
            var replyFile = ShowOpenFileDialog(Captions.JobCreationPayment_FILE);

            if (!string.IsNullOrEmpty(replyFile))
            {
                XmlFile = replyFile;
                // Wenn Modus zugriff von externer Datei ist, Info anzeigen
                if (DialogMode.Equals("1405"))
                {
                    var rtpInfo = getInfoFromRtpFile(XmlFile);
                    showInformation(rtpInfo);
                }
            }
        }

        /// <summary>
        /// Yields null when the main window view model cannot be resolved; the caller treats null
        /// like a cancelled dialog.
        /// </summary>
        private string ShowOpenFileDialog(string description)
        {
            return IoC.Get<IMainWindowViewModel>()?.ShowOpenFileDialog($"{description}",
                "SEPA-XML-Datei (*.xml)|*.xml|Alle Dateien (*.*)|*.*",
                XmlFile);
        }
        /// <summary>
        /// Reads and checks the file again, resolves the applicant account from the file's IBAN
        /// only when rc is 0 and there are transactions, creates the job through doJobExternFile,
        /// and gathers the print summary. It returns null at any failed step.
        /// </summary>
        private SepaRtpFileInfo createJob(string xmlFile)        {

            SepaRtpFileInfo sepaInfoFile = null;
            IApplicantAccount acc = null;
            var rtpInfo = getInfoFromRtpFile(xmlFile);
            showInformation(rtpInfo);
            // Any non-zero rc leaves acc null, so no job is created and null is returned.
            if (rtpInfo.rc == 0)
            {
                if (rtpInfo.NbOfTxsl > 0)
                {
                    acc = checkAccount(rtpInfo.Iban, rtpInfo.Name);
                }

                if (acc != null)
                {
                    showInformation(rtpInfo);
                    // By this point showInformation has rewritten rtpInfo.CtrlSum with two
                    // decimals and group separators, for example "1,234.50" under an English
                    // culture; decimal.Parse in doJobExternFile accepts that under its default
                    // number style.
                    var job = doJobExternFile(acc, rtpInfo);
                    if (job != null)
                    {
                        sepaInfoFile = new SepaRtpFileInfo();
                        sepaInfoFile.JobEbicsBpd = acc.Bpd;
                        sepaInfoFile.JobNr = job.JobNr;
                        sepaInfoFile.JobErsteller = job.Ersteller;
                        sepaInfoFile.MsgID = rtpInfo.MsgID;
                        sepaInfoFile.JobDatei = job.DateiName;
                        sepaInfoFile.Iban = acc.IBAN;
                        sepaInfoFile.Bic = acc.BIC;
                        // When the account has no BIC stored, it is derived from bank code,
                        // account number and IBAN through getBic.
                        if (string.IsNullOrEmpty(sepaInfoFile.Bic))
                        {
                            sepaInfoFile.Bic = getBic(acc.BLZ.ToString(), acc.KtoNr.ToString(), acc.IBAN);
                        }

                        sepaInfoFile.NbOfTxsl = rtpInfo.NbOfTxsl;
                        sepaInfoFile.MsgDate = rtpInfo.MsgDate.ToString();
                        sepaInfoFile.Name = rtpInfo.Name;
                        sepaInfoFile.CtrlSum = rtpInfo.CtrlSum;
                        
                    }
                }
            }

            return sepaInfoFile;
        }

        /// <summary>
        /// Builds one request-to-pay XML document for orders that share one applicant alias, writes
        /// it under the new job's file name, finalises and saves the job, and then marks each order
        /// as job-created. rtpOrders must hold at least one order, since the applicant account is
        /// taken from the first.
        /// </summary>
        private SepaRtpFileInfo createJob(List<IRequestToPay> rtpOrders)
        {
            // The message ID is "Proficash-" followed by the current date and time down to
            // hundredths of a second; it is also returned as MsgID.
            var pmtInfId = $"Proficash-{DateTime.Now:yyyy-MM-ddTHH:mm:ssff}";
            
            var acc = getAccount(rtpOrders[0].AAlias);
            var sAlias = acc.Alias;
            var sName = acc.Inhaber;
            var sIban = acc.IBAN;
            var sBic = acc.BIC;
            
            // Anlegen JOB
            var jobService = IoC.Get<IJobsService>();
            var errmsg = "";
            // Creates a new job; on failure errmsg carries the reason shown to the user, and null
            // is returned before any file is touched.
            var job = jobService.Create(2, ref errmsg);
            if (job == null)
            {
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError($"Der Job kann nicht angelegt werden:\n{errmsg}");
                return null;
            }

            job.Alias = sAlias;

            // The XML is written to the user's data directory, named after the job's DateiName
            // with an .XML extension.
            var dataDir = IoC.Get<IConfigurationService>().GetValue<string>("DATEN", "INI", ConfigFile.User);
            var xmlName = Path.Combine(dataDir, $"{job.DateiName}.XML");
            // File.Delete raises no error when the file does not exist, so this only removes a
            // leftover file with the same name.
            File.Delete(xmlName);
            var xSer =
                new XmlSerializer(
                    typeof(Models.SepaRequestToPay.ActivationRequest.Document_EPC13320_V20_DS01));
            var xmlDoc =
                new Models.SepaRequestToPay.ActivationRequest.Document_EPC13320_V20_DS01();
            xmlDoc.CdtrPmtActvtnReq =
                new CreditorPaymentActivationRequestV07();


            // This one identification object, with Id "NOTPROVIDED", is assigned to the debtor of
            // every transaction below.
            var initPartyid = new Party38Choice();

            initPartyid.Item =
                new PersonIdentification13();
            ((PersonIdentification13) initPartyid.Item).Othr =
                new GenericPersonIdentification1[1];
            ((PersonIdentification13) initPartyid.Item).Othr[0] =
                new GenericPersonIdentification1();
            ((PersonIdentification13) initPartyid.Item).Othr[0].Id = "NOTPROVIDED";

            var pmtInf = new PaymentTypeInformation26();
            pmtInf.SvcLvl = new ServiceLevel8Choice[1];
            pmtInf.SvcLvl[0] = new ServiceLevel8Choice();
            pmtInf.SvcLvl[0].Item = "SEPA";

            pmtInf.LclInstrm = new LocalInstrument2Choice();
            pmtInf.LclInstrm.Item = "NOTPROVIDED";
            pmtInf.LclInstrm.ItemElementName = ItemChoiceType2.Prtry;


            var pmtInf2 = new PaymentTypeInformation26();
            pmtInf.SvcLvl = new ServiceLevel8Choice[1];
            pmtInf.SvcLvl[0] = new ServiceLevel8Choice();
            pmtInf.SvcLvl[0].Item = "SEPA";

            pmtInf.LclInstrm = new LocalInstrument2Choice();
            pmtInf.LclInstrm.Item = "INST";
            pmtInf.LclInstrm.ItemElementName = ItemChoiceType2.Cd;

            // One creditor reference type with code SCOR, shared by the structured remittance of
            // every transaction.
            var Tp = new CreditorReferenceType2();
            Tp.CdOrPrtry = new CreditorReferenceType1Choice();
            Tp.CdOrPrtry.Item = DocumentType3Code.SCOR;


            // Sum of all order amounts. For example, 10.00 and 25.50 give 35.50, which goes into
            // job.SumLast and the group header's CtrlSum and is returned formatted as "35.50".
            decimal dControlSum = 0;
            foreach (var rtpOrder in rtpOrders)
            {
                dControlSum += rtpOrder.Betrag;
            }


            job.SumLast = dControlSum;
            var cstmrDrctDbtInitn = xmlDoc.CdtrPmtActvtnReq;
            var grpHdr = new GroupHeader78();
            grpHdr.MsgId = pmtInfId;
            grpHdr.CreDtTm = DateTime.Now;
            var numberTxs = rtpOrders.Count;
            // The header count is stored as text; getInfoFromRtpFile parses it back with int.Parse
            // when such a file is read.
            grpHdr.NbOfTxs = numberTxs.ToString();
            grpHdr.CtrlSum = dControlSum;
            grpHdr.CtrlSumSpecified = true;
            grpHdr.InitgPty = new PartyIdentification135();
            grpHdr.InitgPty.Nm = sName;
            cstmrDrctDbtInitn.GrpHdr = grpHdr;
            var i = 0;
            // Parties
            xmlDoc.CdtrPmtActvtnReq.PmtInf = new PaymentInstruction31[rtpOrders.Count];
                foreach (var rtpOrder in rtpOrders)
            {
                // PaymentInstruction
                acc = getAccount(rtpOrder.AAlias);
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i] = new PaymentInstruction31();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].PmtInfId =
                    rtpOrder.OrderId;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].PmtMtd = PaymentMethod7Code.TRF;

                // sekundengenaues Ausführungsdatum
                int secondsPass = (23 * 3600) + (59 * 60) + 59;
                // secondsPass is 23*3600 + 59*60 + 59 = 86399 seconds. A Zahldat at midnight
                // therefore becomes 23:59:59 of the same day, written as a date-time choice.
                var dlg1 = xmlDoc.CdtrPmtActvtnReq.PmtInf[i];
                var dateChoiceExecution = new DateAndDateTime2Choice();
                dateChoiceExecution.Item = rtpOrder.Zahldat.AddSeconds(secondsPass);
                dateChoiceExecution.ItemElementName = ItemChoiceType4.DateTime;
                dlg1.ReqdExctnDt = dateChoiceExecution;

                var dlg3 = xmlDoc.CdtrPmtActvtnReq.PmtInf[i];
                var dateChoiceExpiration = new DateAndDateTime2Choice();
                // The expiry date gets the same end-of-day shift from Abldat.
                dateChoiceExpiration.Item = rtpOrder.Abldat.AddSeconds(secondsPass);
                dateChoiceExpiration.ItemElementName = ItemChoiceType4.DateTime;
                dlg3.XpryDt = dateChoiceExpiration;

                var customerName = getCustomer(rtpOrder.ZAlias).Name;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].Dbtr = new PartyIdentification135();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].Dbtr.Nm = customerName;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].Dbtr.Id = initPartyid;

                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].DbtrAcct = new CashAccount38();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].DbtrAcct.Id = new AccountIdentification4Choice();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].DbtrAcct.Id.Item = rtpOrder.ZIBAN;


                // The debtor BIC comes first from the customer account with the same IBAN, then
                // from getBic. If both give nothing, DbtrAgt is left out entirely.
                var custAccount = getCustomerAccount(rtpOrder.ZAlias, rtpOrder.ZIBAN);
                var custBic = custAccount?.Swift;
                if (string.IsNullOrEmpty(custBic))
                {
                    custBic = getBic(rtpOrder.ZBLZ.ToString(), rtpOrder.ZKtoNr.ToString(), rtpOrder.ZIBAN);
                }

                if (!string.IsNullOrEmpty(custBic))
                {
                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].DbtrAgt = new BranchAndFinancialInstitutionIdentification6();
                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].DbtrAgt.FinInstnId =
                        new FinancialInstitutionIdentification18();
                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].DbtrAgt.FinInstnId.BICFI = custBic;
                }

                // CreditTransferTransaction
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx = new CreditTransferTransaction35[1];
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0] = new CreditTransferTransaction35();
                // The default is written onto the order object itself, which is saved with
                // orderService.Update at the end, so the placeholder is also stored on the order.
                rtpOrder.E2e_ref = string.IsNullOrEmpty(rtpOrder.E2e_ref) ? "Keine Ende-zu-Ende ID" : rtpOrder.E2e_ref;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].PmtId = new PaymentIdentification6();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].PmtId.EndToEndId = rtpOrder.E2e_ref;

                // A new object per transaction, since each order carries its own Zahlart; sharing
                // one instance would give every transaction the last order's code.
                pmtInf = new PaymentTypeInformation26();
                pmtInf.SvcLvl = new ServiceLevel8Choice[1];
                pmtInf.SvcLvl[0] = new ServiceLevel8Choice();
                pmtInf.SvcLvl[0].Item = "SEPA";

                if (string.IsNullOrEmpty(rtpOrder.Zahlart))
                {
                    // Like E2e_ref, this default and the currency default below are written to the
                    // order and saved with it later.
                    rtpOrder.Zahlart = "TRF";
                }

                pmtInf.LclInstrm = new LocalInstrument2Choice();
                pmtInf.LclInstrm.Item = rtpOrder.Zahlart;
                pmtInf.LclInstrm.ItemElementName = ItemChoiceType2.Cd;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].PmtTpInf = pmtInf;


                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].PmtCond = new PaymentCondition1();
                // The amount and date change permissions come from the order; a guaranteed payment
                // is never requested.
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].PmtCond.AmtModAllwd = rtpOrder.Aendbetr;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].PmtCond.EarlyPmtAllwd = rtpOrder.Aenddatum;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].PmtCond.GrntedPmtReqd = false;


                rtpOrder.WKZ = string.IsNullOrEmpty(rtpOrder.WKZ) ? "EUR" : rtpOrder.WKZ;

                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].Amt = new AmountType4Choice();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].Amt.Item = new ActiveOrHistoricCurrencyAndAmount();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].Amt.Item.Value = rtpOrder.Betrag;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].Amt.Item.Ccy = rtpOrder.WKZ;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].ChrgBr = ChargeBearerType1Code.SLEV;


                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].CdtrAgt = new BranchAndFinancialInstitutionIdentification6();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].CdtrAgt.FinInstnId = new FinancialInstitutionIdentification18();
                // The creditor BIC is taken straight from the account, without the getBic fallback
                // used for the debtor.
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].CdtrAgt.FinInstnId.BICFI = acc.BIC;

                var cdtId = new OrganisationIdentification29();
                cdtId.Othr = new GenericOrganisationIdentification1[1];
                cdtId.Othr[0] = new GenericOrganisationIdentification1();
                // Zusatz becomes the creditor's identification under scheme code BOID, with
                // "NOTPROVIDED" when it is empty.
                cdtId.Othr[0].Id = string.IsNullOrEmpty(acc.Zusatz) ? "NOTPROVIDED" : acc.Zusatz;
                cdtId.Othr[0].SchmeNm = new OrganisationIdentificationSchemeName1Choice();
                cdtId.Othr[0].SchmeNm.ItemElementName = ItemChoiceType.Cd;
                cdtId.Othr[0].SchmeNm.Item = "BOID";



                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].Cdtr = new PartyIdentification135();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].Cdtr.Nm = acc.Inhaber;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].Cdtr.Id = new Party38Choice();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].Cdtr.Id.Item = cdtId;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].CdtrAcct = new CashAccount38();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].CdtrAcct.Id = new AccountIdentification4Choice();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].CdtrAcct.Id.Item = acc.IBAN;




                // Only orders with Anfbeleg set get this instruction text for the creditor agent.
                if (rtpOrder.Anfbeleg)
                {
                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].InstrForCdtrAgt =
                        new InstructionForCreditorAgent1[1];
                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].InstrForCdtrAgt[0] =
                        new InstructionForCreditorAgent1();
                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].InstrForCdtrAgt[0].InstrInf =
                        "AT-91 Positive functional confirmation requested";
                }

                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].RmtInf = new RemittanceInformation16();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].RmtInf.Strd = new StructuredRemittanceInformation16[1];
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].RmtInf.Strd[0] =
                    new StructuredRemittanceInformation16();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].RmtInf.Strd[0].CdtrRefInf =
                    new CreditorReferenceInformation2();
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].RmtInf.Strd[0].CdtrRefInf.Ref = rtpOrder.E2e_ref;
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].RmtInf.Strd[0].CdtrRefInf.Tp = Tp;


                if (string.IsNullOrEmpty(rtpOrder.E2e_ref))
                {
                    rtpOrder.E2e_ref = "keine Ende-2-Ende-Referrenz";
                }

                if (string.IsNullOrEmpty(rtpOrder.Zweck1))
                {
                    rtpOrder.Zweck1 = "kein Verwendungszweck";
                }

                // Zweck2 to Zweck4 are joined with single spaces. For example, "A", "B" and an
                // empty third give "A B", while an empty Zweck2 with Zweck3 "B" gives " B" with a
                // leading space.
                var utrstRef = "";
                if (!string.IsNullOrEmpty(rtpOrder.Zweck2))
                {
                    utrstRef += rtpOrder.Zweck2;
                }

                if (!string.IsNullOrEmpty(rtpOrder.Zweck3))
                {
                    utrstRef = $"{utrstRef} {rtpOrder.Zweck3}";
                }

                if (!string.IsNullOrEmpty(rtpOrder.Zweck4))
                {
                    utrstRef = $"{utrstRef} {rtpOrder.Zweck4}";
                }


                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].RmtInf.Ustrd = new string[2];
                // With E2e_ref "R1" and Zweck1 "Rent" the first line reads "AT-41/R1/AT-05/Rent";
                // the second line is set only when utrstRef is non-empty.
                xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].RmtInf.Ustrd[0] =
                    $"AT-41/{rtpOrder.E2e_ref}/AT-05/{rtpOrder.Zweck1}";
                if (!string.IsNullOrEmpty(utrstRef))
                {
                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].RmtInf.Ustrd[1] = $"AT-87/{utrstRef}";
                }

                // A missing attachment ends the whole group with null before the XML is written,
                // so none of its orders is marked as created.
                if (!string.IsNullOrEmpty(rtpOrder.Belegpath))
                {
                    var fi = new FileInfo(rtpOrder.Belegpath);
                    if (!fi.Exists)
                    {
                        showMessage(
                            $"Die Datei:\n{rtpOrder.Belegpath}\nmit dem Beleg zur Zahlungsanforderung kann nicht gefunden werden.");
                        return null;
                    }

                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].NclsdFile = new Document12[1];
                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].NclsdFile[0] = new Document12();

                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].NclsdFile[0].Nm = rtpOrder.Belegname;


                    // TrimStart drops the dot. A path with no extension yields an empty string,
                    // and then no format is set.
                    var ext = Path.GetExtension(rtpOrder.Belegpath)?.TrimStart('.');
                    if (!string.IsNullOrEmpty(ext))
                    {
                        var docf = "";
                        // The order of the checks matters. "xslt" is tested before the "xsl"
                        // prefix, so a .xslt file gets XSLT and a .xsl file gets SDSH. An
                        // extension matching none of them, such as png, still gets a format with
                        // an empty item.
                        if (ext.EndsWith("pdf", StringComparison.OrdinalIgnoreCase))
                        {
                            docf = "DPDF";
                        }
                        else if (ext.StartsWith("doc", StringComparison.OrdinalIgnoreCase))
                        {
                            docf = "WORD";
                        }
                        else if (ext.EndsWith("xslt", StringComparison.OrdinalIgnoreCase))
                        {
                            docf = "XSLT";
                        }
                        else if (ext.StartsWith("xsl", StringComparison.OrdinalIgnoreCase))
                        {
                            docf = "SDSH";
                        }
                        else if (ext.EndsWith("xml", StringComparison.OrdinalIgnoreCase))
                        {
                            docf = "DXML";
                        }

                        xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].NclsdFile[0].Frmt =
                            new DocumentFormat1Choice { Item = docf };
                    }

                    // The document Id is the end-to-end reference cut to at most 35 characters; a
                    // 40-character reference keeps only its first 35.
                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].NclsdFile[0].Id =
                        rtpOrder.E2e_ref.Length > 35 ? rtpOrder.E2e_ref.Substring(0, 35) : rtpOrder.E2e_ref;
                    // The issue date is the file's last access time, as reported by
                    // File.GetLastAccessTime.
                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].NclsdFile[0].IsseDt =
                        new DateAndDateTime2Choice { Item = System.IO.File.GetLastAccessTime(rtpOrder.Belegpath), ItemElementName = ItemChoiceType4.DateTime };

                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].NclsdFile[0].Tp =
                        new DocumentType1Choice { Item = "CINV" };

                    var fileLength = fi.Length;
                    // The whole attachment is embedded in the XML as Base64 text.
                    var buffer = File.ReadAllBytes(rtpOrder.Belegpath);
                    xmlDoc.CdtrPmtActvtnReq.PmtInf[i].CdtTrfTx[0].NclsdFile[0].Nclsr =
                        Convert.ToBase64String(buffer);
                }

                i++;
            }

            // The file is written only after every order has been processed, so an early return
            // leaves no new XML behind.
            TextWriter writer = new StreamWriter(xmlName);
            xSer.Serialize(writer, xmlDoc);
            writer.Close();

            // Sets the remaining job fields and the checksum; its return value is not used here.
            doJobOrder(job);

            // Orders are marked as created only after the job update has succeeded.
            job.HisNr = 0;
            // The orders are changed only after the job update succeeds; a failed update returns
            // null and leaves them untouched.
            var b = jobService.Update(job);
            if (!b)
            {
                return null;
            }

            var orderService = IoC.Get<IRequestToPayService>();
            foreach (var a in rtpOrders)
            {
                // Each order gets the JOBCREATED status, the current date and time, and the new
                // job number, and is saved one by one.
                a.Status = RequestToPayStatus.JOBCREATED.ToString();
                a.UpdateDatum = DateTime.Now;
                a.UpdateZeit = DateTime.Now.ToString("HH:mm:ss");
                a.JobNr = job.JobNr;
                orderService.Update(a);
            }

            SepaRtpFileInfo sepaInfoFile = new SepaRtpFileInfo();
            // The BPD is read again from the first order's account; the IBAN and BIC come from the
            // values captured before the loop.
            sepaInfoFile.JobEbicsBpd = getAccount(sAlias).Bpd;
            sepaInfoFile.JobNr = job.JobNr;
            sepaInfoFile.JobErsteller = job.Ersteller;
            sepaInfoFile.MsgID = pmtInfId;
            sepaInfoFile.JobDatei = job.DateiName;
            sepaInfoFile.Iban = sIban;
            sepaInfoFile.Bic = sBic;
            sepaInfoFile.NbOfTxsl = rtpOrders.Count;
            // Formats the header's creation time as local time text for the printouts.
            sepaInfoFile.MsgDate = xmlDoc.CdtrPmtActvtnReq.GrpHdr.CreDtTm.ToLocalTime().ToString();
            sepaInfoFile.Name = xmlDoc.CdtrPmtActvtnReq.GrpHdr.InitgPty.Nm;
            sepaInfoFile.CtrlSum = xmlDoc.CdtrPmtActvtnReq.GrpHdr.CtrlSum.ToString("N2");
            return sepaInfoFile;
        }

        /// <summary>
        /// Sets the fixed job attributes for a job built from orders and stores the checksum the
        /// native library computes for the job's file name. The alias and SumLast are set by the
        /// caller, and the job is saved by the caller's Update.
        /// </summary>
        private int doJobOrder(IJobs job)
        {
            int rc = -1;

            // These values match those in doJobExternFile except Extern, which is 0 here and 12
            // for an external file.
            job.Art = 13;
            job.DfueVerf = 7;
            job.Auftr_Art = "CU3";
            job.Extern = 0;

            /**
            * Richtung see if "E" = TAKE; "A" = GIVE; "P" = send;
            */
            job.Richtung = "P";
            job.SumUeb = decimal.Zero;
            /**
            *	work with EURO currency (DM currency is not allowed for Eurosystem)
            */
            job.WKZ = "1";
            /**
            * 	Posten sortieren nach "Kontonummer Gegenkonto"
            */
            job.Sortierung = 4;
            /**
            *	up to 30 Posten -> scrollen mit Up/Down
            */
            job.AnzLog = 1;
            job.SEPA_Art = " ";
            job.Sort_Grp = false;

            var db = new CDatabaseNative();

            var chkCalculationFileNo = $"{job.DateiName}.XML";
            // Auf Null setzen - Anwendung wird den Wert wieder neu ermitteln
            job.CHK_SEL = 0;
            // Only the bare file name "{DateiName}.XML" is passed, without the data directory.
            job.CHK_DTA = db.dta_checksum(chkCalculationFileNo.AsCString());

            return rc;

        }

        /// <summary>
        /// Erzeugen des Jobs und der xml-Datei anhand der vorgegebenen Datei.
        /// </summary>
        /// <param name="acc">Auftraggeber-Konto</param>
        /// <param name="rtpInfo"></param>
        /// <returns></returns>
        private IJobs doJobExternFile(IApplicantAccount acc, RtpInfo rtpInfo)
        {
            // Anlegen JOB
            var jobService = IoC.Get<IJobsService>();
            var errmsg = "";
            // Same job creation as createJob(List); on failure the reason is shown and null is
            // returned before the file is copied.
            var job = jobService.Create(2, ref errmsg);
            if (job == null)
            {
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError($"Der Job kann nicht angelegt werden:\n{errmsg}");
                return null;
            }

            job.Alias = acc.Alias;
            job.Art = 13;
            job.DfueVerf = 7;
            job.Auftr_Art = "CU3";
            // Extern 12 sets external-file jobs apart from the jobs built from orders, which use
            // 0.
            job.Extern = 12;
            /**
				* Richtung see if "E" = TAKE; "A" = GIVE; "P" = send;
				*/
            job.Richtung = "P";
            // Parses the control sum text, which has already been reformatted by showInformation
            // in the current culture.
            job.SumLast = decimal.Parse(rtpInfo.CtrlSum);
            job.SumUeb = decimal.Zero;
            /**
				*	work with EURO currency (DM currency is not allowed for Eurosystem)
				*/
            job.WKZ = "1";
            /**
				* 	Posten sortieren nach "Kontonummer Gegenkonto"
				*/
            job.Sortierung = 4;
            /**
				*	up to 30 Posten -> scrollen mit Up/Down
				*/
            job.AnzLog = 1;
            job.SEPA_Art = " ";
            job.Sort_Grp = false;

            // Datei kopieren und ablegen
            var copyResult = true;
            var dataDir = IoC.Get<IConfigurationService>().GetValue<string>("DATEN", "INI", ConfigFile.User);
            // copyResult is the overwrite flag of File.Copy, so an existing file with the job's
            // name is replaced.
            File.Copy(rtpInfo.XmlFilename, Path.Combine(dataDir, $"{job.DateiName}.XML"), copyResult);

            var db = new CDatabaseNative();
            var chkCalculationFileName = rtpInfo.XmlFilename;
            // Auf Null setzen - Anwendung wird den Wert wieder neu ermitteln
            job.CHK_SEL = 0;
            // Unlike doJobOrder, the checksum is computed from the full path of the source file.
            job.CHK_DTA = db.dta_checksum(chkCalculationFileName.AsCString());

            var x = jobService.Update(job);
            if (!x)
            {
                // If the update fails, no job is returned, so the caller treats it as failed.
                job.JobNr = 0;
                return null;
            }

            return job;
        }

        /// <summary>
        /// Deserializes the file, reads the group header, then counts the payment instructions and
        /// checks that each one's first transaction has the same creditor IBAN. Open and parse
        /// errors return at once without a message box; the other checks show their message before
        /// returning. The caller shows Message through showInformation.
        /// </summary>
        private RtpInfo getInfoFromRtpFile(string xmlFile)
        {
            int nbOfTxsl = 0;
            var rtp = new RtpInfo();
            rtp.XmlFilename = xmlFile;
            var xSer = new XmlSerializer(typeof(Document_EPC13320_V20_DS01));
            Document_EPC13320_V20_DS01 xmlDoc = null;
            // The stream is opened inside the try, so an IOException from opening a missing file
            // produces rc 1.
            FileStream fsIn = null;
            try
            {
                fsIn = new FileStream(xmlFile, FileMode.Open, FileAccess.Read);
                xmlDoc = xSer.Deserialize(fsIn) as Document_EPC13320_V20_DS01;
            }
            catch (Exception e)
            {
                // A missing or locked file is an IOException and gives rc 1; any other exception,
                // such as XML that does not fit the document type, gives rc 9.
                if (e is IOException)
                {
                    rtp.rc = 1;
                    rtp.Message = "Die Datei konnte nicht gefunden werden.";
                }
                else
                {
                    rtp.rc = 9;
                    rtp.Message = "Die Datei beinhaltet keine (gültigen) SEPA-Zahlungsanforderungen.";
                }

                fsIn?.Close();
                return rtp;
            }

            if (xmlDoc != null)
            {
                if (xmlDoc.CdtrPmtActvtnReq != null)
                {
                    if (xmlDoc.CdtrPmtActvtnReq.GrpHdr != null)
                    {
                        rtp.MsgID = xmlDoc.CdtrPmtActvtnReq.GrpHdr.MsgId;
                        rtp.NbOfTxsl = int.Parse(xmlDoc.CdtrPmtActvtnReq.GrpHdr.NbOfTxs);
                        rtp.Name = xmlDoc.CdtrPmtActvtnReq.GrpHdr.InitgPty.Nm;
                        rtp.CtrlSum = xmlDoc.CdtrPmtActvtnReq.GrpHdr.CtrlSum.ToString();
                        // The creation time is converted to local time for display.
                        rtp.MsgDate = xmlDoc.CdtrPmtActvtnReq.GrpHdr.CreDtTm.ToLocalTime();
                    }

                    if (xmlDoc.CdtrPmtActvtnReq.PmtInf != null)
                    {
                        foreach (var a in xmlDoc.CdtrPmtActvtnReq.PmtInf)
                        {
                            nbOfTxsl++;
                            // Only the first transaction of each payment instruction is checked,
                            // and the IBAN is compared as exact text.
                            var iban = a.CdtTrfTx[0].CdtrAcct.Id.Item.ToString();
                            if (rtp.Iban == null)
                            {
                                rtp.Iban = iban;
                            }
                            else if (!rtp.Iban.Equals(iban))
                            {
                                // The loop stops at the first differing IBAN, so the count below
                                // may also differ. With three instructions and a mismatch at the
                                // second, 2 of 3 are counted and rc becomes 3; a mismatch at the
                                // last keeps rc 2.
                                rtp.rc = 2;
                                rtp.Message = "Die externe Zahlungsanforderungsdatei enthält verschiedene Auftraggeber IBANs";
                                break;
                            }
                        }
                    }
                }
            }

            // Also covers a missing header: NbOfTxs stays 0, so two instructions give rc 3 and
            // none give rc 4.
            if (nbOfTxsl != rtp.NbOfTxsl)
            {
                rtp.rc = 3;
                rtp.Message =
                    $"Die Anzahl der Transaktionen ({nbOfTxsl}) stimmen nicht mit der Gesamtanzahl überein ({rtp.NbOfTxsl}).";
            }
            else if (nbOfTxsl == 0)
            {
                rtp.rc = 4;
                rtp.Message = "Die Datei beinhaltet keine SEPA-Z.";
            }

            if (rtp.rc > 0)
            {
                showMessage(rtp.Message);
            }

            fsIn.Close();
            return rtp;
        }

        private IApplicantAccount checkAccount(string iban, string name)
        {
            // The IBAN from the file is converted with ConvertIbanBack before lookup, and the same
            // converted value appears in the error message.
            var origIban = RequestToPayFileHelper.ConvertIbanBack(iban);
            var accService = IoC.Get<IApplicantAccountService>();
            var acc = accService.GetAccountByIban(origIban);
            if (acc == null)
            {
                showMessage("Die Kontoverbindung mit der IBAN " + origIban +
                             "\nist nicht als Auftraggeber vorhanden.\nBitte zunächst einen solchen anlegen.");
                return null;
            }

            // The account holder name must equal the file's initiating party name exactly,
            // including case; otherwise the user decides whether to go on.
            if (!acc.Inhaber.Equals(name))
            {
                var rtn = RequestBox(
                    $"Der Auftraggebername ist unterschiedlich.\nExterne Datei: {name}\nProfi cash: {acc.Inhaber}\n\nSoll der Job trotzdem erzeugt werden?");
                if (!rtn)
                {
                    return null;
                }
            }

            return acc;
        }

        private IApplicantAccount getAccount(string alias)
        {
            var accService = IoC.Get<IApplicantAccountService>();
            return accService.GetByAlias(alias);
        }

        private ICustomer getCustomer(string alias)
        {
            var customerService= IoC.Get<ICustomerService>();
            var customer = customerService.GetByPK(alias);
            return customer;
        }

        private ICustomerAccount getCustomerAccount(string alias, string iban)
        {
            var customerAccountService = IoC.Get<ICustomerAccountService>();
            // Returns the first account of that customer with exactly the same IBAN, or null, in
            // which case the caller falls back to getBic.
            var custAccount = customerAccountService.GetAccountsByAlias(alias).Where(x => x.IBAN.Equals(iban)).FirstOrDefault();
            return custAccount;
        }

        /// <summary>
        /// Takes the BIC from the bank table entry for the bank code; when there is none, or it has
        /// no BIC, SepaTools converts bank code and account number instead. bic stays empty if that
        /// conversion sets nothing.
        /// </summary>
        private string getBic(string blz, string kto, string iban)
        {
            var bic = "";
            var bankService = IoC.Get<IBankService>();
            var bank = bankService.GetByPK(int.Parse(blz));
            if (bank == null || string.IsNullOrEmpty(bank.BIC))
            {
                SepaTools.Instance.ConvertBlzKonto(ref blz, ref kto, ref bic, ref iban);
            }
            else
            {
                bic = bank.BIC;
            }

            return bic;
        }
        /// <summary>
        /// Resets the account selection, then shows either the file summary or an error text. On
        /// success it enables job creation, limits the selectable IBAN to the file's and preselects
        /// the row with that IBAN.
        /// </summary>
        private void showInformation(RtpInfo rtpInfo)
        {
            Kontenauswahl.SelectedValue = null;
            Kontenauswahl.SelectableIban = "";
            if (rtpInfo == null)
            {
                FileInfo = "Die Datei beinhaltet keine (gültigen) SEPA-Zahlungsanforderungen.";
                CanCreateJobs = false;
            }
            else if (rtpInfo.rc == 0)
            {

                try
                {
                    // Rewrites the sum with two decimals in the current culture, for example
                    // "35.5" becomes "35.50"; if parsing fails, the original text is kept.
                    rtpInfo.CtrlSum = double.Parse(rtpInfo.CtrlSum).ToString("n2");
                }
                catch (Exception)
                {

                }

                FileInfo = "SEPA-Zahlungsanforderung\n" +
                            $"Auftraggeber: {rtpInfo.Name}\n" +
                            $"IBAN: {RequestToPayFileHelper.ConvertToIbanFormat(rtpInfo.Iban)}\n" +
                            $"Anzahl Posten: {rtpInfo.NbOfTxsl}\n" +
                            $"Kontrollsumme: {rtpInfo.CtrlSum}";
                CanCreateJobs = true;
                Kontenauswahl.SelectableIban = rtpInfo.Iban;
                // The field is already set, because Kontenauswahl was read at the top of this
                // method. No row is selected when no listed account has the file's IBAN.
                Kontenauswahl.SelectedValue=kontenauswahl.Values.Where(x => x.Iban.Equals(rtpInfo.Iban)).FirstOrDefault();
                
            }
            else
            {
                FileInfo = rtpInfo.Message;
                CanCreateJobs = false;
            }

            ShowFileInfo = true;
        }

        private void printVorabliste(SepaRtpFileInfo separtp)
        {
            var tabTitle = TabLimitHelper.GetTabTitle();
            // The preliminary list is built from the job's number, creator, BPD and file name.
            var document = RequestToPayFileHelper.createListe(separtp.JobNr, separtp.JobErsteller,
                separtp.JobEbicsBpd,
                separtp.JobDatei);
            document.DocumentTitle = "Vorabliste Zahlungsanforderung";
            printCollection.Add(document);
        }

        private void printBegleitzettel(SepaRtpFileInfo separtp, int number)
        {
            // Called with number 1 and then 2, giving two separately titled cover sheets per job.
            IDocument document = BegleitzettelHelper.CreateDocument(separtp, number);
            document.DocumentTitle = $"Begleitzettel {number} Zahlungsanforderung";
            printCollection.Add(document);

        }

        /// <summary>
        /// Error box used for every failure message in this view model.
        /// </summary>
        private void showMessage(string text)
        {
            IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(text);
        }

        private void showMessageOk(string text)
        {
            IoC.Get<IMainWindowViewModel>().ShowMessageBoxOk(text);
        }

        /// <summary>
        /// True only when the user picks OK; OK is also the default button.
        /// </summary>
        private bool RequestBox(string text)
        {
            var result = IoC.Get<IMainWindowViewModel>()
                .ShowMessageBox(text,
                    "Zahlungsanforderung",
                    MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);
            return (result == MessageBoxResult.OK) ? true : false;
        }
        #endregion


    }
}
