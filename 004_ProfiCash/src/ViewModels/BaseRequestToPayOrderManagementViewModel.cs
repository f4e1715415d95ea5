/*
 * An abstract editing view-model for one request-to-pay record held in DataStore.Model, with each
 * stored field exposed as a bindable property. Payee details come from a customer search.
 * SearchCustomer loads customers, their accounts and their banks off the UI thread, and
 * InitCustomerAndAccountViewModels joins them into selectable rows. Choosing a row copies its
 * IBAN, account number, BIC, BLZ and name into the payee fields. Setting ZIBAN or ZBIC starts
 * further lookups that can re-select a row, copy account data and fill BankName. Saving is left to
 * subclasses, and both save and delete announce a "list" change for IRequestToPay on the global
 * change registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.LayoutControl;
using Dock = DevExpress.Xpf.LayoutControl.Dock;
using ProfiCash.Common;
using System.Windows.Input;
using System.Collections.ObjectModel;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Models;
using ProfiCash.ViewModels.Base;
using Enumerable = System.Linq.Enumerable;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Subclasses supply Save and may override LoadData, the search hooks and the IBAN/BIC
    /// reactions; this class keeps the shared field bindings, the commands and the customer lookup.
    /// </summary>
    public abstract class BaseRequestToPayOrderManagementViewModel : DockingViewModel<IRequestToPay>,
        IBaseRequestToPayOrderManagementViewModel, ILoadDataViewModel
    {
        /// <summary>
        /// Backing fields for values that are not part of the model: the bank name shown for the
        /// payee BIC, the payee name, the payee BIC and the new-customer flag.
        /// </summary>
        protected string bankName;
        protected string zName;
        protected string zBIC;
        protected bool isNewCustomer;

        /// <summary>
        /// Both hold a customer/account row. The second is the selection bound to the user; the
        /// first is written by the selection handler without notification and is then read by
        /// OnEIBANChanging.
        /// </summary>
        protected ICustomerAndAccountViewModel selectedCustomerAccountAndBankViewModel;
        protected ICustomerAndAccountViewModel selectedCustomerAndAccountViewModel;
        protected string selectedZahlart;
        /// <summary>
        /// Maps each payment-type key to its display caption. ZahlartList-style UI values are
        /// captions, and OnZahlartChanged searches this table in reverse to store the key in
        /// Zahlart.
        /// </summary>
        protected Dictionary<string, string> zahlartLookup = new Dictionary<string, string>()
        {
            {"CRP", Captions.RTP_ZahlArt_CRP},
            {"ITP", Captions.RTP_ZahlArt_ITP},
            {"TRF", Captions.RTP_ZahlArt_TRF},
            {"INST", Captions.RTP_ZahlArt_INST}
        };

        protected const int VerwendungsschluesselTextId = 10200;
        protected bool showCustomerLoadingPanel;
        protected ObservableRangeCollection<ICustomerAndAccountViewModel> customerAndAccounts;
        protected ObservableCollection<ICustomerAndAccountViewModel> customerAccounts;
        protected ObservableRangeCollection<string> applicantAccountCategories;
        protected ObservableRangeCollection<IApplicantAccount> applicantAccounts;
        protected ObservableRangeCollection<string> zahlartList;
        protected ObservableRangeCollection<string> references;
        protected ObservableRangeCollection<string> purposes;
        protected DateTime storedBeginn;

        /// <summary>
        /// Every model-backed property below follows one pattern. The getter returns null when
        /// there is no model. The setter ignores the write when the model is null or the value is
        /// equal (by object.Equals), and otherwise writes through DataStore.SetData with an
        /// expression naming the model member.
        /// </summary>
        [Required, MaxLength(10)]
        public long? LfdNr
        {
            get { return DataStore.Model?.LfdNr; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.LfdNr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LfdNr, value);
                }
            }
        }

        [MaxLength(35)]
        public string AAlias
        {
            get { return DataStore.Model?.AAlias; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.AAlias, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AAlias, value);
                }
            }
        }

        [MaxLength(8)]
        public int? ABLZ
        {
            get { return DataStore.Model?.ABLZ; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ABLZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ABLZ, value);
                }
            }
        }

        [MaxLength(10)]
        public long? AKtoNr
        {
            get { return DataStore.Model?.AKtoNr; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.AKtoNr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AKtoNr, value);
                }
            }
        }

        [MaxLength(35)]
        public string ZAlias
        {
            get { return DataStore.Model?.ZAlias; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ZAlias, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ZAlias, value);
                }
            }
        }

        /// <summary>
        /// Unlike most model-backed setters, this one also raises PropertyChanged for itself
        /// directly after SetData.
        /// </summary>
        [MaxLength(8)]
        public int? ZBLZ
        {
            get { return DataStore.Model?.ZBLZ; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ZBLZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ZBLZ, value);
                    RaisePropertyChanged(() => ZBLZ);
                }
            }
        }

        [MaxLength(10)]
        public long? ZKtoNr
        {
            get { return DataStore.Model?.ZKtoNr; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ZKtoNr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ZKtoNr, value);
                    RaisePropertyChanged(() => ZKtoNr);
                }
            }
        }

        /// <summary>
        /// After storing the value and notifying, this runs OnEIBANChanging. That handler can
        /// change SelectedCustomerAndAccountViewModel, ZBLZ, ZKtoNr, ZBIC and BankName in turn.
        /// </summary>
        [MaxLength(35)]
        public string ZIBAN
        {
            get { return DataStore.Model?.ZIBAN; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ZIBAN, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ZIBAN, value);
                    RaisePropertyChanged(() => ZIBAN);
                    OnEIBANChanging(value);
                }
            }
        }

        [MaxLength(3)]
        public string WKZ
        {
            get { return DataStore.Model?.WKZ; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.WKZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.WKZ, value);
                }
            }
        }

        [MaxLength(12, 2)]
        public decimal? Betrag
        {
            get { return DataStore.Model?.Betrag; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Betrag, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Betrag, value);
                }
            }
        }

        [MaxLength(32)]
        public string E2e_ref
        {
            get { return DataStore.Model?.E2e_ref; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.E2e_ref, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.E2e_ref, value);
                }
            }
        }

        [MaxLength(35)]
        public string Zweck1
        {
            get { return DataStore.Model?.Zweck1; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Zweck1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck1, value);
                }
            }
        }

        [MaxLength(35)]
        public string Zweck2
        {
            get { return DataStore.Model?.Zweck2; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Zweck2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck2, value);
                }
            }
        }

        [MaxLength(35)]
        public string Zweck3
        {
            get { return DataStore.Model?.Zweck3; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Zweck3, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck3, value);
                }
            }
        }

        [MaxLength(35)]
        public string Zweck4
        {
            get { return DataStore.Model?.Zweck4; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Zweck4, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck4, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? Abldat
        {
            get { return DataStore.Model?.Abldat; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Abldat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Abldat, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? Zahldat
        {
            get { return DataStore.Model?.Zahldat; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Zahldat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zahldat, value);
                }
            }
        }

        [MaxLength(35)]
        public string Belegname
        {
            get { return DataStore.Model?.Belegname; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Belegname, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Belegname, value);
                }
            }
        }

        [MaxLength(260)]
        public string Belegpath
        {
            get { return DataStore.Model?.Belegpath; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Belegpath, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Belegpath, value);
                }
            }
        }

        /// <summary>
        /// This flag and the next two are toggled through ChangeCheckboxCommand as well as by
        /// direct binding; a null value is left null by the toggle.
        /// </summary>
        [MaxLength(1)]
        public bool? Anfbeleg
        {
            get { return DataStore.Model?.Anfbeleg; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Anfbeleg, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Anfbeleg, value);
                }
            }
        }

        [MaxLength(1)]
        public bool? Aendbetr
        {
            get { return DataStore.Model?.Aendbetr; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Aendbetr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Aendbetr, value);
                }
            }
        }

        [MaxLength(1)]
        public bool? Aenddatum
        {
            get { return DataStore.Model?.Aenddatum; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Aenddatum, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Aenddatum, value);
                }
            }
        }

        /// <summary>
        /// Holds the key form of the payment type (such as "CRP"), not the caption; it is normally
        /// written by OnZahlartChanged from SelectedZahlart.
        /// </summary>
        [MaxLength(15)]
        public string Zahlart
        {
            get { return DataStore.Model?.Zahlart; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Zahlart, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zahlart, value);
                }
            }
        }

        /// <summary>
        /// Only the class and subclasses set this: from the BIC lookup in OnZBICChanging or from
        /// the selected row in OnEIBANChanging.
        /// </summary>
        public string BankName
        {
            get { return bankName; }
            protected set
            {
                if (bankName != value)
                {
                    bankName = value;
                    RaisePropertyChanged(() => BankName);
                }
            }
        }

        public string ZName
        {
            get { return zName; }
            set { Set(ref zName, value, "ZName"); }
        }

        /// <summary>
        /// Kept in a field rather than the model; a changed value runs OnZBICChanging, which
        /// recomputes BankName from it.
        /// </summary>
        public string ZBIC
        {
            get { return zBIC; }
            set
            {
                if (!Equals(zBIC, value))
                {
                    zBIC = value;
                    RaisePropertyChanged(() => ZBIC);
                    OnZBICChanging(value);
                }
            }
        }

        public bool IsNewCustomer
        {
            get { return isNewCustomer; }
            set { Set(ref isNewCustomer, value, "IsNewCustomer"); }
        }

        /// <summary>
        /// Injected through the constructor, but it stays publicly settable; Refresh and
        /// ExecuteDeleteCommand call it.
        /// </summary>
        public IRequestToPayService requestToPayService { get; set; }

        /// <summary>
        /// Serves as the CanExecute condition of DeleteCommand.
        /// </summary>
        public bool InEditMode { get; set; }

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is unchanged, because
        /// there is no equality check.
        /// </summary>
        public ICustomerAndAccountViewModel SelectedCustomerAccountAndBankViewModel
        {
            get { return selectedCustomerAccountAndBankViewModel; }
            set
            {
                selectedCustomerAccountAndBankViewModel = value;
                RaisePropertyChanged(() => SelectedCustomerAccountAndBankViewModel);
            }
        }

        /// <summary>
        /// The change handler runs only when Set reports a real change and the view-model is not
        /// destroyed. The handler's own pending flag stops nested runs caused by its field updates.
        /// </summary>
        public ICustomerAndAccountViewModel SelectedCustomerAndAccountViewModel
        {
            get { return selectedCustomerAndAccountViewModel; }
            set
            {
                if (Set(ref selectedCustomerAndAccountViewModel, value, "SelectedCustomerAndAccountViewModel") && !IsDestroyed)
                {
                    OnSelectedCustomerAndAccountViewModelChanged(value);
                }
            }
        }

        /// <summary>
        /// Expects a caption from zahlartLookup; OnZahlartChanged turns it into the key stored in
        /// Zahlart.
        /// </summary>
        public string SelectedZahlart
        {
            get { return selectedZahlart; }
            set
            {
                if (Set(ref selectedZahlart, value, "SelectedZahlart") && !IsDestroyed)
                {
                    OnZahlartChanged(value);
                }
            }
        }

        /// <summary>
        /// The popup widths are loaded from application settings in the constructor, and the
        /// minimums default to 500 and 450.
        /// </summary>
        public double CustomerAndAccountGridPopupWidth { get; set; }

        public double CustomerAndAccountGridPopupMinWidth { get; set; } = 500;

        public double AccountGridPopupWidth { get; set; }

        public double AccountGridPopupMinWidth { get; set; } = 450;

        public bool ShowCustomerLoadingPanel
        {
            get { return showCustomerLoadingPanel; }
            set
            {
                if (showCustomerLoadingPanel != value)
                {
                    showCustomerLoadingPanel = value;
                    RaisePropertyChanged(() => ShowCustomerLoadingPanel);
                }
            }
        }

        /// <summary>
        /// Each of these collections is created on first access, so bindings never see null. This
        /// one is refilled by InitCustomerAndAccountViewModels and may have NewCustomerAndAccount
        /// inserted at its top.
        /// </summary>
        public ObservableRangeCollection<ICustomerAndAccountViewModel> CustomerAndAccountViewModels
        {
            get { return customerAndAccounts ?? (customerAndAccounts = new ObservableRangeCollection<ICustomerAndAccountViewModel>()); }
        }

        /// <summary>
        /// The selection handler replaces this collection with the rows sharing the selected alias,
        /// and OnEIBANChanging searches it by IBAN.
        /// </summary>
        public ObservableCollection<ICustomerAndAccountViewModel> CustomerAccounts
        {
            get { return customerAccounts ?? (customerAccounts = new ObservableCollection<ICustomerAndAccountViewModel>()); }
            set { Set(ref customerAccounts, value, "CustomerAccounts"); }
        }

        public ObservableRangeCollection<string> ApplicantAccountCategories
        {
            get { return applicantAccountCategories ?? (applicantAccountCategories = new ObservableRangeCollection<string>()); }
        }

        public ObservableRangeCollection<IApplicantAccount> ApplicantAccounts
        {
            get { return applicantAccounts ?? (applicantAccounts = new ObservableRangeCollection<IApplicantAccount>()); }
        }

        public ObservableRangeCollection<string> ZahlartList
        {
            get { return zahlartList ?? (zahlartList = new ObservableRangeCollection<string>()); }
        }

        public ObservableRangeCollection<string> References
        {
            get { return references ?? (references = new ObservableRangeCollection<string>()); }
        }

        public ObservableRangeCollection<string> Purposes
        {
            get { return purposes ?? (purposes = new ObservableRangeCollection<string>()); }
        }

        protected readonly IApplicantAccountService applicantAccountService;
        protected readonly IBankService bankService;

        /// <summary>
        /// Stores the services and reads the popup widths from settings. It also builds
        /// ChangeCheckboxCommand, whose parameter is the property name to toggle.
        /// </summary>
        public BaseRequestToPayOrderManagementViewModel(IRequestToPayService requestToPayService, IApplicantAccountService applicantAccountService, IBankService bankService, Guid id, string displayName, Dock position, Orientation orientation)
            : base(id, displayName, position, orientation)
        {
            this.requestToPayService = requestToPayService;
            this.applicantAccountService = applicantAccountService;
            this.bankService = bankService;
            CustomerAndAccountGridPopupWidth =
                        ProfiCash.Properties.Settings.Default.PaymentEditorCustomerAndAccountGridPopupWidth;
            AccountGridPopupWidth = ProfiCash.Properties.Settings.Default.PaymentEditorAccountGridPopupWidth;
            ChangeCheckboxCommand = new DelegateCommand<string>(elementId =>
            {
                ChangeCheckboxValue(elementId);
            });
        }

        /// <summary>
        /// Implemented by subclasses; ExecuteSaveCommand calls it with the default true and sends
        /// the list change only when it returns true.
        /// </summary>
        public abstract bool Save(bool closeAfterSave = true);

        public override void InitFromModel(IRequestToPay model)
        {
            base.InitFromModel(model);
        }

        /// <summary>
        /// A placeholder row for a customer not yet stored. SearchCustomer inserts it at index 0 of
        /// the results, and selecting any other row removes it and sets it to null.
        /// </summary>
        protected CustomerAndAccountViewModel NewCustomerAndAccount
        {
            get { return newCustomerAndAccount; }
            set { Set(ref newCustomerAndAccount, value, "NewCustomerAndAccount"); }
        }

        /// <summary>
        /// Builds the rows with an inner join of customers to accounts on lower-cased alias, then a
        /// left join to banks on BLZ, ordered by account Nr. For example, customer alias "abc" with
        /// accounts aliased "ABC" and "abc" yields two rows. An account whose BLZ has no bank gets
        /// Bank null. Customers without accounts and accounts without a customer produce no row. A
        /// null alias on either side throws when ToLower is called.
        /// </summary>
        protected virtual void InitCustomerAndAccountViewModels(
            List<ICustomer> customers,
            List<ICustomerAccount> currentCustomerAccounts,
            List<IBank> banks)
        {
            var customerAndAccountViewModels =
                            from cust in customers
                            join customerAccounts in currentCustomerAccounts on cust.Alias.ToLower()
                                         equals customerAccounts.Alias.ToLower()
                            join ban in banks on customerAccounts.BLZ equals ban.BLZ into cab
                            from r in cab.DefaultIfEmpty()
                            orderby customerAccounts.Nr
                            select new CustomerAndAccountViewModel
                            {
                                Customer = cust,
                                CustomerAccount = customerAccounts,
                                Bank = r
                            };

            // ReplaceRange swaps the whole content in one call, so earlier search results do not
            // remain.
            CustomerAndAccountViewModels.ReplaceRange(
                            customerAndAccountViewModels.ToArray());
        }

        /// <summary>
        /// An async void handler, so its caller cannot await it or catch its exceptions. It returns
        /// at once once the view-model is destroyed, and it shows the customer loading panel around
        /// the load.
        /// </summary>
        protected virtual async void SearchCustomer(string query, CustomerSearchType type)
        {
            if (IsDestroyed)
            {
                return;
            }

            ShowCustomerLoadingPanel = true;

            #region SearchCustomer AsyncTaskOperation
            // ILoadDataHelper.LoadData supplies tks, whose token is passed to every service call
            // and to Task.Run so the load can be cancelled.
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var banks = new List<IBank>();
                var customers = new List<ICustomer>();
                var currentCustomerAccounts = new List<ICustomerAccount>();

                // The service calls run on a pool thread and fill the three lists captured from
                // the enclosing lambda. The lists are only read after the await completes.
                await Task.Run(() =>
                {
                    var customerAccountService = IoC.Get<ICustomerAccountService>();
                    var customerService = IoC.Get<ICustomerService>();

                    // An empty or null query loads all customers; otherwise only customers
                    // matching the query for the given search type are loaded.
                    if (string.IsNullOrEmpty(query))
                    {
                        foreach (ICustomer c in customerService.GetAll(tks.Token))
                        {
                            customers.Add(c);
                        }
                    }
                    else
                    {
                        foreach (ICustomer c in customerService.GetCustomersContaining(query, type, tks.Token))
                        {
                            customers.Add(c);
                        }
                    }

                    // Fetches accounts for all found aliases in one call and flattens each alias's
                    // account group into a single list. Banks are then fetched once per distinct
                    // BLZ.
                    currentCustomerAccounts = customerAccountService.GetAccountsByAliases(customers.Select(x => x.Alias),
                        tks.Token).SelectMany(x => x.Value).ToList();
                    banks = bankService.GetBanks(currentCustomerAccounts.Select(x => x.BLZ).Distinct(), tks.Token).ToList();
                }, tks.Token);
                
                // Runs after the await and outside Task.Run, so the bound collection is refilled
                // on the context that started the search rather than on the pool thread.
                InitCustomerAndAccountViewModels(customers, currentCustomerAccounts, banks);

                // Re-adds the placeholder for a new customer at the top, because ReplaceRange has
                // just removed it along with the old rows.
                if (NewCustomerAndAccount != null)
                {
                    CustomerAndAccountViewModels.Insert(0, NewCustomerAndAccount);
                }
            });
            #endregion

            // Runs after LoadData has completed and clears the flag set at the start of the
            // search.
            ShowCustomerLoadingPanel = false;
        }

        #region Fields

        private ICommand deleteCommand;

        protected DelegateCommand saveCommand;
        protected CustomerAndAccountViewModel newCustomerAndAccount;

        #endregion

        #region Events handler

        /// <summary>
        /// A re-entrancy guard. The handler sets ZIBAN, which runs OnEIBANChanging, and that can
        /// assign SelectedCustomerAndAccountViewModel again. Without the flag this would recurse
        /// into the handler. The finally block resets it even when an update throws.
        /// </summary>
        protected bool onSelectedCustomerAndAccountViewModelChangedPending;
        /// <summary>
        /// Updates everything that follows from the chosen row: it drops the new-customer
        /// placeholder when another row is chosen, narrows CustomerAccounts to the row's alias and
        /// copies the payee fields. A null row clears the payee fields and leaves only rows with a
        /// null alias in CustomerAccounts.
        /// </summary>
        protected void OnSelectedCustomerAndAccountViewModelChanged(ICustomerAndAccountViewModel newValue)
        {
            if (onSelectedCustomerAndAccountViewModelChangedPending)
            {
                return;
            }
            onSelectedCustomerAndAccountViewModelChangedPending = true;
            bool updateSelection = false;
            // Captures the current selection before the lists are changed, so it can be written
            // back to the backing fields after removing the placeholder or replacing
            // CustomerAccounts.
            var oldValue = SelectedCustomerAndAccountViewModel;
            try
            {
                // Choosing the placeholder itself keeps it; any other choice, including null,
                // resets IsNewCustomer and removes the placeholder when it is still listed.
                if (!ReferenceEquals(newValue, NewCustomerAndAccount))
                {
                    IsNewCustomer = false;
                    if (CustomerAndAccountViewModels.Contains(NewCustomerAndAccount))
                    {
                        CustomerAndAccountViewModels.Remove(NewCustomerAndAccount);
                        NewCustomerAndAccount = null;
                        updateSelection = true;
                    }
                }

                // Every row sharing the selected alias, so this lists all accounts of the chosen
                // customer; the comparison is exact, unlike the case-insensitive join used to
                // build the rows.
                CustomerAccounts =
                    new ObservableRangeCollection<ICustomerAndAccountViewModel>(
                        CustomerAndAccountViewModels.Where(
                            x => x.Alias == newValue?.Alias));

                // Restores the backing field directly, without the setter, so the handler does not
                // run again. Notification is raised only when the placeholder was removed, so the
                // view re-reads the selection.
                selectedCustomerAndAccountViewModel = oldValue;
                if (updateSelection)
                {
                    RaisePropertyChanged(() => SelectedCustomerAndAccountViewModel);
                }

                // Set before ZIBAN is assigned, because OnEIBANChanging reads this value to find
                // the alias and copy account data.
                selectedCustomerAccountAndBankViewModel = oldValue;

                // ZIBAN is set first and starts the IBAN lookup. The later assignments then write
                // the row's own account number, BIC (which recomputes BankName) and BLZ, so those
                // values are the ones that remain.
                ZIBAN = newValue?.Iban;
                ZKtoNr = newValue?.KtoNr;
                ZBIC = newValue?.Bic;
                ZBLZ = newValue?.Blz;

                ZName = newValue?.Customer?.Name;
            }
            finally
            {
                onSelectedCustomerAndAccountViewModelChangedPending = false;
            }
        }

        /// <summary>
        /// A reverse lookup from caption to key. For example, a value equal to
        /// Captions.RTP_ZahlArt_TRF stores "TRF" in Zahlart. Null or empty clears Zahlart, and a
        /// non-empty value matching no caption leaves Zahlart unchanged.
        /// </summary>
        protected void OnZahlartChanged(string newValue)
        {
            if (!string.IsNullOrEmpty(newValue))
            {
                foreach (var kvp in zahlartLookup)
                {
                    if (kvp.Value.Equals(newValue))
                    {
                        Zahlart = kvp.Key;
                        return;
                    }
                }
            }
            else
            {
                Zahlart = null;
            }
        }

        #endregion

        #region Interface impementations

        #region IDockingViewModel Members

        public void Undo()
        {
            DataStore.Undo();
        }

        /// <summary>
        /// Replaces the store's content with a fresh model from requestToPayService.Create().
        /// </summary>
        public void Refresh()
        {
            DataStore.Refresh(requestToPayService.Create());
        }

        /// <summary>
        /// Both availability checks return true unconditionally.
        /// </summary>
        public bool CanUndo()
        {
            return true;
        }

        public bool CanRefresh()
        {
            return true;
        }

        #endregion

        #region IBaseRequestToPayOrderManagementViewModel Members

        /// <summary>
        /// Created once, on first access; whether it can run reflects InEditMode at the moment the
        /// command is queried.
        /// </summary>
        public ICommand DeleteCommand
        {
            get { return deleteCommand ?? (deleteCommand = new DelegateCommand(ExecuteDeleteCommand, () => InEditMode)); }
        }

        /// <summary>
        /// Created once; CanSave returns true, so saving is always enabled.
        /// </summary>
        public ICommand SaveCommand
        {
            get { return saveCommand ?? (saveCommand = new DelegateCommand(ExecuteSaveCommand, CanSave)); }
        }

        public DelegateCommand<string> ChangeCheckboxCommand { get; private set; }

        public bool CanSave()
        {
            return true;
        }

        /// <summary>
        /// Sends the "list" change for IRequestToPay only after a successful Save, so failed saves
        /// leave other views untouched.
        /// </summary>
        public void ExecuteSaveCommand()
        {
            if (Save())
            {
                var changeNotifier = IoC.Get<IGlobalChangeNotifyRegistry>();
                changeNotifier.RaisePropertyChanged(
                    "list", null, "IRequestToPay", "");
            }
        }

        public void ExecuteCloseCommand()
        {
            Close();
        }

        /// <summary>
        /// Asks for confirmation with No as the default answer. On Yes it deletes the current
        /// model, closes the view and then sends the same list change as saving.
        /// </summary>
        private void ExecuteDeleteCommand()
        {
            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
            if (mainWindowViewModel.ShowMessageBox(Captions.Por_DeleteMessage,
                Captions.ApplicationName, MessageBoxButton.YesNo,
                MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                requestToPayService.Delete(DataStore.Model);
                Close();
                var changeNotifier = IoC.Get<IGlobalChangeNotifyRegistry>();
                changeNotifier.RaisePropertyChanged(
                    "list", null, "IRequestToPay", "");
            }
        }
        #endregion

        #region ILoadDataViewModel members

        public bool ShowLoadingPanel { get; set; }

        /// <summary>
        /// The default load only yields and loads nothing; subclasses override it to fill their
        /// data.
        /// </summary>
        public virtual async Task LoadData()
        {
            await Task.Yield();
        }

        /// <summary>
        /// Delegates to the shared helper, which handles the cancellation for this view-model.
        /// </summary>
        public virtual async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        #endregion

        #endregion

        /// <summary>
        /// Reacts to a changed IBAN using the stored ZIBAN rather than the parameter. It needs both
        /// a non-empty ZIBAN and a prior row in SelectedCustomerAccountAndBankViewModel, and
        /// otherwise does nothing.
        /// </summary>
        protected virtual void OnEIBANChanging(string newValue)
        {
            // try to find by iban first
            if (!string.IsNullOrEmpty(ZIBAN) && SelectedCustomerAccountAndBankViewModel != null)
            {
                string alias = SelectedCustomerAccountAndBankViewModel.Alias;
                string iban = ZIBAN;
                // Selects the row in CustomerAccounts with the same IBAN and alias, or null when
                // none matches. Through the setter this starts the selection handler, unless that
                // handler is already running and its pending flag blocks it.
                SelectedCustomerAndAccountViewModel = CustomerAccounts.FirstOrDefault(
                    x =>
                        x.Iban == iban && x.Alias == alias);

                long? ktonr = SelectedCustomerAccountAndBankViewModel.KtoNr;
                string bic = SelectedCustomerAccountAndBankViewModel.Bic;
                int? blz = SelectedCustomerAccountAndBankViewModel.Blz ?? null;

                // Account data from the prior row is copied only when both BLZ and account number
                // are present. An IBAN-only row leaves ZBLZ, ZKtoNr and ZBIC as they are.
                if (blz != null && ktonr != null)
                {
                    ZBLZ = blz;
                    ZKtoNr = ktonr;
                    ZBIC = bic;

                    // Only a non-empty bank name that differs from the current one replaces
                    // BankName, so a row without a bank name keeps the one already shown.
                    if (!string.IsNullOrEmpty(selectedCustomerAccountAndBankViewModel.BankName) && BankName != selectedCustomerAccountAndBankViewModel.BankName)
                    {
                        BankName = selectedCustomerAccountAndBankViewModel.BankName;
                    }

                    var customerAccountService = IoC.Get<ICustomerAccountService>();
                    // Looks up the stored account by its full key of alias, BLZ, account number
                    // and IBAN, and reads its positions only when that account exists.
                    var customerAccount = customerAccountService.GetByPK(alias,
                            blz.Value,
                            ktonr.Value, iban);
                    if (customerAccount != null)
                    {
                        var posService = IoC.Get<IPositionService>();
                        var positions = posService.GetPositionsByAliasAndAccount(
                            customerAccount.Alias,
                            customerAccount.BLZ,
                            customerAccount.KtoNr,
                            customerAccount.IBAN).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes BankName from the BIC. Only values of 8 or 11 characters, the two BIC
        /// lengths, are passed to SepaTools. A non-negative result uses the returned bank name; any
        /// other length, an empty value or a negative result sets BankName to null.
        /// </summary>
        protected virtual void OnZBICChanging(string newValue)
        {
            SepaTools.BankInfoStruct bankInfo = new SepaTools.BankInfoStruct();

            if (!string.IsNullOrEmpty(newValue))
            {
                if (newValue.Length == 8 || newValue.Length == 11)
                {
                    int ok = SepaTools.Instance.GetBankInfo(newValue, ref bankInfo);
                    if (ok >= 0)
                    {
                        BankName = bankInfo.BankName;
                        return;
                    }
                }
            }

            BankName = null;
        }

        /// <summary>
        /// Toggles one of the three flags named by the command parameter. For example, Anfbeleg
        /// true becomes false. A null flag stays null, and any other id is ignored.
        /// </summary>
        private void ChangeCheckboxValue(string elementId)
        {
            if (elementId == "Anfbeleg")
            {
                Anfbeleg = Anfbeleg == null ? null : !Anfbeleg;
            }
            else if (elementId == "Aendbetr")
            {
                Aendbetr = Aendbetr == null ? null : !Aendbetr;
            }
            else if (elementId == "Aenddatum")
            {
                Aenddatum = Aenddatum == null ? null : !Aenddatum;
            }
        }
    }
}
