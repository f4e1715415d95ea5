/*
 * Lets a user answer a stored SEPA Request-to-Pay request and turns that answer into a transfer
 * job with an XML status-report file. InitFromModel must run first: it resolves the services,
 * loads the request by key, fills the display fields, builds the response and reason choice lists
 * from the helper dictionaries, and preselects any stored response. Choosing a response or reason
 * maps the shown text back to its code in Antwort or Reason, and switches which fields are
 * editable and whether CanCreateJobs is set. CreateJobsCommand copies the answer into the request,
 * then createJobCU4 creates a job, serializes the report to a file named after that job, fills the
 * job's fields, marks the request with the job number and saves the job, closing the view on
 * success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Converters;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Extensions;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Models.SepaRequestToPay.StatusReport;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IJobCreationRequestToPayResponseViewModel), IoCInstantiationType.PerDependency)]
    public class JobCreationRequestToPayResponseViewModel : DockingViewModel, IJobCreationRequestToPayResponseViewModel
    {
        #region Fields

        private string empf;
        private string amount;
        /// <summary>
        /// Accepted amount for the answer; it starts at the requested amount, and the property only
        /// ever stores positive values.
        /// </summary>
        private decimal accpAmount;
        private bool isAmountChangeVisable;
        private DateTime accpDate;
        private DateTime accpDateMin;
        private DateTime accpDateMax;
        private bool isDateChangeVisable;
        private bool isChangeEnabled;
        private string e2eRef;
        private string verwendungszweck;
        private string antwort;
        private string reason;
        private string ablaufdatum;
        private string zahldatum;
        private string iban;
        private bool isRtpReqResponseReasonEnable;
        /// <summary>
        /// Starts true, but a successful InitFromModel always ends by setting it false, so creation
        /// waits for a fresh choice by the user.
        /// </summary>
        private bool canCreateJobs = true;
        private Kontenauswahl kontenauswahl;
        private IUserService userService;
        private IBpdService bpdService;
        private IApplicantAccountService applicantAccountService;
        /// <summary>
        /// Loaded request; it stays null until InitFromModel finds a record, and the response
        /// handlers and DoCreateJobs all read it.
        /// </summary>
        private IRequestToPayRequest rtpRequest;
        protected ObservableRangeCollection<string> rtpReqResponseList;
        /// <summary>
        /// Maps each status code (key) to its display text (value); the combobox shows the values,
        /// and the handlers find the code again by a linear search on the value.
        /// </summary>
        protected Dictionary<string, string> rtpReqResponseLookup = RequestToPayRequestResponseStatusHelper.GetRTPRequestResponseStatusDictionary(false);
        protected string selectedRtpReqResponse;
        protected ObservableRangeCollection<string> rtpReqResponseReasonList;
        /// <summary>
        /// Same code-to-text mapping for the reject reasons, searched the same way by
        /// OnRtpReqResponseReasonChanged.
        /// </summary>
        protected Dictionary<string, string> rtpReqResponseReasonLookup = RequestToPayRequestResponseStatusHelper.GetRTPRequestResponseReasonDictionary(false);
        protected string selectedRtpReqResponseReason;
        private ICommand createJobsCommand;
        private IRequestToPayRequestService rtpRequestService;

        #endregion

        #region Properties

        public bool CanCreateJobs
        {
            get { return canCreateJobs; }
            set { Set(ref canCreateJobs, value); }
        }

        public string Empf
        {
            get { return empf; }
            set { Set(ref empf, value); }
        }

        public string Amount
        {
            get { return amount; }
            set { Set(ref amount, value); }
        }

        public decimal AccpAmount
        {
            get { return accpAmount; }
            // Zero or negative input is ignored, so the previous accepted amount stays and no
            // change is raised.
            set { if(value > 0) Set(ref accpAmount, value); }
        }

        public bool IsAmountChangeVisable
        {
            get { return isAmountChangeVisable; }
            set { Set(ref isAmountChangeVisable, value); }
        }

        public DateTime AccpDate
        {
            get { return accpDate; }
            set { Set(ref accpDate, value); }
        }

        public DateTime AccpDateMin
        {
            get { return accpDateMin; }
            set { Set(ref accpDateMin, value); }
        }

        public DateTime AccpDateMax
        {
            get { return accpDateMax; }
            set { Set(ref accpDateMax, value); }
        }

        public bool IsDateChangeVisable
        {
            get { return isDateChangeVisable; }
            set { Set(ref isDateChangeVisable, value); }
        }

        public bool IsChangeEnabled
        {
            get { return isChangeEnabled; }
            set { Set(ref isChangeEnabled, value); }
        }

        public string E2eRef
        {
            get { return e2eRef; }
            set { Set(ref e2eRef, value); }
        }

        public string Verwendungszweck
        {
            get { return verwendungszweck; }
            set { Set(ref verwendungszweck, value); }
        }

        public string Antwort
        {
            get { return antwort; }
            set { Set(ref antwort, value); }
        }

        public string Reason
        {
            get { return reason; }
            set { Set(ref reason, value); }
        }

        public string Ablaufdatum
        {
            get { return ablaufdatum; }
            set { Set(ref ablaufdatum, value); }
        }

        public string Zahldatum
        {
            get { return zahldatum; }
            set { Set(ref zahldatum, value); }
        }

        public string IBAN
        {
            get { return iban; }
            set { Set(ref iban, value); }
        }

        public bool IsRtpReqResponseReasonEnabled
        {
            get { return isRtpReqResponseReasonEnable; }
            set { Set(ref isRtpReqResponseReasonEnable, value); }
        }

        /// <summary>
        ///     List with all applicant accounts that are from type ProfiCash.Interfaces.Models.ApplicantAccountType.EBICS.
        /// </summary>
        public Kontenauswahl Kontenauswahl
        {
            get { return kontenauswahl ?? (kontenauswahl = new Kontenauswahl()); }
        }

        /// <summary>
        ///     ObservableRangeCollection with strings for ombobox ItemSource.
        /// </summary>
        public ObservableRangeCollection<string> RtpReqResponseList
        {
            get
            {
                return rtpReqResponseList ?? (rtpReqResponseList = new ObservableRangeCollection<string>());
            }
        }

        /// <summary>
        ///     Uses the selected string in combobox to generate regarding enum.
        /// </summary>
        public string SelectedRtpReqResponse
        {
            get { return selectedRtpReqResponse; }
            set
            {
                // The handler runs only when Set reports a changed value and the view model is not
                // destroyed, so picking the same text again has no effect.
                if (Set(ref selectedRtpReqResponse, value) && !IsDestroyed)
                    OnRtpReqResponseChanged(value);
            }
        }

        /// <summary>
        /// Converts the chosen display text into a code and sets up the form for it. For example,
        /// ACWC makes amount and date editable and allows creation at once, while RJCT enables the
        /// reason list and blocks creation until a reason is picked.
        /// </summary>
        protected void OnRtpReqResponseChanged(string newValue)
        {
            if (!String.IsNullOrEmpty(newValue))
            {
                foreach (KeyValuePair<string, string> kvp in rtpReqResponseLookup)
                {
                    if (kvp.Value.Equals(newValue))
                    {
                        Antwort = kvp.Key;
                        Reason = String.Empty;
                        // With an empty reason this sets CanCreateJobs false, so each branch below
                        // sets CanCreateJobs last to get the final value.
                        OnRtpReqResponseReasonChanged(Reason);
                        break;
                    }
                }

                // If no lookup value matched, Antwort keeps its earlier code and the branch below
                // follows that code.
                if (Antwort == "ACCP")
                {
                    IsRtpReqResponseReasonEnabled = false;
                    // Clearing a selected reason runs OnRtpReqResponseReasonChanged, which sets
                    // CanCreateJobs false; the assignment below restores it afterwards.
                    SelectedRtpReqResponseReason = null;
                    IsChangeEnabled = false;
                    // ACCP puts back the requested amount and date, dropping any edits made while
                    // ACWC was selected.
                    AccpAmount = rtpRequest.Betrag;
                    AccpDate = rtpRequest.Zahldat;
                    CanCreateJobs = true;
                }
                else if (Antwort == "ACWC")
                {
                    IsRtpReqResponseReasonEnabled = false;
                    SelectedRtpReqResponseReason = null;
                    // ACWC leaves AccpAmount and AccpDate as they are, so values edited earlier
                    // are kept.
                    IsChangeEnabled = true;
                    CanCreateJobs = true;
                }
                else if (Antwort == "RJCT")
                {
                    IsRtpReqResponseReasonEnabled = true;
                    SelectedRtpReqResponseReason = null;
                    IsChangeEnabled = false;
                    AccpAmount = rtpRequest.Betrag;
                    AccpDate = rtpRequest.Zahldat;
                    // RJCT keeps creation blocked until a reason selection sets CanCreateJobs true
                    // again.
                    CanCreateJobs = false;
                }
            }
            else
            {
                // An empty selection clears the code, so DoCreateJobs would write an empty status.
                Antwort = String.Empty;
                reason = String.Empty;
            }
        }

        /// <summary>
        ///     ObservableRangeCollection with strings for ombobox ItemSource.
        /// </summary>
        public ObservableRangeCollection<string> RtpReqResponseReasonList
        {
            get
            {
                return rtpReqResponseReasonList ?? (rtpReqResponseReasonList = new ObservableRangeCollection<string>());
            }
        }

        /// <summary>
        ///     Uses the selected string in combobox to generate regarding enum.
        /// </summary>
        public string SelectedRtpReqResponseReason
        {
            get { return selectedRtpReqResponseReason; }
            set
            {
                if (Set(ref selectedRtpReqResponseReason, value) && !IsDestroyed)
                    OnRtpReqResponseReasonChanged(value);
            }
        }

        /// <summary>
        /// Converts the chosen reason text into its code; any non-empty selection allows creation,
        /// and clearing the selection blocks it.
        /// </summary>
        protected void OnRtpReqResponseReasonChanged(string newValue)
        {
            if (!String.IsNullOrEmpty(newValue))
            {
                foreach (KeyValuePair<string, string> kvp in rtpReqResponseReasonLookup)
                {
                    if (kvp.Value.Equals(newValue))
                    {
                        // If no value matches, Reason keeps its previous code, but CanCreateJobs
                        // still becomes true below.
                        Reason = kvp.Key;
                        break;
                    }
                }
                CanCreateJobs = true;
            }
            else
            {
                Reason = String.Empty;
                CanCreateJobs = false;
            }
        }

        /// <summary>
        ///     Creates jobs from request to pay response.
        /// </summary>
        public ICommand CreateJobsCommand
        {
            get
            {
                // Built once on first access; its can-execute delegate always returns true, so the
                // command never disables itself and CanCreateJobs is kept as a separate property.
                return createJobsCommand ?? (createJobsCommand = new DelegateCommand(DoCreateJobs, () => true));
            }
        }

        #endregion

        #region MethodObjects

        /// <summary>
        ///     DockingViewModel Contructor for IoC instances.
        /// </summary>
        public JobCreationRequestToPayResponseViewModel(IRequestToPayRequestService rtpRequestService) : base("JobCreationRequestToPayResponseViewModel")
        {
            // Only the request service comes through the constructor; the other services are
            // resolved in InitFromModel.
            this.rtpRequestService = rtpRequestService;
        }

        /// <summary>
        /// Loads the request and prepares the form. A null key or a missing record shows an error
        /// and returns early, leaving rtpRequest null and the lists empty.
        /// </summary>
        public void InitFromModel(long? rtpReqLfdNr)
        {
            userService = IoC.Get<IUserService>();
            bpdService = IoC.Get<IBpdService>();
            applicantAccountService = IoC.Get<IApplicantAccountService>();
            // Grid columns are defined before any account row is added.
            columnsKontenAuswahl();
            if (rtpReqLfdNr != null)
            {
                rtpRequest = rtpRequestService.GetByPK((long)rtpReqLfdNr);
            }

            if (rtpRequest == null)
            {
                IoC.Get<IMainWindowViewModel>().ShowMessageBox("Request Auftrag nicht vorhanden", "Fehler");
                return;
            }


            // Offers the request's debtor account for selection when its BPD belongs to the
            // current user.
            verfuegbareEbcsiKonten(rtpRequest.AIBAN);

            // These backing fields are assigned directly, bypassing Set, so no property change is
            // raised for them.
            empf = rtpRequest.ZAlias;
            iban = ConvertToIbanFormat(rtpRequest.ZIBAN);
            // Formatting follows the current culture; with en-US, Betrag 1234.5 and WKZ "EUR" give
            // "1,234.50 EUR".
            amount = rtpRequest.Betrag.ToString("n2") + " " + rtpRequest.WKZ;
            IsAmountChangeVisable = rtpRequest.AendBetr;
            IsDateChangeVisable = rtpRequest.AendDatum;
            IsChangeEnabled = false;

            accpAmount = rtpRequest.Betrag;
            accpDate = rtpRequest.Zahldat;

            e2eRef = rtpRequest.E2E_Ref;
            verwendungszweck = rtpRequest.Zweck1;
            Antwort = String.Empty;
            Reason = String.Empty;
            ablaufdatum = rtpRequest.Abldat.ToShortDateString();
            zahldatum = rtpRequest.Zahldat.ToShortDateString();

            if (!String.IsNullOrEmpty(rtpRequest.RspStatus))
            {
                // A stored status is either a code or "CODE/REASON", as DoCreateJobs writes it;
                // "RJCT/R1" gives Antwort "RJCT" and Reason "R1", and "ACCP" gives an empty
                // Reason.
                string[] rtfResult = rtpRequest.RspStatus.Split('/');

                Antwort = rtfResult[0];
                Reason = (rtfResult.Length == 2) ? rtfResult[1] : "";
            }

            if (rtpReqResponseList == null)
            {
                rtpReqResponseList = new ObservableRangeCollection<string>();
            }

            // ACWC is offered only when the request allows a change to the amount or the date; all
            // other entries are added in dictionary order.
            foreach (KeyValuePair<string, string> kvp in rtpReqResponseLookup)
            {
                if ("ACWC".Equals(kvp.Key))
                {
                    if (rtpRequest.AendBetr || rtpRequest.AendDatum)
                    {
                        rtpReqResponseList.Add(kvp.Value);
                    }
                }
                else
                {
                    rtpReqResponseList.Add(kvp.Value);
                }
            }
            // Set without notification, so the later assignment through SelectedRtpReqResponse
            // counts as a change and runs the handler.
            selectedRtpReqResponse = string.Empty;

            if (rtpReqResponseReasonList == null)
            {
                rtpReqResponseReasonList = new ObservableRangeCollection<string>();
            }

            foreach (KeyValuePair<string, string> kvp in rtpReqResponseReasonLookup)
            {
                rtpReqResponseReasonList.Add(kvp.Value);
            }
            selectedRtpReqResponseReason = string.Empty;

            // Selecting the stored code's text runs OnRtpReqResponseChanged, which resets Reason
            // to empty and leaves the reason list unselected; if no key equals Antwort, for
            // example when it is empty, nothing is selected.
            if (Antwort != null)
            {
                foreach (KeyValuePair<string, string> kvp in rtpReqResponseLookup)
                {
                    if (kvp.Key.Equals(Antwort))
                    {
                        SelectedRtpReqResponse = kvp.Value; 
                        break;
                    }
                }
            }
            else
            {
                SelectedRtpReqResponse = rtpReqResponseLookup.First().Value;
            }

            // The accepted date may range from today to the requested payment date.
            AccpDateMin = DateTime.Today;
            AccpDateMax = rtpRequest.Zahldat;           

            Kontenauswahl.SelectedValue = null;
            // The selection is cleared, then set to the first account whose IBAN equals the
            // request's debtor IBAN, or null if no account was added.
            Kontenauswahl.SelectedValue = kontenauswahl.Values.Where(x => x.Iban.Equals(rtpRequest.AIBAN)).FirstOrDefault();
            // Cancels whatever the preselection enabled, so the user must pick a response first.
            CanCreateJobs = false;
        }

        /// <summary>
        /// Each FieldName matches a KontenauswahlKonto property filled in verfuegbareEbcsiKonten;
        /// the IBAN column shows its value through IbanToFormattedIban.
        /// </summary>
        private void columnsKontenAuswahl()
        {
            Kontenauswahl.Columns.Add(new ColumnInfo { MinWidth = 120, FieldName = "Kontobezeichnung", Header = "Kontobezeichnung" });
            Kontenauswahl.Columns.Add(new ColumnInfo { MinWidth = 120, FieldName = "BpdName", Header = "BPD-Kürzel" });
            Kontenauswahl.Columns.Add(new ColumnInfo { MinWidth = 240, FieldName = "Iban", Header = "IBAN", Converter = new IbanToFormattedIban() });
            Kontenauswahl.Columns.Add(new ColumnInfo { MinWidth = 120, FieldName = "Bankleitzahl", Header = "Bankleitzahl" });
            Kontenauswahl.Columns.Add(new ColumnInfo { MinWidth = 120, EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right, FieldName = "Kontonummer", Header = "Kontonummer" });
        }

        /// <summary>
        /// Adds the account with the given IBAN once for each BPD entry of the current user whose
        /// name equals the account's Bpd, so no matching entry means no row and two matching
        /// entries mean two rows.
        /// </summary>
        private void verfuegbareEbcsiKonten(string iban)
        {
            string currentUser = userService.GetCurrentUser().UserValue;

            var bpdList = bpdService.GetAll().Where(x => x.USER == currentUser).Select(x => x.BPDNAME);
            IApplicantAccount account = applicantAccountService.GetAccountByIban(iban);

            foreach(string bpdName in bpdList)
            {
                if (account.Bpd.Equals(bpdName))
                {
                    KontenauswahlKonto konto = new KontenauswahlKonto();
                    konto.Bankleitzahl = account.BLZ.ToString();
                    konto.BpdName = account.Bpd;
                    konto.Kontobezeichnung = account.Alias;
                    konto.Kontonummer = account.KtoNr.ToString();
                    konto.Faelligkeit = null;
                    konto.Iban = account.IBAN;

                    Kontenauswahl.Values.Add(konto);
                }
            }

        }

        /// <summary>
        ///     Closes the view on cancel.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        /// <summary>
        /// Writes the answer into the request and creates the job. RJCT with Reason "R1" stores
        /// "RJCT/R1", ACWC stores "ACWC" with the edited amount and date, and any other code stores
        /// the original amount and date. If creation fails, the view stays open and CanCreateJobs
        /// keeps its value.
        /// </summary>
        private void DoCreateJobs()
        {
            rtpRequest.RspStatus = Antwort;
            if (Antwort == "RJCT")
            {
                rtpRequest.RspStatus += "/" + Reason;
            }

            if (Antwort == "ACWC")
            {
                rtpRequest.RspBetrag = AccpAmount;
                rtpRequest.RspZahlDat = AccpDate;


            }
            else
            {
                rtpRequest.RspBetrag = rtpRequest.Betrag;
                rtpRequest.RspZahlDat = rtpRequest.Zahldat;
            }

            bool isCreated = createJobCU4(rtpRequest);

            if (isCreated)
            {
                CanCreateJobs = false;
                Close();
            }
        }

        #endregion

        /// <summary>
        /// The job is created first because its DateiName names the data file. The file is then
        /// rewritten, the job's fields and checksum set, the request marked with the job number,
        /// and the job saved. The request status is updated before the job is saved, so it changes
        /// even when the final Update returns false.
        /// </summary>
        private bool createJobCU4(IRequestToPayRequest order)
        {
            // The account is found by the request's AAlias; its Alias becomes the job alias and
            // its Inhaber the initiating party name.
            IApplicantAccount account = getAccount(order.AAlias);
            string hostAlias = account.Alias;
            string pmtDbtr = account.Inhaber;

            IJobsService jobService = IoC.Get<IJobsService>();
            string msg = "";
            // A null job comes with an explanation in msg, which is shown; false is returned
            // before any file is written.
            IJobs job = jobService.Create(2, ref msg);
            if (job == null)
            {
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError("Der Job kann nicht angelegt werden:\n" + msg);
                return false; // cannot create a job
            }
            job.Alias = hostAlias;

            IConfigurationService configService = IoC.Get<IConfigurationService>();
            string configDir = configService.GetValue<string>("DATEN", "INI");
            // The data directory is read from configuration, and the file is named DateiName plus
            // ".XML".
            string dataFile = Path.Combine(configDir, job.DateiName + ".XML");
            // Any existing file of that name is removed before the new report is written.
            File.Delete(dataFile);

            string nmsp = "pain.013.001.07";

            // GrpHdr
            DateTime creDtTm = DateTime.Now;
            // The message id is "Proficash-" plus the creation time, to hundredths of a second, in
            // the pattern yyyy-MM-ddTHH:mm:ssff.
            string msgId = string.Format("Proficash-{0:yyyy-MM-ddTHH:mm:ssff}", creDtTm);

            // build DTO
            XmlSerializer serializer = new XmlSerializer(typeof(Document_EPC13320_V20_GBIC4));
            var dto = new Document_EPC13320_V20_GBIC4
            {
                CdtrPmtActvtnReqStsRpt = new CreditorPaymentActivationRequestStatusReportV07
                {
                    GrpHdr = new GroupHeader87 { MsgId = msgId, CreDtTm = creDtTm, InitgPty = new PartyIdentification135 { Nm = pmtDbtr } },
                    OrgnlGrpInfAndSts = new OriginalGroupInformation30 { OrgnlMsgId = order.OriMsgId, OrgnlCreDtTm = order.CrtDtTm, OrgnlMsgNmId = nmsp },
                    OrgnlPmtInfAndSts = new OriginalPaymentInstruction31[]
                    {
                        new OriginalPaymentInstruction31
                        {
                            // The original message and payment ids come from the stored request so
                            // the report refers back to it. TxSts takes the first four characters
                            // of RspStatus ("RJCT/R1" gives "RJCT"), and the status reason is
                            // built from the full string.
                            OrgnlPmtInfId = order.OriPmtInf,
                            TxInfAndSts = new PaymentTransaction104[]
                            {
                                new PaymentTransaction104
                                {
                                    PmtCondSts = null, // default value for **ACCP**
                                    OrgnlEndToEndId = order.E2E_Ref,
                                    DbtrDcsnDtTmSpecified = true,
                                    DbtrDcsnDtTm = creDtTm,
                                    TxSts = order.RspStatus.Length > 3 ? order.RspStatus.Substring(0, 4) : "",
                                    StsRsnInf = new StatusReasonInformation12[] { setStsRsnInf(order.RspStatus) },
                                    OrgnlTxRef = new OriginalTransactionReference29
                                    {
                                        Amt = setAmt(order.Betrag, order.WKZ),
                                        ReqdExctnDt = setDateTime(order.Zahldat, 1),
                                        XpryDt = setDateTime(order.Abldat, 1),
                                        PmtTpInf = setPmtTpInf(order.Zahlart),
                                        RmtInf = setRmtInf(order),
                                        DbtrAcct = setCashAccount38(order.AIBAN),
                                        DbtrAgt = setFinInstnId(order.ABIC),
                                        Cdtr = setPartyId(order.ZName, order.ZOrgId),
                                        CdtrAcct = setCashAccount38(order.ZIBAN),
                                        CdtrAgt = setFinInstnId(order.ZBIC)
                                    }
                                }
                            }
                        }
                    }
                }
            };
            // Only the plain "ACWC" status gets a condition status; AccptdAmt is set only when the
            // amount changed, and a changed date sets AccptncDtTm and EarlyPmt. For example, a
            // request for 100.00 answered with 80.00 on the same date yields AccptdAmt 80.00 and
            // no acceptance date.
            if ("ACWC".Equals(order.RspStatus))
            {
                dto.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].PmtCondSts = new PaymentConditionStatus1 { GrntedPmt = false, EarlyPmt = false, AccptdAmt = null }; // EPC125-08  Section 4.20.1
                if (order.Betrag != order.RspBetrag)
                {
                    dto.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].PmtCondSts.AccptdAmt = new ActiveCurrencyAndAmount { Value = order.RspBetrag, Ccy = order.WKZ };
                }
                if (order.Zahldat != order.RspZahlDat)
                {
                    dto.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].AccptncDtTmSpecified = true;
                    dto.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].AccptncDtTm = order.RspZahlDat;
                    dto.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].PmtCondSts.EarlyPmt = true;
                }
            }

            // save to file
            TextWriter writer = new StreamWriter(dataFile);
            // The writer is closed before doJobOrderCu4 computes the checksum from the data file
            // name.
            serializer.Serialize(writer, dto);
            writer.Close();

            // update joborder
            doJobOrderCu4(job);

            // update request to pay request order
            IRequestToPayRequestService requestToPayRequestService = IoC.Get<IRequestToPayRequestService>();
            // For job number 42 the request status becomes "JOBRSPCRT:42".
            string status = string.Format("JOBRSPCRT:{0}", job.JobNr);
            requestToPayRequestService.UpdateStatus(status, order);

            // HisNr is reset before saving, and the result of Update decides the return value.
            job.HisNr = 0;
            bool pReturn = jobService.Update(job);
            if (!pReturn)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the fixed attributes of a CU4 upload job, then sets CHK_DTA to what the native
        /// checksum routine returns for the data file name passed as a C string.
        /// </summary>
        private int doJobOrderCu4(IJobs job)
        {
            int pRet = -1;

            job.Art = 13;
            job.DfueVerf = 7;
            job.Auftr_Art = "CU4";
            job.Extern = 0;
            job.Richtung = "P";
            job.SumUeb = 0;
            job.WKZ = "1";
            job.Sortierung = 4;
            job.AnzLog = 1;
            job.SEPA_Art = " ";
            job.Sort_Grp = false;

            CDatabaseNative CDBN = new CDatabaseNative();
            string datei = job.DateiName + ".XML";
            job.CHK_SEL = 0;
            job.CHK_DTA = CDBN.dta_checksum(datei.AsCString());

            return pRet;
        }

        #region Methods

        /// <summary>
        /// Resolves the account service on every call and returns whatever GetByAlias returns for
        /// the alias.
        /// </summary>
        private static IApplicantAccount getAccount(string alias)
        {
            IApplicantAccountService AccountService = IoC.Get<IApplicantAccountService>();
            IApplicantAccount account = AccountService.GetByAlias(alias);
            return account;
        }


        /// <summary>
        /// Builds a party with only a private identification: one id under the scheme code "POID".
        /// setStsRsnInf uses it as the status-reason originator.
        /// </summary>
        private static PartyIdentification135 setPartyStatus(string id)
        {
            PartyIdentification135 party = new PartyIdentification135
            {
                Id = new Party38Choice { Item = new PersonIdentification13 { Othr = new GenericPersonIdentification1[] { new GenericPersonIdentification1 { Id = id, SchmeNm = new PersonIdentificationSchemeName1Choice { Item = "POID", ItemElementName = ItemChoiceType1.Cd } } } } }
            };
            return party;
        }

        /// <summary>
        /// Builds a named party whose organisation identification is one id under the scheme code
        /// "BOID"; it is used for the creditor.
        /// </summary>
        private static PartyIdentification135 setPartyId(string name, string id)
        {
            PartyIdentification135 party = new PartyIdentification135
            {
                Nm = name,
                Id = new Party38Choice { Item = new OrganisationIdentification29 { Othr = new GenericOrganisationIdentification1[] { new GenericOrganisationIdentification1 { Id = id, SchmeNm = new OrganisationIdentificationSchemeName1Choice { Item = "BOID", ItemElementName = ItemChoiceType.Cd } } } } }
            };
            return party;
        }

        private static CashAccount38 setCashAccount38(string iban)
        {
            return new CashAccount38 { Id = new AccountIdentification4Choice { Item = iban } };
        }

        private static BranchAndFinancialInstitutionIdentification6 setFinInstnId(string bic)
        {
            return new BranchAndFinancialInstitutionIdentification6 { FinInstnId = new FinancialInstitutionIdentification18 { BICFI = bic } };
        }

        /// <summary>
        /// Option 1 adds 23:59:59 to the given value, so a date at midnight becomes 23:59:59 on the
        /// same day; any time part is kept and added to. Both callers pass 1.
        /// </summary>
        private static DateAndDateTime2Choice setDateTime(DateTime dateTime, int option = 0) // option: 0 - for start (00:00:00), 1 - for end (23:59:59)
        {
            double sec = (option == 1) ? 23 * 60 * 60 + 59 * 60 + 59 : 0;
            return new DateAndDateTime2Choice { Item = dateTime.AddSeconds(sec), ItemElementName = ItemChoiceType3.DtTm };
        }

        private static AmountType4Choice setAmt(decimal amount, string currency)
        {
            return new AmountType4Choice { Item = new ActiveOrHistoricCurrencyAndAmount { Value = amount, Ccy = currency } };
        }

        /// <summary>
        /// The service level is always "SEPA", and the local instrument code is the request's
        /// Zahlart as given.
        /// </summary>
        private static PaymentTypeInformation26 setPmtTpInf(string zahlart)
        {
            PaymentTypeInformation26 pmtTp = new PaymentTypeInformation26
            {
                SvcLvl = new ServiceLevel8Choice[] { new ServiceLevel8Choice { Item = "SEPA" } },
                LclInstrm = new LocalInstrument2Choice { Item = zahlart, ItemElementName = ItemChoiceType4.Cd }   // INST or normal
            };
            return pmtTp;
        }

        /// <summary>
        /// The originator is always set. A reason is added only when the status does not start with
        /// "ACCP", contains exactly one '/', and the text after it parses as an enum member name or
        /// number. "RJCT/R1" gets no reason unless R1 parses, and "ACWC" gets none because it has
        /// no slash.
        /// </summary>
        private static StatusReasonInformation12 setStsRsnInf(string statusCodes)
        {
            StatusReasonInformation12 statusReasonInfo = new StatusReasonInformation12
            {
                Orgtr = setPartyStatus("NOTPROVIDED")
            };
            if (!statusCodes.StartsWith("ACCP"))
            {
                string[] values = statusCodes.Split('/');
                if (values.Length == 2)
                {
                    ExternalStatusReason1Code_EPC13320_V20_GBIC4 reasonCode;
                    if (Enum.TryParse<ExternalStatusReason1Code_EPC13320_V20_GBIC4>(values[1], out reasonCode))
                    {
                        statusReasonInfo.Rsn = new StatusReason6Choice { Item = reasonCode };
                    }
                }
            }
            return statusReasonInfo;

        }

        /// <summary>
        /// Concatenates "AT-41/", the end-to-end reference, "/AT-05/" and each non-empty Zweck1 to
        /// Zweck4 with no separators. Text of 140 or more characters is cut to 139, so a
        /// 150-character text keeps 139 and a 139-character text is unchanged.
        /// </summary>
        private static RemittanceInformation16 setRmtInf(IRequestToPayRequest order)
        {
            string reference = "AT-41/" + order.E2E_Ref + "/AT-05/";
            if (!String.IsNullOrEmpty(order.Zweck1)) { reference += order.Zweck1; }
            if (!String.IsNullOrEmpty(order.Zweck2)) { reference += order.Zweck2; }
            if (!String.IsNullOrEmpty(order.Zweck3)) { reference += order.Zweck3; }
            if (!String.IsNullOrEmpty(order.Zweck4)) { reference += order.Zweck4; }
            int maxLength = (reference.Length < 140) ? reference.Length : 139;
            var myUstrd = new string[] { reference.Substring(0, maxLength) };
            return new RemittanceInformation16 { Ustrd = myUstrd };
        }

        #endregion

       
        /// <summary>
        /// Empty overload; all loading is done by the long? overload.
        /// </summary>
        public void InitFromModel(string t = "")
        {
        }

        /// <summary>
        /// Upper-cases the value, strips spaces and groups it in blocks of four when it starts with
        /// two letters and a letter or digit, so "ab12cdef3456" becomes "AB12 CDEF 3456". Any other
        /// value is returned unchanged, in its original case, and null or empty input comes back as
        /// it was.
        /// </summary>
        private string ConvertToIbanFormat(string value)
        {
            string myString = (value != null) ? value.ToString() : null;
            if (!String.IsNullOrEmpty(myString))
            {
                var temp = myString;
                temp = temp.ToUpper().Replace(" ", String.Empty);
                if (Regex.IsMatch(temp, "^[A-Z]{2}[A-Z0-9]"))
                {
                    myString = Regex.Replace(temp, ".{4}", "$0 ").Trim();
                    if (String.IsNullOrEmpty(myString))
                    {
                        myString = value.ToString();
                    }
                }
            }

            return myString;
        }

    }
}
