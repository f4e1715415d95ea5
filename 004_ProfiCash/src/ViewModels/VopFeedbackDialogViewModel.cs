/*
 * Drives the dialog that shows a payee verification result for one payment job and lets the user
 * proceed or cancel. The two short InitFromModel overloads resolve their input and hand it to the
 * full overload. That overload parses the response file, reconciles sums and counts with the order
 * type, sets button texts and section headers, builds an item view model per non-empty category
 * and queues a control-list print document. Proceeding or cancelling sets Result, logs, records
 * differing close-match names, may delete the response file and closes; closing any other way runs
 * the cancel path.
 */
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered as transient, so each resolve yields a fresh dialog whose state comes from a
    /// single InitFromModel call.
    /// </summary>
    [IoCRegistration(typeof(IVoPFeedbackDialogViewModel), IoCInstantiationType.Transient)]
    public class VoPFeedbackDialogViewModel : DockingViewModel, IVoPFeedbackDialogViewModel
    {
        /// <summary>
        /// Copied from the waitForDialog argument; when true, proceeding deletes the response file.
        /// </summary>
        private bool waitForDialogFlag = false;

        public bool ShowPaymentButton { get; set; }

        public bool ShowCancelButton { get; set; }

        public string CancelCommandText { get; set; }

        public string OkCommandText { get; set; }

        private VoPReponse vopResponse;
        private System.Windows.Input.ICommand proceedPaymentCommand;

        private static Logger logger;
        private IPrintCollection printCollection;
        private IVopNameCollection vopNameCollection;
        private ICustomerService customerService;
        private ICustomerAccountService customerAccountService;
        private IVOPFileHelper vopFileHelper;
        private IMainWindowViewModel mainWindowViewModel;
        private VoPResponse response;
        /// <summary>
        /// Lets OnClosed tell a button close from a window close, so the cancel path is not run a
        /// second time after a button has already handled the result.
        /// </summary>
        private bool buttonsPressed = false; // wurde OK oder Cancel geklickt?

        public string JobDetailsText { get; set; } = string.Empty;

        public string ResponseText { get; set; } = string.Empty;

        public string ErrorText { get; set; } = string.Empty;

        public VoPFeedbackItemViewModel VopMatchSummaryItemViewModel { get; set; }

        public VoPFeedbackItemViewModel VopCloseMatchItemViewModel { get; set; }

        public VoPFeedbackItemViewModel VopNonMatchItemViewModel { get; set; }

        public VoPFeedbackItemViewModel VopNotApplicableItemViewModel { get; set; }

        /// <summary>
        /// 1 after proceeding, 2 after cancelling, -1 when parsing or the order check fails; it
        /// stays 0 until one of these happens.
        /// </summary>
        public int Result { get; set; }

        private string jobId = string.Empty;
        private string filename = string.Empty;
        /// <summary>
        /// Full path of the response file including its extension; this is the file that proceed or
        /// cancel may delete.
        /// </summary>
        private string filenameExt = string.Empty;
        private string IBAN = string.Empty;
        private string messageText = string.Empty;
        /// <summary>
        /// Only set here, so CanProceedPayment lets the proceed command run at all times.
        /// </summary>
        private bool isDialogWaiting = true;
        /// <summary>
        /// Decides whether cancelling deletes the response file: the path-based overload sets it
        /// false, the VopHbciResp overload sets it true.
        /// </summary>
        private bool withDelete = true;

        public string MessageText
        {
            get => messageText;
            set => Set(ref messageText, value);
        }

        public VoPReponse VopResponses => vopResponse ?? (vopResponse = new VoPReponse());

        public bool ShowVopResponses { get; set; }
        public string HeaderSummary { get; set; }
        public string HeaderCloseMatch { get; set; }
        public string HeaderNoMatch { get; set; }
        public string HeaderNotApplicable { get; set; }

        /// <summary>
        /// Created on first read; its can-execute check is CanProceedPayment.
        /// </summary>
        public System.Windows.Input.ICommand ProceedPaymentCommand => proceedPaymentCommand ?? (proceedPaymentCommand = new DelegateCommand(DoProceedPayment, CanProceedPayment));

        /// <summary>
        /// Static, so all dialog instances share one "vopreport" logger, created on first use.
        /// </summary>
        private static Logger VopReportLog => logger ?? (logger = Logger.Get("vopreport"));

        /// <summary>
        /// Each instance gets a new Guid as its docking identity and is docked on the left with
        /// vertical orientation.
        /// </summary>
        public VoPFeedbackDialogViewModel(IMainWindowViewModel mainWindowViewModel, IPrintCollection printCollection, IVopNameCollection vopNameCollection, ICustomerService customerService, ICustomerAccountService customerAccountService, IVOPFileHelper vopFileHelper) : base(Guid.NewGuid(), Captions.VoP_Feedback_Header, Dock.Left, System.Windows.Controls.Orientation.Vertical)
        {
            this.mainWindowViewModel = mainWindowViewModel;
            this.printCollection = printCollection;
            this.vopNameCollection = vopNameCollection;
            this.customerService = customerService;
            this.customerAccountService = customerAccountService;
            this.vopFileHelper = vopFileHelper;
        }

        /// <summary>
        /// Ignores the given extension and looks for a sibling file instead: for C:\jobs\123.dat it
        /// tries C:\jobs\123.XML, then C:\jobs\123.TXT, and throws DlgCreateException(-2) when
        /// neither exists.
        /// </summary>
        public void InitFromModel(int jobnr, string file, int vop, bool isVopSignMode)
        {
            string filenoext = Path.GetFileNameWithoutExtension(file);
            string path = Path.GetDirectoryName(file);
            string actualFilename = Path.Combine(path, filenoext);

            string ext = "XML";
            string filenameExt = actualFilename + "." + ext;
            if (!File.Exists(filenameExt))
            {
                ext = "TXT";
                filenameExt = actualFilename + "." + ext;
                if (!File.Exists(filenameExt))
                {
                    throw new DlgCreateException(-2);
                }
            }

            // A response file opened from a path is kept when the user cancels.
            withDelete = false;

            // Passes the path without extension; vop 2 becomes mode 1, which forces opt-out, and
            // any other value becomes mode 0. gvArt 0 selects the default order check, and
            // verfahren 0 leaves the opt-out button texts unchanged.
            InitFromModel(jobnr.ToString(), actualFilename, string.Empty, vop == 2 ? 1 : 0, ext, true, 0, null, isVopSignMode, 0);
        }

        public void InitFromModel(VopHbciResp vopHbciResp)
        {
            withDelete = true;

            // Any IsOptOut value other than false gives mode 1; the remaining request fields are
            // passed through unchanged.
            InitFromModel(vopHbciResp.JobNr.ToString(), vopHbciResp.FilePath, vopHbciResp.Iban,
                vopHbciResp.IsOptOut != false ? 1 : 0, vopHbciResp.FileExt, true, vopHbciResp.Art, vopHbciResp.Kennung, vopHbciResp.IsVopSignMode, vopHbciResp.Verfahren, vopHbciResp.SRZAmount, vopHbciResp.waitForDialog);
        }
        /// <summary>
        /// filename must come without extension, because ext is appended to build the file to parse
        /// and delete. Mode 1 forces opt-out, and a mode below 4 runs the order check. Any failure
        /// throws DlgCreateException before the item view models are built.
        /// </summary>
        public void InitFromModel(string jobId, string filename, string IBAN, int mode, string ext, bool showPaymentButton = true, int gvArt = 0, string gvKennung = null, bool isVopSignMode = false, int verfahren = 0, string srzAmount = "", bool waitForDialog = false)
        {
            this.waitForDialogFlag = waitForDialog;
            this.filename = filename;
            this.filenameExt = filename + "." + ext;
            this.jobId = jobId;
            this.IBAN = IBAN;

            // Änderungen des Dialogs initialisieren:
            ShowPaymentButton = showPaymentButton;
            ShowCancelButton = true;

            // With the payment button the texts come from captions and name the job; without it
            // the cancel button reads Close and a fixed EBICS text is shown.
            if (showPaymentButton)
            {
                CancelCommandText = Captions.CancelCaption;
                if (string.IsNullOrEmpty(IBAN))
                {
                    JobDetailsText = string.Format(Captions.VoP_Response_Job_Details_Text_NOIBAN, jobId);
                }
                else
                {
                    JobDetailsText = string.Format(Captions.VoP_Response_Job_Details_Text, jobId, IBAN);
                }
            }
            else
            {
                CancelCommandText = Captions.CloseCaption;
                if (string.IsNullOrEmpty(IBAN))
                {
                    JobDetailsText = "Empfängerüberprüfung für EBICS Sepa-Zahlungen";
                }
                else
                {
                    JobDetailsText = "Empfängerüberprüfung für EBICS Sepa-Zahlungen bei IBAN " + IBAN;
                }
            }

            // The default label; the opt-out branch below may replace it.
            OkCommandText = isVopSignMode ? "Zahlung bestätigen" : Captions.VoP_Feedback_Proceed;

            VopReportLog.Trace("VoPFeedbackDialog:ParseVoPResponseFile:" + this.filename + " ext=" + ext);
            response = vopFileHelper.ParseVoPResponseFile(this.filename, ext, isVopSignMode);
            // A parser message saying the file is missing maps to code -2; every other failure,
            // including a null response, sets Result to -1 and throws -1.
            if (response == null || response.error)
            {
                if (response?.errorMessage == "File does not exist.")
                {
                    throw new DlgCreateException(-2);
                }
                else
                {
                    Result = -1;
                    throw new DlgCreateException(-1);
                }
            }
            traceResponse("ParseVoPResponseFile");

            // Mode 1 overrides whatever opt-out flag the parsed file carried.
            if (mode == 1)
            {
                response.isOptOut = true;
            }

            // For opt-out with verfahren 1 outside sign mode the cancel button is hidden, so the
            // only button left is proceed; closing the window still goes through the cancel path
            // in OnClosed.
            if (response.isOptOut && verfahren == 1)
            {
                if (isVopSignMode)
                {
                    OkCommandText = "Zahlung bestätigen";
                    ShowCancelButton = true;
                }
                else
                {
                    OkCommandText = "Weiter zur TAN-Freigabe";
                    ShowCancelButton = false;
                }
            }

            // The order check is skipped for mode 4 and above and for filenames ending in ZIP in
            // any letter case.
            if (mode < 4 && !filename.EndsWith("ZIP", StringComparison.OrdinalIgnoreCase))
            {
                bool allesOK = false;
                switch (gvArt)
                {
                    // Single-transaction orders: the whole sumTotal is assigned to the one
                    // category holding the transaction. Example: numberTotal 1, numberNoMatch 1,
                    // sumTotal 250.00 gives noMatchList[0].amount 250.00 and sumNoMatch 250.00.
                    // Any numberTotal other than 1 leaves allesOK false.
                    case 544:
                    case 570:
                        if (response.numberTotal != 1)
                        {
                            break;
                        }
                        if (response.numberCloseMatch == 1)
                        {
                            response.closeMatchList[0].amount = response.sumTotal;
                            response.sumCloseMatch = response.sumTotal;
                        }
                        else if (response.numberNoMatch == 1)
                        {
                            response.noMatchList[0].amount = response.sumTotal;
                            response.sumNoMatch = response.sumTotal;
                        }
                        else if (response.numberNotAppl == 1)
                        {
                            response.notApplList[0].amount = response.sumTotal;
                            response.sumNotAppl = response.sumTotal;
                        }
                        else
                        {
                            response.sumMatch = response.sumTotal;
                        }
                        allesOK = true;
                        break;

                    // The amount comes from srzAmount rather than the file; decimal.Parse uses the
                    // current culture and throws on text it cannot read. An empty srzAmount gives
                    // zero, and the count is forced to one.
                    case 595:
                    case 597:
                    case 5952:

                        response.artNo = gvArt;
                        if (!string.IsNullOrEmpty(srzAmount))
                        {
                            response.sumTotal = decimal.Parse(srzAmount);
                        }
                        else
                        {
                            response.sumTotal = decimal.Zero;
                        }
                        response.numberTotal = 1;
                        allesOK = true;
                        break;

                    default:
                        string filemane2;
                        // Reads order details from the XML twin of the file: C:\jobs\123 becomes
                        // C:\jobs\123.XML, and C:\jobs\123.TXT also becomes C:\jobs\123.XML.
                        if (!Path.HasExtension(filename))
                        {
                            filemane2 = filename + ".XML";
                        }
                        else
                        {
                            filemane2 = Path.ChangeExtension(filename, "XML");
                        }
                        // Case-sensitive, so only an upper-case "XML" extension counts as XML.
                        bool isXml = "XML".Equals(ext);
                        allesOK = vopFileHelper.GetAdditionalOrderInfo(response, filemane2, isXml);
                        traceResponse("GetAdditionalOrderInfo");
                        break;
                }

                if (!allesOK)
                {
                    Result = -1;
                    throw new DlgCreateException(-1);
                }
            }
            // Cleared first, so a warning from an earlier response does not remain.
            MessageText = null;
            if (!string.IsNullOrEmpty(response.warningMessage))
            {
                MessageText = response.warningMessage;
                LogbuchHelper.WriteMessage("Empfängerüberprüfung Warnung: Job " + jobId + " Fehlerhafte Übereinstimmug Prüfergebnis/Zahlung");
            }
            // Opt-out has priority, then a full match, then more than one transaction. Example: 3
            // transactions with 1 match and 2 close matches gives the overview header; 1
            // transaction with no match gives null and no summary section.
            HeaderSummary = response.isOptOut ? "Aufklärung Opt-Out" : response.numberTotal == response.numberMatch ? "Erfolgreiche Empfängerüberprüfung" : response.numberTotal > 1 ? "Übersicht" : null;
            HeaderCloseMatch = response.numberCloseMatch > 0 ? string.Format("Teilweise Übereinstimmung ({0})", response.numberCloseMatch) : null;
            HeaderNoMatch = response.numberNoMatch > 0 ? string.Format("Keine Übereinstimmung ({0})", response.numberNoMatch) : null;
            HeaderNotApplicable = response.numberNotAppl > 0 ? string.Format("Abgleich nicht möglich ({0})", response.numberNotAppl) : null;
            // Same condition under which HeaderSummary is non-null, so a summary item exists
            // exactly when its header does.
            if (response.numberTotal > 1 || response.isOptOut || response.numberTotal == response.numberMatch)
            {

                VopMatch.Type type = response.isOptOut ? VopMatch.Type.OptOut : (response.numberTotal == response.numberMatch ? VopMatch.Type.Match : VopMatch.Type.MatchSummary);
                VopMatchSummaryItemViewModel = new VoPFeedbackItemViewModel();
                VopMatchSummaryItemViewModel.InitFromModel(response, JobDetailsText, type);

            }

            // Each category item is only created when its count is above zero; otherwise its
            // property stays null.
            if (response.numberCloseMatch > 0)
            {
                VopCloseMatchItemViewModel = new VoPFeedbackItemViewModel();
                VopCloseMatchItemViewModel.InitFromModel(response, JobDetailsText, VopMatch.Type.CloseMatch);
            }

            if (response.numberNoMatch > 0)
            {
                VopNonMatchItemViewModel = new VoPFeedbackItemViewModel();
                VopNonMatchItemViewModel.InitFromModel(response, JobDetailsText, VopMatch.Type.NoMatch);
            }

            if (response.numberNotAppl > 0)
            {
                VopNotApplicableItemViewModel = new VoPFeedbackItemViewModel();
                VopNotApplicableItemViewModel.InitFromModel(response, JobDetailsText, VopMatch.Type.NotApplicable);
            }

            // A failure while building the control list only shows an error box; the dialog itself
            // is still set up.
            try
            {
                printVopKontrolllist();
            }
            catch (Exception)
            {
                mainWindowViewModel.ShowMessageBoxError("Fehler beim Erstellen der Druckausgabe der Empfängerprüfung.", null);
            }
        }

        /// <summary>
        /// Closing the window without a button counts as cancel: Result 2, a logbook entry, the
        /// name update and the delete decided by withDelete.
        /// </summary>
        public override void OnClosed()
        {
            if (!buttonsPressed)
            {
                ExecuteCancelCommand(); // Dialog wurde nicht über CancelCommand / OKCommand geschlossen
            }
            base.OnClosed();
        }

        private bool CanProceedPayment()
        {
            return isDialogWaiting;
        }

        /// <summary>
        /// Result is set before logging because writeLogbookMessage picks its wording from it.
        /// Deletion here depends on waitForDialogFlag, not on withDelete as in cancel.
        /// </summary>
        public void DoProceedPayment()
        {
            Result = 1;
            buttonsPressed = true;
            writeLogbookMessage();
            updateVopCloseMatchNameList();
            if (waitForDialogFlag)
            {
                deleteVopFile(filenameExt);
            }
            Close();
        }

        /// <summary>
        /// Setting buttonsPressed before Close keeps OnClosed from starting the cancel path again.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            Result = 2;
            buttonsPressed = true;
            writeLogbookMessage();
            updateVopCloseMatchNameList();
            if (withDelete)
            {
                deleteVopFile(filenameExt);
            }
            Close();
        }

        /// <summary>
        /// Result 1 logs the transfer as continued; any other value logs it as aborted.
        /// </summary>
        private void writeLogbookMessage()
        {
            string art = Result == 1 ? "fortgesetzt" : "abgebrochen";
            if (string.IsNullOrEmpty(IBAN))
            {
                LogbuchHelper.WriteMessage("Empfängerüberprüfung: Job " + jobId + " - Übertragung " + art + ".");
            }
            else
            {
                LogbuchHelper.WriteMessage("Empfängerüberprüfung: Job " + jobId + " mit IBAN " + IBAN + " - Übertragung " + art + ".");
            }

        }
        /// <summary>
        /// File.Delete does not throw for a file that is already gone, but does throw when its
        /// directory is missing.
        /// </summary>
        private void deleteVopFile(string file)
        {
            File.Delete(file);
        }

        /// <summary>
        /// Adds at most one control-list document per job title to the shared print collection.
        /// </summary>
        private void printVopKontrolllist()
        {
            VopReportLog.Trace(string.Format("printVopKontrolllist: numbers T={0} M={1} C={2} N={3} A={4}", response.numberTotal, response.numberMatch, response.numberCloseMatch, response.numberNoMatch, response.numberNotAppl));
            VopReportLog.Trace("printVopKontrolllist: job=" + jobId + "/" + JobDetailsText);
            VopReportLog.Trace("printVopKontrolllist: file=" + filename);

            // Nothing is printed when every transaction matched.
            if (response.numberTotal == response.numberMatch)
            {
                return;
            }

            // Documents are keyed by title, so a second dialog for the same job text adds no
            // duplicate.
            if (printCollection.GetDocuments().Where(x => x.DocumentTitle.Equals(JobDetailsText)).Any())
            {
                return;
            }

            VopReportLog.Trace("printVopKontrolllist: create document");
            IDocument newdoc = Helpers.VOPPrintHelper.CreateDocument(response, jobId, JobDetailsText, filename);

            VopReportLog.Trace("printVopKontrolllist: add document to collection");
            printCollection.Add(newdoc);
            VopReportLog.Trace("printVopKontrolllist: done");
        }

        /// <summary>
        /// For each close match, looks up the stored name of the account owner for that IBAN. With
        /// one matching account its customer is used; with several, only a customer whose name
        /// equals the order's creditor name is used. A VopName is recorded when a stored name was
        /// found, it differs from the bank's actual name and the response is not in sign mode.
        /// </summary>
        private void updateVopCloseMatchNameList()
        {
            var cas = customerAccountService.GetAll();
            foreach (var closeMatch in response.closeMatchList)
            {
                string DBName = null;
                string alias = null;
                var ca = cas.Where(x => x.IBAN == closeMatch.iban);
                if (ca != null)
                {
                    // With no matching account the else branch loops over nothing and DBName stays
                    // null, so no entry is added.
                    if (ca.Count() == 1)
                    {
                        var customer = customerService.GetByPK(ca.First().Alias);
                        if (customer != null)
                        {
                            DBName = customer.Name;
                            alias = ca.First().Alias;
                        }
                    }
                    else
                    {
                        foreach (var c in ca)
                        {
                            var customer = customerService.GetByPK(c.Alias);
                            if (customer != null)
                            {
                                if (customer.Name == closeMatch.creditor_name)
                                {
                                    DBName = customer.Name;
                                    alias = c.Alias;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!closeMatch.actual_name.Equals(DBName) && DBName != null && !response.isSignMode)
                {
                    vopNameCollection.Add(new VopName { IBAN = closeMatch.iban, OrderName = closeMatch.creditor_name, ActualName = closeMatch.actual_name, DatabaseName = DBName, Alias = alias });
                }
            }
        }

        /// <summary>
        /// Writes every property of the parsed response to the report log via TypeDescriptor.
        /// </summary>
        private void traceResponse(string info)
        {
            VopReportLog.Trace("VoPFeedbackDialog:InitFromModel:response " + info);
            foreach (System.ComponentModel.PropertyDescriptor descriptor in System.ComponentModel.TypeDescriptor.GetProperties(response))
            {
                string name = descriptor.Name;
                object value = descriptor.GetValue(response);
                // Null values are flagged explicitly rather than written as empty text.
                if (value == null)
                {
                   VopReportLog.Trace(name + "=NULL!");
                    continue;
                }
                // legal_notice is a list of strings and is written one line per notice.
                if (name.Equals("legal_notice"))
                {
                    foreach (string item in value as List<string>)
                    {
                        VopReportLog.Trace(name + "=" + item);
                    }
                    continue;
                }
                // Properties whose type name contains VoPMatchTxInfo are match lists; each item's
                // properties are written as ..name=value lines.
                if (descriptor.PropertyType.FullName.Contains("VoPMatchTxInfo"))
                {
                    VopReportLog.Trace(name + ":");
                    foreach (var item in value as List<VoPMatchTxInfo>)
                    {
                        foreach (System.ComponentModel.PropertyDescriptor sub in System.ComponentModel.TypeDescriptor.GetProperties(item))
                        {
                           VopReportLog.Trace(string.Format("..{0}={1}", sub.Name, sub.GetValue(item)));
                        }
                    }
                    continue;
                }
               VopReportLog.Trace(string.Format("{0}={1}", name, value));
            }
        }
    }
}
