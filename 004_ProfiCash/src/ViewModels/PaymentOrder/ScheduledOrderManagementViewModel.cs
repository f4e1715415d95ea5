/*
 * A view model for editing one standing payment order. InitFromModel loads the stored order and
 * fills the lookup lists: accounts, banks, payees, purposes, order types, frequencies, purpose
 * codes and mandates. It also reads bank parameters for the ordering bank, which decide which
 * fields stay editable and which frequencies are offered. Entries the order uses that are missing
 * from the stored lists are added in memory, so every saved value can still be shown and selected.
 * Save checks the input with CrossCheck, asks for a missing mandate date, then writes through the
 * DbContext record and rolls it back when the check fails. ConfirmClose routes unsaved changes to
 * Save or to that rollback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Mvvm;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Helpers;
using ProfiCash.Common.Resources;
using static ProfiCash.Common.SepaTools;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Models;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.PaymentOrder
{
    /// <summary>
    /// ViewModel für das Bearbeiten eines Daueraufträges
    /// </summary>
    [IoCRegistration(typeof(IScheduledOrderManagementViewModel), IoCInstantiationType.Transient)]
    public class ScheduledOrderManagementViewModel : BaseOrderManagementViewModel, IScheduledOrderManagementViewModel
    {
        /// <summary>
        /// Edit flags that InitFromModel overwrites from the bank's parameters. All start as true
        /// except the payee name and account, so when no parameters are found the payee stays
        /// locked and the other fields stay open.
        /// </summary>
        protected bool isReceiverNameEditable;
        protected bool isReceiverAccountEditable;
        protected bool isAmountEditable = true;
        protected bool isPurposeKeyEditable = true;
        protected bool isE2EEditable = true;
        protected bool isPurposeEditable = true;
        protected bool isPeriodicityEditable = true;
        protected bool isDayOfExecutionEditable = true;
        protected bool isBeginEditable = true;
        protected bool isEndEditable = true;
        protected bool isTurnusVisible = true;
        /// <summary>
        /// Text lists of allowed month and week intervals, taken from the bank parameters.
        /// FilterTurnusItems only runs substring checks on them, so an empty string removes every
        /// periodic frequency and keeps only the "e " entries.
        /// </summary>
        protected string turnusMonths = "";
        protected string turnusWeeks = "";
        
        private string selectedCustomerName;
        
        private string selectedCustomerIban;

        protected readonly IBankParameterService bankParameterService;
        
        public ScheduledOrderManagementViewModel(
            IPaymentOrderService paymentOrderService,
            IApplicantAccountService applicantAccountService,
            IBankService bankService)
            : base(paymentOrderService, applicantAccountService, bankService, Guid.NewGuid(), Captions.ScheduledOrderManagement_EDIT_ORDER,
                DevExpress.Xpf.LayoutControl.Dock.Right, System.Windows.Controls.Orientation.Horizontal)
        {
            // Services come from the IoC container here rather than through the constructor. Only
            // bankParameterService is kept in a field, because InitFromModel needs it later.
            bankParameterService = IoC.Get<IBankParameterService>();
            var settingsService = IoC.Get<ISettingsService>();

            var settings = settingsService.GetSettingsCurrentUser();
            // The customer-id setting also decides in CrossCheck whether the alias comes from
            // EAlias or simply copies the payee name.
            IsKndIdVisible = settings.IsCustomerIdEnabled();
        }

        /// <summary>
        /// Changing the debit/credit direction changes how the first due date is worked out, so
        /// that date is recalculated before the new direction takes effect.
        /// </summary>
        protected override void OnIsDebitChanging(bool newValue)
        {
            // update values calculated on is debit
            CalculateDebitBegin();
        }

        /// <summary>
        /// Copies the chosen mandate position into the order. A position whose Sequenz is 0 gives
        /// LS_Art 2, and any other Sequenz gives 0.
        /// </summary>
        protected override void OnSelectedPositionChanging(IPosition value)
        {
            if (value != null)
            {
                Dat_Mandat = value.Datum;
                LS_Art = (value.Sequenz == 0) ? 2 : 0;
            }
            else
            {
                // Without a position the mandate date falls back to DateTime.MinValue. Save and
                // CrossCheck treat that value as "no date".
                Dat_Mandat = DateTime.MinValue;
                LS_Art = 0;
            }
        }

        /// <summary>
        /// Each Is…Editable property stores its value through the base Set helper, and
        /// InitFromModel assigns them from the bank parameters.
        /// </summary>
        public bool IsReceiverNameEditable
        {
            get { return isReceiverNameEditable; }
            set { Set(ref isReceiverNameEditable, value); }
        }

        public bool IsReceiverAccountEditable
        {
            get { return isReceiverAccountEditable; }
            set { Set(ref isReceiverAccountEditable, value); }
        }

        public bool IsAmountEditable
        {
            get { return isAmountEditable; }
            set { Set(ref isAmountEditable, value); }
        }

        public bool IsPurposeKeyEditable
        {
            get { return isPurposeKeyEditable; }
            set { Set(ref isPurposeKeyEditable, value); }
        }

        public bool IsE2EEditable
        {
            get { return isE2EEditable; }
            set { Set(ref isE2EEditable, value); }
        }

        public bool IsPurposeEditable
        {
            get { return isPurposeEditable; }
            set { Set(ref isPurposeEditable, value); }
        }

        public bool IsPeriodicityEditable
        {
            get { return isPeriodicityEditable; }
            set { Set(ref isPeriodicityEditable, value); }
        }

        public bool IsDayOfExecutionEditable
        {
            get { return isDayOfExecutionEditable; }
            set { Set(ref isDayOfExecutionEditable, value); }
        }

        public bool IsBeginEditable
        {
            get { return isBeginEditable; }
            set { Set(ref isBeginEditable, value); }
        }

        public bool IsEndEditable
        {
            get { return isEndEditable; }
            set { Set(ref isEndEditable, value); }
        }

        /// <summary>
        /// Hidden by InitFromModel when the stored frequency key starts with "e". In that case the
        /// "e" entry is put at the top of TurnusItems instead.
        /// </summary>
        public bool IsTurnusVisible
        {
            get { return isTurnusVisible; }
            set { Set(ref isTurnusVisible, value); }
        }

        /// <summary>
        /// Used only as a filter source. Set these before FilterTurnusItems runs, which
        /// InitFromModel does by reading the bank parameters first.
        /// </summary>
        public string TurnusMonths
        {
            get { return turnusMonths; }
            set { Set(ref turnusMonths, value); }
        }

        public string TurnusWeeks
        {
            get { return turnusWeeks; }
            set { Set(ref turnusWeeks, value); }
        }

      

        /// <summary>
        /// A value typed by the user replaces the selected payee account. The account link is
        /// cleared so the name no longer belongs to a stored account, if an account is selected.
        /// </summary>
        public string SelectedCustomerName
        {
            // A name set locally takes priority. While the field is still null the name of the
            // selected payee/account entry is shown.
            get { return selectedCustomerName ?? SelectedCustomerAndAccountViewModel?.Name; }
            set
            {
                if (SelectedCustomerAndAccountViewModel != null)
                {
                    SelectedCustomerAndAccountViewModel.CustomerAccount = null;
                    SelectedCustomerAndAccountViewModel.Name = value;
                }
                Set(ref selectedCustomerName, value);
                // The typed value is also written to the model's Empname through DataStore, so the
                // order saves it whether or not a stored account is selected.
                DataStore.SetData(this, () => DataStore.Model.Empname, value);
            }
        }

        public string SelectedCustomerIban
        {
            // Same fallback as the name: a locally entered IBAN wins, otherwise the selected
            // entry's IBAN is used.
            get { return selectedCustomerIban ?? SelectedCustomerAndAccountViewModel?.Iban; }
            set
            {
                if (SelectedCustomerAndAccountViewModel != null)
                {
                    SelectedCustomerAndAccountViewModel.CustomerAccount = null;
                    SelectedCustomerAndAccountViewModel.Iban = value;
                }
                Set(ref selectedCustomerIban, value);
                // The typed IBAN goes into the model's EIBAN, the field CrossCheck and the account
                // matching in InitFromModel read.
                DataStore.SetData(this, () => DataStore.Model.EIBAN, value);
            }
        }

        #region Methoden

        /// <summary>
        /// Methode zum Initialisieren des ViewModels
        /// </summary>
        public override void InitFromModel(IPaymentOrder model)
        {
            base.InitFromModel(model);

            // Set right after the base initialisation. Later steps branch on this flag, for
            // example when choosing between the due-date calculation and the initial debit begin
            // date.
            InEditMode = true;

            // Remembers the begin date as loaded, before any later step can change it.
            storedBeginn = Beginn;

            // When an IBAN is present but no BIC, the BIC is taken from the IBAN breakdown. A
            // negative return from GetBlzKonto leaves EBIC empty.
            if (!string.IsNullOrEmpty(EIBAN) && string.IsNullOrEmpty(EBIC))
            {
                var blzKonto = new BlzKontoStruct();
                var returnValue = SepaTools.Instance.GetBlzKonto(DataStore.Model.EIBAN, ref blzKonto);
                if (returnValue >= 0)
                {
                    EBIC = blzKonto.BIC;
                }
            }

            // Ermitteln des zugehörigen HIKDNS für den aktuellen TxtSchl
            var bankCode = model.ABLZ;
            
            // A text key that is not a number is treated as 66. That is above 60, so it selects
            // the HICDNS branch below.
            var canConvert = byte.TryParse(model.TxtSchl, out var txtSchl);
            if (!canConvert)
            {
                txtSchl = 66;
            }

            // Keys above 60 use the HICDNS parameters and everything else uses HIDDNS. Key 60
            // itself therefore takes the HIDDNS branch, while IsDebit below only counts keys under
            // 60 as debits.
            if (txtSchl > 60)
            {
                if (bankParameterService.HasHICDNS(bankCode))
                {
                    // The date-range display is switched on only in this branch. The HIDDNS branch
                    // leaves it unchanged.
                    isDateRangeVisible = true;

                    var cdns = bankParameterService.ReadHICDNS(bankCode);

                    // Empfängername (im aktuellen Zeichensatz) kann/muss mit maximal ..
                    IsReceiverNameEditable = cdns.IsENameEditable;

                    // Empfängerkontonummmer+BLZ
                    IsReceiverAccountEditable = cdns.IsEKtoEditable;

                    // Kundenreferenz (SEPA)
                    IsPurposeKeyEditable = cdns.IsZweckEditable;

                    // KundenreferenzB (SEPA)
                    IsE2EEditable = cdns.IsZweckEditable;

                    // Verwendungszweck
                    IsPurposeEditable = cdns.IsZweckEditable;

                    // Betrag
                    IsAmountEditable = cdns.IsBetragEditable;

                    // Turnus-Art
                    IsPeriodicityEditable = cdns.IsTurnusEditable;

                    // Ausführungstag
                    IsDayOfExecutionEditable = cdns.IsDayOfExecutionEditable;

                    // Begin
                    IsBeginEditable = cdns.IsBeginEditable || cdns.IsDayOfExecutionEditable;

                    //Ende
                    IsEndEditable = cdns.IsEndEditable;

                    // These strings feed FilterTurnusItems further down, so they have to be
                    // assigned before the frequency list is built.
                    TurnusMonths = cdns.TurnusMonths;
                    TurnusWeeks = cdns.TurnusWeeks;
                }
            }
            else
            {
                if (bankParameterService.HasHIDDNS(bankCode))
                {
                    var cdns = bankParameterService.ReadHIDDNS(bankCode);

                    // Empfängername (im aktuellen Zeichensatz) kann/muss mit maximal ..
                    IsReceiverNameEditable = cdns.IsENameEditable;

                    // Empfängerkontonummmer+BLZ
                    IsReceiverAccountEditable = cdns.IsEKtoEditable;

                    // Verwendungszweck
                    IsPurposeEditable = cdns.IsZweckEditable;

                    // Kundenreferenz (SEPA)
                    IsPurposeKeyEditable = cdns.IsZweckEditable;

                    // KundenreferenzB (SEPA)
                    IsE2EEditable = cdns.IsZweckEditable;

                    // Betrag
                    IsAmountEditable = cdns.IsBetragEditable;

                    // Turnus-Art
                    IsPeriodicityEditable = cdns.IsTurnusEditable;

                    // Ausführungstag
                    IsDayOfExecutionEditable = cdns.IsDayOfExecutionEditable;

                    // Begin
                    IsBeginEditable = cdns.IsBeginEditable || cdns.IsDayOfExecutionEditable;

                    //Ende
                    IsEndEditable = cdns.IsEndEditable;

                    // If the bank has no HIDDNS entry the flags keep their defaults and both
                    // strings stay empty.
                    TurnusMonths = cdns.TurnusMonths;
                    TurnusWeeks = cdns.TurnusWeeks;
                }
            }

            // The DADEBUG lines only log the matching of customers, accounts and banks. They do
            // not change any state.
            Log.Debug($"DADEBUG: Init mit Customer-Daten: EAlias = '{model.EAlias}' - EBLZ = '{model.EBLZ}' - EIBAN = '{model.EIBAN}' - EKTO = '{model.EKtoNr}'");
            var purposeService = IoC.Get<IPurposeService>();
            var textService = IoC.Get<ITextService>();
            var customerAccountService = IoC.Get<ICustomerAccountService>();
            var customerService = IoC.Get<ICustomerService>();

            var bankList = new List<IBank>();
            // The payee's bank is looked up by its bank code. When none is stored, a placeholder
            // is added later through bankService.GetNew.
            var bank = bankService.GetByPK(model.EBLZ);
            if (bank != null)
            {
                Log.Debug($"DADEBUG: Bank gefunden: Name = '{bank.Name}' - BLZ = '{bank.BLZ}' - BIC = '{bank.BIC}'");
                bankList.Add(bank);
            }
            else
            {
                Log.Debug("$DADEBUG: keine Bank gefunden");
            }

            // Customers are searched by alias prefix. A prefix such as "Mül" can return several
            // customers, and the exact alias match is checked further down.
            var customers = customerService.GetCustomersStartingWith(model.EAlias, CustomerSearchType.Alias).ToList();
            // Accounts of all prefix-matched customers are collected into one flat list. Missing
            // accounts for this order are added to it below.
            var customerAccounts = customerAccountService.GetAccountsByAliases(customers.Select(x => x.Alias)).SelectMany(x => x.Value).ToList();
            Log.Debug($"DADEBUG: Anzahl Customer beginnend mit '{model.EAlias}': {customers.Count}");
            foreach (var customer in customers)
            {
                Log.Debug($"DADEBUG: Customer data: Alias = '{customer.Alias}'");
            }

            Log.Debug($"DADEBUG: Anzahl Customer-Accounts: {customerAccounts.Count}");
            foreach (var customerAccount in customerAccounts)
            {
                Log.Debug($"DADEBUG: Customer-Account data: Alias = '{customerAccount.Alias}' - IBAN = '{customerAccount.IBAN}' - KtoNr = '{customerAccount.KtoNr}' - BLZ = '{customerAccount.BLZ}'");
            }

            // The ApplicantAccounts, Purposes, References and OrderTypeList collections are
            // appended to with AddRange here, not replaced, unlike PurposeCodes, which uses
            // ReplaceRange.
            ApplicantAccounts.AddRange(GetApplicantAccounts());
            Purposes.AddRange(purposeService.GetPurposes().Select(x => x.Zweck));
            References.AddRange(purposeService.GetERefs().Select(x => x.Zweck));
            // Order types are the first seven text entries of this text group, minus the one keyed
            // "18". A key the order uses that is not among them is added later under "Check order
            // type".
            OrderTypeList.AddRange(textService.GetByNr(10100, 3000).Take(7).Where(x => x.KeyField != "18"));
            if (DataStore.Model.TxtSchl == null)
            {
                // A missing text key is set to "66" before it is used for matching, so the lookup
                // below and the Convert.ToInt32 call always get a value.
                DataStore.Model.TxtSchl = "66";
            }

            // Matches on the first two characters of the text entry's key. The entry with key
            // "66..." is chosen for TxtSchl "66".
            orderType = OrderTypeList.FirstOrDefault(x => x.KeyField.Substring(0, 2) == DataStore.Model.TxtSchl);
            // Keys below 60 are debits and set the mandate-related logic. The field label switches
            // between the payee and the payer caption.
            IsDebit = Convert.ToInt32(TxtSchl) < 60;

            if (!IsDebit)
            {
                ANLabeltext = Captions.Por_ZahlEmpfAccessKey;
            }
            else
            {
                ANLabeltext = Captions.Por_ZahlPflAccessKey;
            }

            // Befüllen der Verwendungszweckschlüssel
            var purposeCodeService = IoC.Get<IPurposeCodeService>();
            var purposeCodes = purposeCodeService.ReadAllowedPurposeCodes();
            // The allowed purpose codes replace the list completely. After that the order's own
            // code and the "none" entry are put in front of them.
            PurposeCodes.ReplaceRange(purposeCodes);

            // Wenn der Schlüssel unzulässig ist, Schlüssel dazu injizieren, damit er im aktuellen Datensatz erhalten bleibt
            if (!string.IsNullOrEmpty(PurpCode))
            {
                // A code the order already carries that is not in the allowed list is put first,
                // so the stored record keeps it instead of losing it on the next save.
                var code = purposeCodeService.GetPurposeCode(PurpCode);
                
                if (!PurposeCodes.Contains(code))
                {
                    PurposeCodes.Insert(0, code);
                }
            }

            var lszText = textService.GetNullObject(Captions.Por_VSchl_NT);
            // The null-object entry is inserted last at index 0, so it ends up above any injected
            // code.
            PurposeCodes.Insert(0, lszText);

            // Befüllen der Turnusschlüssel
            var allTurnusItems = textService.GetByNr(TurnusTextId, 5)
                .Where(x => !x.KeyField.StartsWith("n"));

            // Keys beginning with "n" have already been removed. Only keys accepted by the bank's
            // interval lists reach TurnusItems.
            allTurnusItems = FilterTurnusItems(allTurnusItems);

            // "e" keys stay out of the visible list. They are added only when the stored order
            // uses one.
            TurnusItems.AddRange(allTurnusItems.Where(x => !x.KeyField.StartsWith("e")));
            if (!string.IsNullOrEmpty(DataStore.Model.Turnus))
            {
                if (DataStore.Model.Turnus.StartsWith("e"))
                {
                    IsTurnusVisible = false;
                    // Only the first "e" entry after filtering is used. It goes to position 0 so
                    // the lookup on the next lines can find the stored key.
                    var eRun = allTurnusItems.Where(x => x.KeyField.StartsWith("e")).FirstOrDefault();
                    TurnusItems.Insert(0, eRun);
                }

                // The backing field is set and the change handler is called with false, instead of
                // going through the property.
                turnus = TurnusItems.FirstOrDefault(x => x.KeyField == DataStore.Model.Turnus);

                OnTurnusChanging(turnus?.KeyField, false);
            }
            else
            {
                IsTurnusVisible = true;

                if (TurnusItems.Any())
                {
                    // With no stored frequency the first offered entry is preselected. When the
                    // filter left nothing, no frequency is chosen.
                    turnus = TurnusItems.ElementAt(0);
                    OnTurnusChanging(turnus.KeyField, false);
                }
            }

            // Check customer and customer-account
            if (!string.IsNullOrEmpty(DataStore.Model.EAlias) && customers.All(x => x.Alias != DataStore.Model.EAlias))
            {
                Log.Debug($"DADEBUG: Kein Customer mit EAlias = '{DataStore.Model.EAlias}' - neuer Customer wird angelegt");
                // Jetzt einen neuen Kunden anlegen
                var customer = customerService.GetNew(DataStore.Model.EAlias);
                customer.Name = DataStore.Model.EAlias;
                customers.Add(customer);
            }
            else
            {
                Log.Debug("DADEBUG: Customer bereits in Datenbestand vorhanden - keine Neuanlage");
            }

            // The first of two ways to create a payee account. It applies when account number and
            // bank code are both non-zero and no account matches alias, number and bank code.
            if (!string.IsNullOrEmpty(DataStore.Model.EAlias) &&
                DataStore.Model.EKtoNr != 0 &&
                DataStore.Model.EBLZ != 0 &&
                !customerAccounts.Any(x => x.Alias == DataStore.Model.EAlias && x.KtoNr == DataStore.Model.EKtoNr && x.BLZ == DataStore.Model.EBLZ))
            {
                Log.Debug($"DADEBUG: Kein CustomerAccount mit EAlias = '{DataStore.Model.EAlias}' - EKtoNr = '{DataStore.Model.EKtoNr}' - EBLZ = '{DataStore.Model.EBLZ}' - neue CustomerAccount wird angelegt");
                var newCustomerAccount = customerAccountService.GetNew(DataStore.Model.EAlias, DataStore.Model.EKtoNr, DataStore.Model.EBLZ);
                if (!string.IsNullOrEmpty(DataStore.Model.EIBAN))
                {
                    Log.Debug($"DADEBUG: Setze EIBAN für neuen CustomerAccount: '{DataStore.Model.EIBAN}'");
                    newCustomerAccount.IBAN = DataStore.Model.EIBAN;
                    var blzKonto = new BlzKontoStruct();
                    // The SWIFT code is filled only when the IBAN can be broken down. A negative
                    // return leaves it unset.
                    var returnValue = SepaTools.Instance.GetBlzKonto(DataStore.Model.EIBAN, ref blzKonto);
                    if (returnValue >= 0)
                    {
                        newCustomerAccount.Swift = blzKonto.BIC;
                    }
                }

                customerAccounts.Add(newCustomerAccount);
            }
            else
            {
                Log.Debug("DADEBUG: Kein CustomerAccount via KtoNr/BLZ angelegt:");
                Log.Debug($"DADEBUG:    EAlias null oder empty: {string.IsNullOrEmpty(DataStore.Model.EAlias)}");
                Log.Debug($"DADEBUG:    EKtoNr: '{DataStore.Model.EKtoNr}'");
                Log.Debug($"DADEBUG:    EBLZ: '{DataStore.Model.EBLZ}'");
            }

            // The second way covers IBAN-only payees, where the account number is 0. The match is
            // then made on alias and IBAN.
            if (!string.IsNullOrEmpty(DataStore.Model.EAlias) &&
                !string.IsNullOrEmpty(DataStore.Model.EIBAN) &&
                DataStore.Model.EKtoNr == 0 &&
                !customerAccounts.Any(x => x.Alias == DataStore.Model.EAlias && x.IBAN == DataStore.Model.EIBAN))
            {
                Log.Debug($"DADEBUG: Kein CustomerAccount mit EAlias = '{DataStore.Model.EAlias}' - EIBAN = '{DataStore.Model.EIBAN}' - neue CustomerAccount wird angelegt");
                var newCustomerAccount = customerAccountService.GetNewByIban(DataStore.Model.EAlias, DataStore.Model.EIBAN);
                var blzKonto = new BlzKontoStruct();
                var returnValue = SepaTools.Instance.GetBlzKonto(DataStore.Model.EIBAN, ref blzKonto);
                if (returnValue >= 0)
                {
                    newCustomerAccount.Swift = blzKonto.BIC;
                }

                customerAccounts.Add(newCustomerAccount);
            }
            else
            {
                Log.Debug("DADEBUG: Kein CustomerAccount via IBAN angelegt:");
                Log.Debug($"DADEBUG:    EktoNr: {DataStore.Model.EKtoNr}");
                Log.Debug($"DADEBUG:    EAlias null oder empty: {string.IsNullOrEmpty(DataStore.Model.EAlias)}");
                Log.Debug($"DADEBUG:    EIBAN null oder empty: {string.IsNullOrEmpty(DataStore.Model.EIBAN)}");
            }

            // Placeholder banks are added for the ordering and payee bank codes unless the code is
            // -1 or already in the list. This gives every account entry a bank to resolve.
            if (DataStore.Model.ABLZ != -1 && bankList.All(x => x.BLZ != DataStore.Model.ABLZ))
            {
                bankList.Add(bankService.GetNew(DataStore.Model.ABLZ));
            }

            if (DataStore.Model.EBLZ != -1 && bankList.All(x => x.BLZ != DataStore.Model.EBLZ))
            {
                Log.Debug($"DADEBUG: Erstelle neue Bank mit EBLZ = '{DataStore.Model.EBLZ}'");
                bankList.Add(bankService.GetNew(DataStore.Model.EBLZ));
            }
            else
            {
                Log.Debug("DADEBUG: Keine Bank erstellt, da bereits vorhanden");
            }

            // Builds the combined payee/account entries from the three lists. The stored payee is
            // then selected only if alias, IBAN, account number and bank code all match.
            InitCustomerAndAccountViewModels(customers, customerAccounts, bankList);
            Log.Debug($"DADEBUG: Anzahl Customer account viewmodels: {CustomerAndAccountViewModels.Count}");
            Log.Debug("DADEBUG: Gefundene Customer accounts:");
            foreach (var vm in CustomerAndAccountViewModels)
            {
                Log.Debug($"DADEBUG:    Alias = '{vm.Alias}' - IBAN = '{vm.Iban}' - KtoNr = '{vm.KtoNr}' - BLZ = '{vm.Blz}'");
            }
            var count = CustomerAndAccountViewModels.Count(x => x.Alias == DataStore.Model.EAlias && x.Iban == DataStore.Model.EIBAN && x.KtoNr == DataStore.Model.EKtoNr && x.Blz == DataStore.Model.EBLZ);
            Log.Debug($"DADEBUG: Treffer mit EALIAS = '{DataStore.Model.EAlias}' - EIBAN = '{DataStore.Model.EIBAN}' - EKtoNr = '{DataStore.Model.EKtoNr}' - EBLZ = '{DataStore.Model.EBLZ}': {count}");
            SelectedCustomerAndAccountViewModel = CustomerAndAccountViewModels.FirstOrDefault(x => x.Alias == DataStore.Model.EAlias && x.Iban == DataStore.Model.EIBAN && x.KtoNr == DataStore.Model.EKtoNr && x.Blz == DataStore.Model.EBLZ);

            if (SelectedCustomerAndAccountViewModel != null)
            {
                Log.Debug($"DADEBUG: Selektierter Customer mit Alias = '{SelectedCustomerAndAccountViewModel.Alias}' - IBAN = '{SelectedCustomerAndAccountViewModel.Iban}' - KtoNr = '{SelectedCustomerAndAccountViewModel.KtoNr}' - BLZ = '{SelectedCustomerAndAccountViewModel.Blz}'");
            }
            else
            {
                Log.Debug("DADEBUG: Selektierter Customer = NULL");
            }

            if (!InEditMode)
            {
                DataStore.Model.EIBAN = null;
            }

            // The change handler is called directly so the dependent state is set up even though
            // the selection came from a direct assignment.
            OnSelectedCustomerAndAccountViewModelChanged(SelectedCustomerAndAccountViewModel);

            // Check applicant account
            if (!string.IsNullOrEmpty(DataStore.Model.AAlias) && DataStore.Model.AKtoNr != -1 && DataStore.Model.ABLZ != -1)
            {
                if (!ApplicantAccounts.Any(x => x.Alias == DataStore.Model.AAlias && x.KtoNr == DataStore.Model.AKtoNr && x.BLZ == DataStore.Model.ABLZ))
                {
                    var newApplicantAccount = applicantAccountService.GetNew(DataStore.Model.AAlias, DataStore.Model.AKtoNr, DataStore.Model.ABLZ);
                    ApplicantAccounts.Add(newApplicantAccount);
                    // An account not in the list is created and added. As with the frequency, the
                    // backing field is set and the change hook is called directly.
                    aAccount = newApplicantAccount;
                    OnAAccountChanging(newApplicantAccount);
                }
                else
                {
                    var account = ApplicantAccounts.FirstOrDefault(x => x.Alias == DataStore.Model.AAlias && x.KtoNr == DataStore.Model.AKtoNr && x.BLZ == DataStore.Model.ABLZ);
                    aAccount = account;
                    OnAAccountChanging(account);
                }

                // Works because a bank for ABLZ was added to bankList above if none was stored.
                ABank = bankList.FirstOrDefault(x => x.BLZ == DataStore.Model.ABLZ);
            }


            // Check order type
            if (!string.IsNullOrEmpty(DataStore.Model.TxtSchl) && OrderTypeList.All(x => x.KeyField != DataStore.Model.TxtSchl))
            {
                OrderTypeList.Add(textService.GetNew(DataStore.Model.TxtSchl));
                orderType = OrderTypeList.Last();
            }

            // Check reference
            if (!string.IsNullOrEmpty(DataStore.Model.Ref_Auftr) && references.All(x => x != DataStore.Model.Ref_Auftr))
            {
                references.Add(DataStore.Model.Ref_Auftr);
                Ref_Auftr = references.Last();
            }

            // Check purpose1
            if (!string.IsNullOrEmpty(DataStore.Model.Zweck1) && purposes.All(x => x != DataStore.Model.Zweck1))
            {
                purposes.Add(DataStore.Model.Zweck1);
                Zweck1 = purposes.Last();
            }

            // Check purpose2
            if (!string.IsNullOrEmpty(DataStore.Model.Zweck2) && purposes.All(x => x != DataStore.Model.Zweck2))
            {
                purposes.Add(DataStore.Model.Zweck2);
                Zweck2 = purposes.Last();
            }

            // Check purpose3
            if (!string.IsNullOrEmpty(DataStore.Model.Zweck3) && purposes.All(x => x != DataStore.Model.Zweck3))
            {
                purposes.Add(DataStore.Model.Zweck3);
                Zweck3 = purposes.Last();
            }

            // Check purpose4
            if (!string.IsNullOrEmpty(DataStore.Model.Zweck4) && purposes.All(x => x != DataStore.Model.Zweck4))
            {
                purposes.Add(DataStore.Model.Zweck4);
                Zweck4 = purposes.Last();
            }

            // Mandates are loaded after the payee is resolved, because they are looked up by the
            // model's alias, bank code, account number and IBAN.
            fillCustomerMandats(customerAccountService);

            // An order not in edit mode gets its initial debit begin date. An edited order has its
            // due date recalculated with a blank mode character.
            if (!inEditMode)
            {
                CalculateDebitBegin();
            }
            else
            {
                CalcDueDate(' ');
            }

            // Called last, once every model value above has been adjusted.
            InitializeDataStore();
        }

        /// <summary>
        /// Keeps a frequency only when the bank's interval lists allow it. Key "01" needs "12" in
        /// TurnusMonths, "12" needs "01", and key "26" or "52" needs "02" or "01" in TurnusWeeks.
        /// Any other two-character key is dropped.
        /// </summary>
        private IEnumerable<IText> FilterTurnusItems(IEnumerable<IText> allTurnusItems)
        {
            var collectedTurnusItems = new List<IText>();

            foreach (var item in allTurnusItems)
            {
                switch (item.KeyField.Substring(0, 2))
                {
                    // Entries whose key starts with "e " are always kept, whatever the bank's
                    // lists say.
                    case "e ":  //als echter Schlüsselwert hinzugefügt
                        collectedTurnusItems.Add(item);
                        break;
                    case "01":
                        if (!TurnusMonths.Contains("12")) continue;
                        collectedTurnusItems.Add(item);
                        break;
                    case "02":
                        if (!TurnusMonths.Contains("06")) continue;
                        collectedTurnusItems.Add(item);
                        break;
                    case "03":
                        if (!TurnusMonths.Contains("04")) continue;
                        collectedTurnusItems.Add(item);
                        break;
                    case "04":
                        if (!TurnusMonths.Contains("03")) continue;
                        collectedTurnusItems.Add(item);
                        break;
                    case "06":
                        if (!TurnusMonths.Contains("02")) continue;
                        collectedTurnusItems.Add(item);
                        break;
                    case "12":
                        if (!TurnusMonths.Contains("01")) continue;
                        collectedTurnusItems.Add(item);
                        break;
                    case "26":
                        if (!TurnusWeeks.Contains("02")) continue;
                        collectedTurnusItems.Add(item);
                        break;
                    case "52":
                        if (TurnusWeeks.Contains("01"))
                            collectedTurnusItems.Add(item);
                        break;
                }
            }

            return collectedTurnusItems;
        }

        /// <summary>
        /// Rebuilds Positions from the mandates of the stored payee account and always leaves one
        /// entry selected.
        /// </summary>
        private void fillCustomerMandats(ICustomerAccountService customerAccountService)
        {
            Positions.Clear();
            var customerAccount = customerAccountService.GetByPK(DataStore.Model.EAlias, DataStore.Model.EBLZ, DataStore.Model.EKtoNr, DataStore.Model.EIBAN);
            if (customerAccount != null)
            {
                var positionService = IoC.Get<IPositionService>();
                // Positions are read only when the payee account exists in storage. A new or
                // unmatched account starts with no stored mandates.
                var positions = positionService.GetPositionsByAliasAndAccount(customerAccount.Alias, customerAccount.BLZ, customerAccount.KtoNr, customerAccount.IBAN).ToList();
                Positions.AddRange(positions);
            }

            //Check Position
            if (!string.IsNullOrEmpty(DataStore.Model.Ref_Mandat))
            {
                // Reference and date together identify a mandate, and at most one position may
                // share both for the SingleOrDefault calls to succeed. A stored mandate that was
                // not found is added as a placeholder so it stays selected.
                if (Positions.SingleOrDefault(x => x.Referenz == DataStore.Model.Ref_Mandat && x.Datum == DataStore.Model.Dat_Mandat) == null)
                {
                    //this situation occurs when a positive mandate and a negativ mandat to the same creditor are both selected.
                    //in this case, the second (negative) mandat will be displayed again, when the stored (positive) mandat is reloaded
                    var newPosition = getEmptyPosition();
                    newPosition.Referenz = DataStore.Model.Ref_Mandat;
                    newPosition.Datum = DataStore.Model.Dat_Mandat;
                    Positions.Add(newPosition);
                }
                selectedPosition = Positions.SingleOrDefault(x => x.Referenz == DataStore.Model.Ref_Mandat && x.Datum == DataStore.Model.Dat_Mandat);
            }
            else
            {
                // Neues , leeres Mandat erzeugen (im Speicher - für die Neuanlage eines Auftrag):
                var newPosition = getEmptyPosition();
                // A new order gets a blank in-memory mandate, found again by its empty reference
                // and DateTime.MinValue date.
                Positions.Add(newPosition);

                selectedPosition = Positions.SingleOrDefault(x => x.Referenz == string.Empty && x.Datum == DateTime.MinValue);
            }
        }

        /// <summary>
        /// Every text field is empty, every number is 0 and every date is DateTime.MinValue. That
        /// is exactly the pattern the blank-mandate lookup above matches on.
        /// </summary>
        private IPosition getEmptyPosition()
        {
            var newPosition = new Position
            {
                Alias = string.Empty,
                BLZ = 0,
                KtoNr = 0,
                IBAN = string.Empty,
                Referenz = string.Empty,
                Datum = DateTime.MinValue,
                Nr = 0,
                Name = string.Empty,
                Sequenz = 0,
                LS_Typ = 0,
                Nutzung = DateTime.MinValue,
                SEPA_LS_ID = string.Empty,
                Zuordnung = string.Empty,
                A_Referenz = string.Empty,
                A_LS_ID = string.Empty,
                A_Name = string.Empty,
                A_IBAN = string.Empty,
                A_BIC = string.Empty,
                Chg_Datum = DateTime.MinValue,
                abweichKnd = string.Empty
            };

            return newPosition;
        }

        /// <summary>
        /// Prüft die übergebenen Viewmodel-Werte auf Gültigkeit
        /// </summary>
        /// <returns>true wenn fehlerhaft <br />
        /// false wenn fehlerfrei</returns>
        protected bool CrossCheck()
        {
            var errors = IoC.Get<IErrorsAndWarningsViewModel>();

            // The typed name wins over the selected entry's name. Without a visible customer id
            // the alias is the same as the name.
            var name = EName ?? SelectedCustomerAndAccountViewModel?.Name;

            var alias = name;

            if (IsKndIdVisible)
            {
                alias = EAlias ?? SelectedCustomerAndAccountViewModel?.Alias;
            }

            // The alias is written to the model before any error is checked, so it is updated even
            // when validation fails.
            DataStore.Model.EAlias = alias;

            if (AKtoNr == 0)
            {
                errors.AddError("AKtoNr", Captions.Por_AKtoNrError);
            }
            
            if (string.IsNullOrEmpty(name))
            {
                errors.AddError("EName", Captions.Por_ENameError);
            }

            // A missing alias is reported with the same caption as a missing name.
            if (string.IsNullOrEmpty(alias))
            {
                errors.AddError("EAlias", Captions.Por_ENameError);
            }

            // Either an IBAN or a non-zero account number is required. An IBAN-only payee passes
            // with EKtoNr 0.
            if (string.IsNullOrEmpty(EIBAN) && (EKtoNr == 0 || EKtoNr == null))
            {
                errors.AddError("EIBAN", Captions.Por_EKtoNrError);
            }

            if (Betrag <= 0.0m)
            {
                errors.AddError("Betrag", Captions.Por_BetragError);
            }

            if (Beginn == DateTime.MinValue)
            {
                errors.AddError("Beginn", Captions.Por_faelligError);
            }

            // An end date of MinValue means open-ended. Otherwise the begin date must be strictly
            // before the end, so equal dates are rejected.
            if (Ende != DateTime.MinValue && Beginn >= Ende)
            {
                errors.AddError("Beginn", Captions.Por_BeginnError);
            }

            if (IsDebit && string.IsNullOrEmpty(Ref_Mandat))
            {
                errors.AddError("Ref_Mandat", Captions.Por_RefMandatError);
            }

            // All errors are collected first and shown together in one modal dialog.
            if (!errors.IsEmpty())
            {
                errors.ShowModal();
            }

            // Returns true on failure: either the view model's own validation errors or those
            // added above.
            return HasErrors || errors.HasErrors();
        }

        
        /// <summary>
        /// The database context the order is written to. Save writes nothing while it is null.
        /// </summary>
        public IDbContext DbContext { get; set; }
        
        /// <summary>
        /// Set when ConfirmClose discards changes and restores the record.
        /// </summary>
        public bool AbortSave { get; set; } = false;

        /// <summary>
        /// Speichert die Änderungen
        /// </summary>
        public override bool Save(bool closeAfterSave = true)
        {
            // Without changes nothing is validated or written. The window is only closed if
            // requested.
            if (HasChanges)
            {
                // Brutto is copied from Betrag before the checks, so the amount saved always
                // equals it.
                DataStore.Model.Brutto = DataStore.Model.Betrag;

                if (CrossCheck())
                {
                    return false;
                }

                // A debit with a mandate reference but no mandate date needs a date picked in a
                // dialog. Cancelling, or confirming without a date, ends the save with false.
                if (IsDebit
                    && !string.IsNullOrEmpty(Ref_Mandat)
                    && Dat_Mandat == DateTime.MinValue)
                {
                    // dbmodul 47 will ask if there is no date for eMandat:
                    var dateSelectionViewModel = IoC.Get<IDatePickerControlViewModel>();
                        dateSelectionViewModel.Description = Captions.MandateDate_Selection_Description; 
                        dateSelectionViewModel.Label = Captions.MandateDate_Selection_Label;

                    var okButton = new UICommand(MessageBoxResult.OK, Captions.OkCaption, dateSelectionViewModel.OkCommand, true, false);

                    var cancelButton = new UICommand(MessageBoxResult.Cancel, Captions.CancelCaption, dateSelectionViewModel.CancelCommand, false, true);

                    var result = IoC.Get<IMainWindowViewModel>().ShowDialog(new List<UICommand> {okButton, cancelButton}, Captions.MandateDate_Selection_Title, dateSelectionViewModel);

                    if (result == MessageBoxResult.Cancel || !dateSelectionViewModel.SelectedValue.HasValue)
                    {
                        return false;
                    }

                    var selectedDate = dateSelectionViewModel.SelectedValue.Value;

                    // ... set the date for selected position
                    Dat_Mandat = selectedDate;
                }

                if (DbContext != null)
                {
                    // use the name as fallback if alias is not present
                    var alias = SelectedCustomerAndAccountViewModel?.Alias ?? DataStore.Model.EAlias;
                    // When no alias is found on the selected entry or the model, the entry's name
                    // is used as the alias.
                    if (string.IsNullOrEmpty(alias))
                    {
                        alias = SelectedCustomerAndAccountViewModel?.Name;
                    }
                    DataStore.Model.EAlias = alias;

                    // The current record is saved first so restoreAuftragRecord can bring it back
                    // if the check after the write fails.
                    DbContext.dbNat.saveAuftragRecord(DbContext.window);

                    var servicePaymentOrder = IoC.Get<IPaymentOrderService>();
                    servicePaymentOrder.WriteToContext(DbContext, DataStore.Model);

                    // Only a result of 1 counts as passing. Any other value restores the saved
                    // record and returns false.
                    var checkResult = DbContext.dbNat.dlg_pruef_(DbContext.window);
                    if (checkResult == 1)
                    {
                        // The dirty flag is cleared and the saved event raised only when the
                        // customer account was also stored. Otherwise an update error is shown and
                        // the method still returns true.
                        if (SaveKundeKonto(false))
                        {
                            DataStore.IsDirty = false;
                            RaiseSavedEvent();

                            if (closeAfterSave)
                            {
                                Close();
                            }
                        }
                        else
                        {
                            IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                        }
                    }
                    else
                    {
                        DbContext.dbNat.restoreAuftragRecord(DbContext.window);
                        return false;
                    }
                }
            }
            else if (closeAfterSave)
            {
                Close();
            }

            return true;
        }

        /// <summary>
        /// Returns whether closing may go on. Yes delegates to Save without closing, No restores
        /// the record and sets AbortSave, and Cancel returns false.
        /// </summary>
        public override bool ConfirmClose()
        {
            var vm = IoC.Get<IMainWindowViewModel>();

            var choice = MessageBoxResult.None;

            // Without a main window view model, or without changes, the choice stays None and
            // closing is allowed.
            if (vm != null)
            {
                // Ungespeicherte Änderungen vorhanden?
                if (HasChanges)
                {
                    // Nachfragen ...
                    choice = vm.ShowSaveMessage();

                    // Abspeichern?
                    if (MessageBoxResult.Yes == choice)
                    {
                        // ... wenn gewünscht, erst speichern ...
                        return Save(closeAfterSave: false);
                    }

                    // restore DataStore data:
                    if (MessageBoxResult.No == choice)
                    {
                        DbContext.dbNat.restoreAuftragRecord(DbContext.window);
                        AbortSave = true;
                    }
                }
            }

            return choice != MessageBoxResult.Cancel;
        }

        #endregion Methoden
    }
}
