/*
 * Backs the editor for one request-to-pay: it picks the applicant account (optionally filtered by
 * category), a payer that is either an existing customer/account entry or a placeholder built from
 * typed text, the payment type and the remaining fields of the request. InitFromModel must run
 * first; it decides between new and edit mode from the model's LfdNr and fills the lists and
 * selections the commands then work on. Typed payer text goes through GenericTextInput, which
 * keeps the Z* properties, a placeholder entry and the suggestion lists aligned, and IBAN/BIC
 * input is parsed through SepaTools to fill bank code, account number and bank name. Save
 * validates, checks the IBAN, stores the payer as customer and customer account through
 * SaveKundeKonto, and then writes the request with status ORDERCREATED. After a successful save
 * InitAfterSave either closes the editor or resets the form for the next new request, and separate
 * commands attach a document file and print the request as a PDF preview.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IRequestToPayEditorViewModel), IoCInstantiationType.Instance)]
    public partial class RequestToPayEditorViewModel : BaseRequestToPayOrderManagementViewModel, IRequestToPayEditorViewModel
    {
        /// <summary>
        /// Only raised as changed from OnAAccountChanging, so bindings re-read it whenever the
        /// applicant account changes.
        /// </summary>
        public decimal AKreditlinie { get; set; }
        /// <summary>
        /// Set once in the constructor from the current user's customer-id setting; when false,
        /// alias and name are treated as the same value in ValidateData and SaveKundeKonto.
        /// </summary>
        public bool IsKndIdVisible { get; set; }
        public bool FocusKndID { get; set; }
        public bool FocusKndName { get; set; }
        public bool IsSkontoVisible { get; set; }
        public bool IsZahlbetragFocused { get; set; }
        /// <summary>
        /// Backing field for IsKategoryVisible, set in the constructor from the user's categories
        /// setting.
        /// </summary>
        private bool isKategoryVisible;

        public bool IsKategoryVisible
        {
            get => isKategoryVisible;
            set { Set(ref isKategoryVisible, value); }
        }

        /// <summary>
        /// Starts as true; when false, InitFromModel gives an existing record the read-only "show"
        /// title instead of the edit title.
        /// </summary>
        private bool isRTPEnabled = true;

        public bool IsRTPEnabled
        {
            get => isRTPEnabled;

            // Unlike the other settable properties here, this setter raises no change
            // notification, so a later change does not refresh bindings on its own.
            set
            {
                isRTPEnabled = value;
            }
        }

        private bool performPreselection = true;

        /// <summary>
        /// Backing field for Balance; InitFromModel writes it directly, which skips the
        /// notifications the Balance setter raises for the dependent properties.
        /// </summary>
        protected IBalance balance;

        public bool IsBalanceVisible => balance != null;

        /// <summary>
        /// Formats the label with the balance date; with no balance the date argument is null and
        /// the caption is formatted with an empty slot.
        /// </summary>
        public string LBalance => string.Format(Captions.Por_LBalance, balance?.Datum);

        public decimal? TBalance => Balance?.EndSldAsDecimal;

        /// <summary>
        /// Raises the three derived properties only when Set reports a real change, so assigning
        /// the same balance again causes no refresh.
        /// </summary>
        public IBalance Balance
        {
            get => balance;
            set
            {
                if (Set(ref balance, value))
                {
                    RaisePropertyChanged(() => LBalance);
                    RaisePropertyChanged(() => TBalance);
                    RaisePropertyChanged(() => IsBalanceVisible);
                }
            }
        }

        protected IApplicantAccount aAccount;

        /// <summary>
        /// Compares with Equals before assigning, then lets OnAAccountChanging copy alias, account
        /// number and bank code into AAlias, AKtoNr and ABLZ and load the balance; assigning the
        /// current account again does nothing.
        /// </summary>
        public IApplicantAccount AAccount
        {
            get => aAccount;
            set
            {
                var newValue = value;
                if (!Equals(aAccount, newValue))
                {
                    aAccount = newValue;
                    OnAAccountChanging(newValue);
                    RaisePropertyChanged(() => AAccount);
                }
            }
        }

        protected string accountCategory;

        /// <summary>
        /// A changed category refills ApplicantAccounts through OnAccountCategoryChanging, which in
        /// turn selects the first remaining account, so setting this property can change AAccount
        /// as well.
        /// </summary>
        public string AccountCategory
        {
            get => accountCategory;
            set
            {
                var newValue = value;
                if (!Equals(accountCategory, newValue))
                {
                    accountCategory = newValue;
                    OnAccountCategoryChanging(newValue);
                    RaisePropertyChanged(() => AccountCategory);
                }
            }
        }

        protected double labelMinWidth;

        /// <summary>
        /// Grow-only: a value that is not larger than the stored one is ignored. Example: stored
        /// 80, setting 60 leaves 80, setting 120 stores 120 and notifies.
        /// </summary>
        public double LabelMinWidth
        {
            get => labelMinWidth;
            set
            {
                if (!(labelMinWidth < value)) return;
                labelMinWidth = value;
                RaisePropertyChanged(() => LabelMinWidth);
            }
        }

        protected double actualMaxWidth;

        /// <summary>
        /// Also grow-only, and each accepted value is pushed into LabelMinWidth, so labels can
        /// widen to the widest measured width but never narrow again.
        /// </summary>
        public double ActualMaxWidth
        {
            get => actualMaxWidth;
            set
            {
                if (!(actualMaxWidth < value)) return;
                actualMaxWidth = value;
                LabelMinWidth = actualMaxWidth;
                RaisePropertyChanged(() => ActualMaxWidth);
            }
        }

        /// <summary>
        /// Tooltip text for the applicant account; a missing account or an empty IBAN or BIC gives
        /// an empty string in that slot rather than null.
        /// </summary>
        public string TTAuftraggeber
        {
            get
            {
                var ib = string.Empty;

                if (!string.IsNullOrEmpty(AAccount?.IBAN))
                {
                    ib = AAccount.IBAN;
                }

                var bc = string.Empty;

                if (!string.IsNullOrEmpty(AAccount?.BIC))
                {
                    bc = AAccount?.BIC;
                }
                
                // The caption holds a literal backslash-n sequence, which is turned into a real
                // line break here so the tooltip spans several lines.
                return string.Format(Captions.Por_TTAuftraggeber, ib, bc, BankName).Replace("\\n", "\n");
            }
        }

        /// <summary>
        /// Fixed label text read once from the captions resource; it never changes, so no
        /// notification is needed.
        /// </summary>
        public string ANLabeltext { get; } = Captions.Por_ZahlPflAccessKey;

        IDataStore<IRequestToPay> IViewModelItemBase<IRequestToPay>.DataStore { get; set; }

        protected ICommand idSuggestionChosenCommand;
        protected ICommand idQuerySubmittedCommand;
        protected ICommand idTextChangedCommand;
        protected ICommand nameSuggestionChosenCommand;
        protected ICommand nameQuerySubmittedCommand;
        protected ICommand nameTextChangedCommand;
        protected DelegateCommand<ProcessNewValueEventArgs> customerAndAccountEIbanTextInputCommand;
        protected ICommand closeCommand;
        private ICommand auswählenFileCommand;

        /// <summary>
        /// Each command is created lazily on first access and cached in its field; the selected
        /// item is cast with as, so an item of another type selects nothing (null).
        /// </summary>
        public ICommand IdSuggestionChosenCommand => idSuggestionChosenCommand ?? (idSuggestionChosenCommand =
                                                         new DelegateCommand<AutoSuggestEditSuggestionChosenEventArgs
                                                         >(e => { SelectedCustomerAndAccountViewModel = e.SelectedItem as ICustomerAndAccountViewModel; }));

        /// <summary>
        /// Submitting the customer-id field searches customers by alias with the typed text.
        /// </summary>
        public ICommand IdQuerySubmittedCommand => idQuerySubmittedCommand ?? (idQuerySubmittedCommand =
                                                       new DelegateCommand<AutoSuggestEditQuerySubmittedEventArgs>(e =>
                                                       {
                                                           SearchCustomer(e.Text, CustomerSearchType.Alias);
                                                       }));

        public ICommand IdTextChangedCommand => idTextChangedCommand ?? (idTextChangedCommand =
                                                    new DelegateCommand<AutoSuggestEditTextChangedEventArgs>(e =>
                                                    {
                                                        // Only manual typing is handled; text set by
                                                        // choosing a suggestion or by code does not create a
                                                        // new payer placeholder.
                                                        if (e.Reason == AutoSuggestEditChangeTextReason.ManualInput)
                                                        {
                                                            GenericTextInput(e.Text, (kkvm, val) =>
                                                            {
                                                                kkvm.Alias = val;
                                                                return FieldId.Id;
                                                            });
                                                        }
                                                    }));

        /// <summary>
        /// Same selection path as the id field: either field's suggestion list sets the same
        /// selected payer entry.
        /// </summary>
        public ICommand NameSuggestionChosenCommand => nameSuggestionChosenCommand ?? (nameSuggestionChosenCommand =
                                                           new DelegateCommand<AutoSuggestEditSuggestionChosenEventArgs>(
                                                               e =>
                                                               {
                                                                   SelectedCustomerAndAccountViewModel = e.SelectedItem as ICustomerAndAccountViewModel;
                                                               }));

        /// <summary>
        /// Submitting the name field searches customers by name instead of alias.
        /// </summary>
        public ICommand NameQuerySubmittedCommand => nameQuerySubmittedCommand ?? (nameQuerySubmittedCommand =
                                                         new DelegateCommand<AutoSuggestEditQuerySubmittedEventArgs>(e => { SearchCustomer(e.Text, CustomerSearchType.Name); }));

        public ICommand NameTextChangedCommand => nameTextChangedCommand ?? (nameTextChangedCommand =
                                                      new DelegateCommand<AutoSuggestEditTextChangedEventArgs>(e =>
                                                      {
                                                          if (e.Reason == AutoSuggestEditChangeTextReason.ManualInput)
                                                          {
                                                              // The lambda writes the typed text into the entry's
                                                              // Name and reports FieldId.Name, so GenericTextInput
                                                              // mirrors it into ZName.
                                                              GenericTextInput(e.Text, (kkvm, val) =>
                                                              {
                                                                  kkvm.Name = val;
                                                                  return FieldId.Name;
                                                              });
                                                          }
                                                      }));

        /// <summary>
        /// IBAN text from the payer account editor is handed to EIBANTextInput, which feeds it
        /// through the same placeholder logic as alias and name.
        /// </summary>
        public ICommand CustomerAndAccountEIBANTextInputCommand => customerAndAccountEIbanTextInputCommand ?? (customerAndAccountEIbanTextInputCommand =
                                                                       new DelegateCommand<ProcessNewValueEventArgs>(EIBANTextInput));

        public ICommand CloseCommand => closeCommand ?? (closeCommand = new DelegateCommand(ExecuteCloseCommand));

        /// <summary>
        /// Opens the file dialog for attaching a document to the request.
        /// </summary>
        public ICommand AuswählenFileCommand => auswählenFileCommand ?? (auswählenFileCommand = new DelegateCommand(ShowAuswählenFileDialog));

        /// <summary>
        /// Tells GenericTextInput which payer field a SetValue delegate just wrote, so it knows
        /// which Z* property to mirror and whether to parse IBAN or BIC.
        /// </summary>
        protected enum FieldId
        {
            Id,
            Name,
            Iban,
            Bic,
        }

        /// <summary>
        /// Writes the typed value into one property of the given entry and returns which field that
        /// was; GenericTextInput calls it on a scratch entry to learn the field and again on the
        /// placeholder to store the value.
        /// </summary>
        protected delegate FieldId SetValue(CustomerAndAccountViewModel kkvm, string val);

        void GlobalChangeListener(object sender, ChangeArgs e)
        {
        }

        /// <summary>
        /// RequestToPayEditorViewModel -> subclass BaseRequestToPayOrderManagementViewModel.
        /// </summary>
        public RequestToPayEditorViewModel(
            IRequestToPayService requestToPayService,
            IApplicantAccountService applicantAccountService,
            IBankService bankService)
            : base(
                requestToPayService,
                applicantAccountService,
                bankService,
                Guid.Empty,
                string.Empty,
                DevExpress.Xpf.LayoutControl.Dock.Client,
                Orientation.Horizontal)
        {
            // Visibility of categories, customer id and cash discount is fixed for the editor's
            // lifetime from the current user's settings read here.
            var settingsService = IoC.Get<ISettingsService>();
            var settings = settingsService.GetSettingsCurrentUser();

            IsKategoryVisible = settings.IsCategoriesEnabled();

            IsKndIdVisible = settings.IsCustomerIdEnabled();
            FocusKndID = false;
            IsSkontoVisible = settings.IsSkontoEnabled();

            var customerService = IoC.Get<ICustomerService>();
            var customerAccountService = IoC.Get<ICustomerAccountService>();
            var positionService = IoC.Get<IPositionService>();

            // The same handler is registered on the customer, customer-account and position
            // services with an empty string as the second argument.
            customerService.AddNotifyListener(GlobalChangeListener, "");
            customerAccountService.AddNotifyListener(GlobalChangeListener, "");
            positionService.AddNotifyListener(GlobalChangeListener, "");

            // The list may already have been created by the base class; the range is appended to
            // whatever it holds.
            if (applicantAccounts == null)
            {
                applicantAccounts = new ObservableRangeCollection<IApplicantAccount>();
            }

            // Applicant accounts are shown in ascending order of Nr.
            applicantAccounts.AddRange(applicantAccountService.GetAll().OrderBy(x => x.Nr));
        }

        /// <summary>
        /// Must be called before the editor is used: it chooses new or edit mode and fills the
        /// applicant, payer, payment-type, purpose and reference lists plus their selections from
        /// the model.
        /// </summary>
        public override void InitFromModel(IRequestToPay model)
        {
            base.InitFromModel(model);

            if (applicantAccountCategories == null)
            {
                applicantAccountCategories = new ObservableRangeCollection<string>();
            }

            // A model with LfdNr 0 is treated as new: it is marked as a request document, gets the
            // "new" title and the category list, and the first category is chosen.
            if (model.LfdNr == 0)
            {
                model.Anfbeleg = true;
                InEditMode = false;
                DisplayName = Captions.RequestToPayTitleNewCaption;
                ApplicantAccountCategories.AddRange(applicantAccountService.GetAllCategories().OrderBy(x => x));
                // Assigning the category runs OnAccountCategoryChanging, which refills
                // ApplicantAccounts with the accounts of that category and selects the first one.
                AccountCategory = ApplicantAccountCategories.FirstOrDefault();
            }
            else
            {
                InEditMode = true;
                DisplayName = Captions.RequestToPayTitleEditCaption;
                if (!isRTPEnabled)
                {
                    DisplayName = Captions.RequestToPayTitleShowCaption;
                }
            }

            // Only new records get a freshly initialised data store; an edited record keeps the
            // one filled by the base InitFromModel.
            if (!InEditMode)
            {
                var textKey = string.Empty;
                var user = IoC.Get<IUserService>().GetCurrentUser();
                if (user.UserValue == "master")
                {
                    textKey = IoC.Get<ICompanyService>().GetByPK(user.FrmNr).TxtSchl;
                }
                else
                {
                    textKey = user.TxtSchl;
                }

                InitializeDataStore();
            }

            // -1 in AKtoNr or ABLZ marks an unset applicant account (InitAfterSave writes -1 for a
            // missing value), so only a complete alias/account/bank triple is looked up.
            if (!string.IsNullOrEmpty(DataStore.Model.AAlias) && DataStore.Model.AKtoNr != -1 && DataStore.Model.ABLZ != -1)
            {
                // If the stored applicant account is no longer in the list, a new account object
                // is built from the triple and added, so the record still shows its original
                // applicant.
                if (!ApplicantAccounts.Any(x => x.Alias == DataStore.Model.AAlias && x.KtoNr == DataStore.Model.AKtoNr && x.BLZ == DataStore.Model.ABLZ))
                {
                    var newAccount = applicantAccountService.GetNew(DataStore.Model.AAlias, DataStore.Model.AKtoNr, DataStore.Model.ABLZ);
                    ApplicantAccounts.Add(newAccount);
                    AAccount = newAccount;
                    // Called explicitly as well because the AAccount setter skips
                    // OnAAccountChanging when the account equals the current one, and the
                    // AAlias/AKtoNr/ABLZ copy must still happen.
                    OnAAccountChanging(newAccount);
                }
                else
                {
                    var existingAccount = ApplicantAccounts.FirstOrDefault(x => x.Alias == DataStore.Model.AAlias && x.KtoNr == DataStore.Model.AKtoNr && x.BLZ == DataStore.Model.ABLZ);
                    AAccount = existingAccount;
                    OnAAccountChanging(existingAccount);
                }
            }
            else if (ApplicantAccounts.Count > 0)
            {
                AAccount = ApplicantAccounts[0];
                OnAAccountChanging(ApplicantAccounts[0]);
            }

            // Last fallback when the list was empty above; FirstOrDefault then leaves AAccount
            // null.
            if (AAccount == null)
            {
                AAccount = applicantAccounts.FirstOrDefault();
            }

            var balanceService = IoC.Get<IBalanceService>();

            // Loads the latest balance up to DateTime.MaxValue, i.e. the newest one, for the
            // chosen alias; a null alias is passed on as is.
            balance = balanceService.GetLastBalanceBuByDateAndAlias(AAccount?.Alias, DateTime.MaxValue);

            var purposeService = IoC.Get<IPurposeService>();
            var orderGroupService = IoC.Get<IOrderGroupService>();
            var categoryService1 = IoC.Get<ICategoryService>();
            var customerAccountService = IoC.Get<ICustomerAccountService>();
            var customerService = IoC.Get<ICustomerService>();

            var blzList = new List<IBank>();
            var customerList = new List<ICustomer>();
            var customerIbanPairList = new List<ICustomerAccount>();

            // In edit mode only the record's own bank and customers whose alias starts with the
            // stored ZAlias are loaded, with their accounts flattened into one list; a new record
            // instead starts an empty-text name search.
            if (InEditMode)
            {
                var bank = bankService.GetByPK(model.ZBLZ);
                if (bank != null)
                {
                    blzList.Add(bank);
                }

                customerList = customerService.GetCustomersStartingWith(model.ZAlias, CustomerSearchType.Alias).ToList();
                customerIbanPairList = customerAccountService.GetAccountsByAliases(customerList.Select(x => x.Alias))
                                                                       .SelectMany(x => x.Value).ToList();
            }
            else
            {
                SearchCustomer(string.Empty, CustomerSearchType.Name);
            }

            if (zahlartList == null)
            {
                zahlartList = new ObservableRangeCollection<string>();
            }

            // The display list is built from the values of zahlartLookup; the keys are what the
            // model stores.
            foreach (var value in zahlartLookup)
            {
                zahlartList.Add(value.Value);
            }

            // Maps the current payment-type key to its display value; without a key the first
            // lookup entry is preselected.
            if (Zahlart != null)
            {
                foreach (var kvp in zahlartLookup)
                {
                    if (kvp.Key.Equals(Zahlart))
                    {
                        SelectedZahlart = kvp.Value;
                        break;
                    }
                }
            }
            else
            {
                SelectedZahlart = zahlartLookup.First().Value;
            }

            // ReplaceRange swaps the whole list contents, so repeated initialisation does not
            // duplicate purposes or end-to-end references.
            Purposes.ReplaceRange(from x in purposeService.GetPurposes() select x.Zweck);
            References.ReplaceRange(from x in purposeService.GetERefs() select x.Zweck);

            // An empty currency defaults to EUR.
            if (string.IsNullOrEmpty(WKZ))
            {
                WKZ = "EUR"; 
            }

            if (InEditMode)
            {
                if (!string.IsNullOrEmpty(DataStore.Model.ZAlias))
                {
                    // Aliases are compared case-insensitively; if the stored payer alias is not
                    // among the loaded customers, an unsaved customer object with that alias is
                    // added so a payer entry exists for the selection below.
                    var exists = customerList.Any(x => string.Compare(x.Alias, DataStore.Model.ZAlias, true) == 0);
                    if (!exists)
                    {
                        customerList.Add(customerService.GetNew(DataStore.Model.ZAlias));
                    }
                }

                InitCustomerAndAccountViewModels(customerList, customerIbanPairList, blzList);
                // The stored payer is found by alias (ignoring case), IBAN, account number and
                // bank code; if any differ, no entry is selected.
                SelectedCustomerAndAccountViewModel = CustomerAndAccountViewModels.FirstOrDefault(x =>
                    x.Alias.ToLower() == DataStore.Model.ZAlias.ToLower() &&
                    x.Iban == DataStore.Model.ZIBAN &&
                    x.KtoNr == DataStore.Model.ZKtoNr &&
                    x.Blz == DataStore.Model.ZBLZ);

                // In edit mode the model's own payment type overrides the selection made earlier
                // from Zahlart.
                if (DataStore.Model.Zahlart != null)
                {
                    foreach (var kvp in zahlartLookup)
                    {
                        if (kvp.Key == DataStore.Model.Zahlart)
                        {
                            SelectedZahlart = kvp.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised by UpdateContent for content of the request-to-pay item type.
        /// </summary>
        public event EventHandler<IDockingViewModel> ContentUpdated;

        /// <inheritdoc />
        public override void UpdateContent(IDockingViewModel newContent)
        {
            // Content of any other type is ignored and no event is raised.
            if (!(newContent is Base.ViewModelItemBase<IRequestToPay>))
            {
                return;
            }

            OnContentUpdated(newContent);
        }

        protected virtual void OnContentUpdated(IDockingViewModel newContent)
        {
            ContentUpdated?.Invoke(this, newContent);
        }

        private void PerformPreselection()
        {
            if (!performPreselection)
            {
                return;
            }

            var company = IoC.Get<ICompanyService>().GetByPK(IoC.Get<IUserService>().GetCurrentUser().FrmNr);

            if (SelectedCustomerAndAccountViewModel == null || SelectedCustomerAndAccountViewModel.Customer == null || SelectedCustomerAndAccountViewModel.Customer.Gruppe == default(int))
            {
                WKZ = "EUR";
                Betrag = decimal.Zero;
                Zweck1 = null;
                Zweck2 = null;
                Zweck3 = null;
                Zweck4 = null;
                Zahldat = null;
                E2e_ref = null;
            }
        }

        /// <summary>
        /// Called by Save after a successful update. With closeAfterSave the editor closes;
        /// otherwise an edited record only loses its dirty flag, while a new record's form is reset
        /// for entering the next request.
        /// </summary>
        private void InitAfterSave(bool closeAfterSave = true)
        {

            DataStore.IsDirty = false;

            if (closeAfterSave)
            {
                Close();
            }
            else
            {
                if (!InEditMode)
                {
                    // The next request keeps the current applicant account; a null account number
                    // or bank code becomes -1, the marker InitFromModel treats as unset.
                    var model = requestToPayService.Create();
                    requestToPayService.Init(model);

                    model.AAlias = AAlias;
                    model.ABLZ = ABLZ ?? -1;
                    model.AKtoNr = AKtoNr ?? -1;
                    model.Anfbeleg = true;

                    // Passing null through the alias and name paths clears ZAlias and ZName and
                    // leaves a placeholder entry with empty fields.
                    GenericTextInput(null, (kkvm, val) =>
                    {
                        kkvm.Alias = val;
                        return FieldId.Id;
                    });
                    GenericTextInput(null, (kkvm, val) =>
                    {
                        kkvm.Name = val;
                        return FieldId.Name;
                    });

                    var customerAccountService = IoC.Get<ICustomerAccountService>();
                    var customerService = IoC.Get<ICustomerService>();

                    var customerList = new List<ICustomer>();
                    var blzList = new List<IBank>();
                    var customerIbanPairList = new List<ICustomerAccount>();
                    
                    // Drops the placeholder and the new-customer flag set by the GenericTextInput
                    // calls above, so the next input starts from a clean state.
                    NewCustomerAndAccount = null;
                    this.IsNewCustomer = false;

                    // Rebuilt from empty lists, so the payer suggestions start empty before the
                    // name search repopulates them.
                    InitCustomerAndAccountViewModels(customerList, customerIbanPairList, blzList);
                    SearchCustomer(string.Empty, CustomerSearchType.Name);

                    SelectedCustomerAndAccountViewModel = null;
                    SelectedCustomerAccountAndBankViewModel = null;
                    CustomerAccounts.Clear();

                    // The payment-type list is cleared before refilling here, then the first
                    // lookup entry is reselected when the lookup has any.
                    SelectedZahlart = null;
                    Zahlart = null;
                    zahlartList.Clear();

                    foreach (var value in zahlartLookup)
                    {
                        zahlartList.Add(value.Value);
                    }

                    if (zahlartLookup.Any())
                    {
                        SelectedZahlart = zahlartLookup.First().Value;
                    }

                    // Loads the prepared model into the editor and then notifies every property so
                    // all bindings show the new values.
                    Refresh(model);

                    RaiseAllPropertiesChanged();

                    if (string.IsNullOrEmpty(WKZ))
                    {
                        WKZ = "EUR";
                    }

                    // Cleared a second time after all the resets above, so the blank form starts
                    // unmodified regardless of what those setters flagged.
                    DataStore.IsDirty = false;

                    SetFocusToKndIdOrNameField();
                }
            }
        }

        /// <summary>
        /// Both flags are cleared first, then exactly one is set: the customer-id field when it is
        /// visible, otherwise the name field.
        /// </summary>
        private void SetFocusToKndIdOrNameField()
        {
            FocusKndID = false;
            FocusKndName = false;
            if (IsKndIdVisible)
            {
                FocusKndID = IsKndIdVisible;
            }
            else
            {
                FocusKndName = !IsKndIdVisible;
            }
        }

        /// <summary>
        /// Returns false when validation fails, the user rejects an IBAN warning, or the request
        /// update fails; on success InitAfterSave(false) keeps the editor open.
        /// </summary>
        public override bool Save(bool closeAfterSave = true)
        {
            SetFocusToKndIdOrNameField();
            // ValidateData returns true when errors exist, so a true result aborts the save.
            if(ValidateData())
                return false;

            // The country code is checked first; the full IBAN check runs only when that passes
            // and the IBAN starts with DE, so other countries are only country-checked.
            if (!string.IsNullOrEmpty(ZIBAN) && ZIBAN.Length >= 2)
            {
                var check = SepaTools.Instance.CheckIbanLand(ZIBAN.Substring(0, 2), 1);
                if (check >= 0 && ZIBAN.StartsWith("DE"))
                {
                    check = SepaTools.Instance.CheckIban(ZIBAN);
                }

                // Only the result -6 leads to the Yes/No prompt (default Yes); answering No
                // aborts, while other negative results do not stop the save.
                if (check == -6)
                {
                    if (IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Por_IbanChecksumError, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.Yes) == MessageBoxResult.No)
                        return false;
                }
            }

            // The selected payer entry is used; without one, the values set by validation are used.
            string aliasString = SelectedCustomerAndAccountViewModel?.Alias ?? DataStore.Model.ZAlias;
            string nameString = SelectedCustomerAndAccountViewModel?.Name ?? ZName;

            // With no alias the name is used as alias, matching the case where the customer-id
            // field is hidden.
            if (string.IsNullOrEmpty(aliasString))
            {
                aliasString = nameString;
            }

            DataStore.Model.ZAlias = aliasString;
            ZAlias = aliasString;
            ZName = nameString;
            // Stores or finds the payer as customer and customer account before the request itself
            // is written.
            var success = SaveKundeKonto();
            DataStore.Model.ZAlias = aliasString;

            DataStore.Model.ZIBAN = ZIBAN;
            DataStore.Model.ErstDatum = DateTime.Now;
            DataStore.Model.Status = RequestToPayStatus.ORDERCREATED.ToString();
            DataStore.Model.UpdateDatum = DateTime.Now;
            DataStore.Model.UpdateZeit = DateTime.Now.ToString("HH:mm:ss");

            // Every save generates a new order id: a GUID in "N" format, 32 hex digits without
            // hyphens.
            DataStore.Model.OrderId = Guid.NewGuid().ToString("N");

            // When the model has no payment-type key yet, the selected display value is mapped
            // back to its key by scanning the lookup.
            if (DataStore.Model.Zahlart == null)
            {
                foreach (var kvp in zahlartLookup)
                {
                    if (kvp.Value.Equals(SelectedZahlart))
                    {
                        DataStore.Model.Zahlart = kvp.Key;
                        break;
                    }
                }
            }

            // The request is updated with status ORDERCREATED and the current time in every date
            // field.
            success = requestToPayService.Update(DataStore.Model);

            // Only a successful update resets the form; a failed one leaves the user's input in
            // place.
            if (success)
            {
                InitAfterSave(false);
            }

            return success;
        }

        /// <summary>
        /// Collects missing or invalid fields in the errors-and-warnings view model, shows it
        /// modally when it has any entry, and returns true when there are errors.
        /// </summary>
        private bool ValidateData()
        {
            var errorsAndWarnings = IoC.Get<IErrorsAndWarningsViewModel>();

            // The typed name wins over the selected entry's name and is written to the zName field
            // directly, without going through the ZName setter.
            var names = ZName ?? SelectedCustomerAndAccountViewModel?.Name;
            zName = names;

            var alias = names;
            // When the customer-id field is hidden, the name doubles as alias; otherwise the typed
            // alias or the selected entry's alias is used.
            if (IsKndIdVisible)
            {
                alias = ZAlias ?? SelectedCustomerAndAccountViewModel?.Alias;
            }

            DataStore.Model.ZAlias = alias;
            // Debtor
            if (string.IsNullOrEmpty(AAlias))
            {
                errorsAndWarnings.AddError("AAlias", Captions.Por_AAliasError);
            }

            // 0 is what OnAAccountChanging writes when no applicant account is selected.
            if (AKtoNr == 0)
            {
                errorsAndWarnings.AddError("AKtoNr", Captions.Por_AKtoNrError);
            }

            if (string.IsNullOrEmpty(names) || string.IsNullOrEmpty(alias))
            {
                errorsAndWarnings.AddError("ZAlias", Captions.Por_ENameError);
            }

            // The payer needs either an IBAN or a non-zero account number; a null account number
            // counts as missing.
            if (string.IsNullOrEmpty(ZIBAN) && (ZKtoNr == 0 || ZKtoNr == null))
            {
                errorsAndWarnings.AddError("ZIBAN", Captions.Por_EKtoNrError);
            }

            if (Betrag <= 0.0m)
            {
                errorsAndWarnings.AddError("Betrag", Captions.Por_BetragError);
            }

            // Dates are flagged only when equal to DateTime.MinValue.
            if (Zahldat == DateTime.MinValue)
            {
                errorsAndWarnings.AddError("Zahldat", Captions.Por_faelligError);
            }

            if (Abldat == DateTime.MinValue)
            {
                errorsAndWarnings.AddError("Abldat", Captions.Por_BeginnError);
            }

            if (string.IsNullOrEmpty(this.E2e_ref))
            {
                errorsAndWarnings.AddError("E2e_ref", Captions.Por_Rtp_E2eRef_Error);
            }

            if (string.IsNullOrEmpty(this.Zweck1))
            {
                errorsAndWarnings.AddError("Zweck1", Captions.Por_Rtp_VWZweck_Error);
            }

            // Warnings alone also open the dialog, but only errors block the save.
            if (!errorsAndWarnings.IsEmpty())
            {
                errorsAndWarnings.ShowModal();
            }

            // Includes HasErrors, the editor's own validation state, besides the errors collected
            // here.
            return HasErrors || errorsAndWarnings.HasErrors();
        }

        /// <summary>
        /// Runs after AAccount has been assigned and reads AAccount, not the parameter; it copies
        /// the account's key fields and loads its latest balance through the Balance setter so the
        /// balance labels refresh.
        /// </summary>
        protected void OnAAccountChanging(IApplicantAccount newValue)
        {
            if (AAccount != null)
            {
                AAlias = AAccount.Alias;
                AKtoNr = AAccount.KtoNr;
                ABLZ = AAccount.BLZ;

                var balanceService = IoC.Get<IBalanceService>();
                Balance = balanceService.GetLastBalanceBuByDateAndAlias(AAccount.Alias, DateTime.MaxValue);
            }
            else
            {
                // Without an account the fields are reset to empty and 0; the previous balance is
                // left unchanged.
                AAlias = String.Empty;
                AKtoNr = 0;
                ABLZ = 0;
            }

            RaisePropertyChanged(() => AKreditlinie);
            RaisePropertyChanged(() => TTAuftraggeber);
        }

        /// <summary>
        /// Refills the applicant list: a null or empty category shows all accounts from
        /// GetApplicantAccounts, any other keeps only accounts whose Kategorie equals it exactly.
        /// </summary>
        protected void OnAccountCategoryChanging(string newValue)
        {
            ApplicantAccounts.Clear();

            if (string.IsNullOrEmpty(newValue))
            {
                ApplicantAccounts.AddRange(GetApplicantAccounts());
            }
            else
            {
                ApplicantAccounts.AddRange(GetApplicantAccounts().Where(account => account.Kategorie == newValue));
            }

            // An empty result leaves AAccount as it was; otherwise the first account is selected.
            if (ApplicantAccounts.Count > 0)
            {
                AAccount = ApplicantAccounts[0];
            }
        }

        /// <summary>
        /// Supplies the accounts usable for payment orders in EUR; virtual so a derived editor can
        /// change the source.
        /// </summary>
        protected virtual IEnumerable<IApplicantAccount> GetApplicantAccounts()
        {
            var allApplicantAccounts = applicantAccountService.GetAll4PaymentOrders("EUR"); 
            return allApplicantAccounts;
        }

        /// <summary>
        /// Common handler for typed payer text. It marks the payer as new, mirrors the value into
        /// the matching Z* property (IBAN and BIC are also parsed), and keeps a placeholder entry
        /// selected at the top of the suggestion list and as the only payer-account entry.
        /// </summary>
        protected virtual void GenericTextInput(string displayText, SetValue setValue)
        {
            IsNewCustomer = true;
            var newCustomerAndAccount = new CustomerAndAccountViewModel();

            // The scratch entry exists only so the delegate can report its field id; the value is
            // written again below into the real placeholder.
            var fieldId = setValue.Invoke(newCustomerAndAccount, displayText);
            if (fieldId == FieldId.Id)
            {
                this.ZAlias = displayText;
            }

            if (fieldId == FieldId.Name)
            {
                this.ZName = displayText;
            }

            if (fieldId == FieldId.Iban)
            {
                this.ZIBAN = displayText;
                InitializeAccountFromIban(displayText);
            }

            if (fieldId == FieldId.Bic)
            {
                this.ZBIC = displayText;
                InitializeAccountFromBIC(displayText);
            }

            // If the placeholder is already selected it is updated in place, so typing character
            // by character does not create a new entry each time.
            if (this.NewCustomerAndAccount != null && SelectedCustomerAndAccountViewModel == this.NewCustomerAndAccount)
            {
                setValue.Invoke(this.NewCustomerAndAccount, displayText);
                // Guarantees the placeholder is the only payer-account entry.
                if (this.CustomerAccounts[0] != this.NewCustomerAndAccount)
                {
                    this.CustomerAccounts.Clear();
                    this.CustomerAccounts.Insert(0, this.NewCustomerAndAccount);
                }
                // The account entry is selected only when the placeholder has a non-empty IBAN
                // that matches; with no IBAN typed yet nothing is selected.
                SelectedCustomerAccountAndBankViewModel = CustomerAccounts.FirstOrDefault(x => (x?.Name == NewCustomerAndAccount?.Name) && (x?.Iban == NewCustomerAndAccount?.Iban) && !string.IsNullOrEmpty(NewCustomerAndAccount?.Iban));
            }
            else
            {
                // Otherwise any old placeholder is removed from both lists and replaced by a new
                // one. Example: after choosing an existing customer, typing "abc" in the name
                // field creates a placeholder with Name "abc", inserts it first in the suggestions
                // and selects it.
                if (this.NewCustomerAndAccount != null)
                {
                    this.CustomerAndAccountViewModels.Remove(this.NewCustomerAndAccount);
                    this.CustomerAccounts.Remove(this.NewCustomerAndAccount);
                }
                this.NewCustomerAndAccount = new CustomerAndAccountViewModel();

                setValue.Invoke(this.NewCustomerAndAccount, displayText);

                this.CustomerAndAccountViewModels.Insert(0, this.NewCustomerAndAccount);
                SelectedCustomerAndAccountViewModel = this.NewCustomerAndAccount;
                this.CustomerAccounts.Clear();
                this.CustomerAccounts.Insert(0, this.NewCustomerAndAccount);

                SelectedCustomerAccountAndBankViewModel = CustomerAccounts.FirstOrDefault(x => (x?.Name == NewCustomerAndAccount?.Name) && (x?.Iban == NewCustomerAndAccount?.Iban) && !string.IsNullOrEmpty (NewCustomerAndAccount?.Iban));
            }
        }

        /// <summary>
        /// Fills bank code, BIC, bank name and account number of the placeholder from a typed IBAN;
        /// each step stops silently on a negative SepaTools result or a value shorter than two
        /// characters.
        /// </summary>
        protected virtual void InitializeAccountFromIban(string value)
        {
            if (value.Length < 2)
            {
                return;
            }

            var land = value.Substring(0, 2);
            var check = SepaTools.Instance.CheckIbanLand(land, 1);
            if (check < 0)
            {
                return;
            }

            check = SepaTools.Instance.CheckIban(value);
            if (check < 0)
            {
                return;
            }

            // Splits the IBAN into bank code and account number as strings; they are parsed to
            // numbers below.
            var blzKonto = new SepaTools.BlzKontoStruct();
            check = SepaTools.Instance.GetBlzKonto(value, ref blzKonto);
            if (check < 0)
            {
                return;
            }
            
            // Nothing is written when no placeholder exists yet, even if the IBAN is valid.
            if (this.newCustomerAndAccount != null)
            {
                var kkvm = SelectedCustomerAndAccountViewModel;
                if (int.TryParse(blzKonto.BLZ, out var blzNr))
                {
                    this.newCustomerAndAccount.Iban = value;
                    this.ZIBAN = value;

                    // The selection captured in kkvm is written back after each group of
                    // assignments, so whatever the Z* setters do to the selection, it ends as the
                    // entry that was selected when parsing began.
                    SelectedCustomerAndAccountViewModel = kkvm;

                    this.newCustomerAndAccount.Blz = blzNr;
                    this.ZBLZ = blzNr;

                    SelectedCustomerAndAccountViewModel = kkvm;
                    var bank = bankService.GetByPK(blzNr);
                    if (bank != null)
                    {
                        this.newCustomerAndAccount.Bic = bank.BIC;
                        // The bank record's BLZ replaces the parsed bank code in ZBLZ once the
                        // bank is found.
                        this.ZBLZ = bank.BLZ;

                        SelectedCustomerAndAccountViewModel = kkvm;
                        this.newCustomerAndAccount.BankName = bank.Name;

                        SelectedCustomerAndAccountViewModel = kkvm;
                    }
                }

                // A non-numeric account part leaves KtoNr unchanged.
                var ktoNr = 0L;
                if (long.TryParse(blzKonto.Konto, out ktoNr))
                {
                    this.newCustomerAndAccount.KtoNr = ktoNr;
                    this.ZKtoNr = this.newCustomerAndAccount.KtoNr;

                    SelectedCustomerAndAccountViewModel = kkvm;
                }
            }
        }

        /// <summary>
        /// Only BIC text of 8 to 11 characters is processed; shorter or longer input, or null, does
        /// nothing here.
        /// </summary>
        protected virtual void InitializeAccountFromBIC(string value)
        {
            if (value?.Length >= 8 && value?.Length <= 11)
            {
                if (this.newCustomerAndAccount != null)
                {
                    // Stored at once only at length 8 or 11; a 9- or 10-character value reaches
                    // the placeholder only if the SEPA lookups below succeed.
                    if (value?.Length == 8 || value?.Length == 11)
                    {
                        this.newCustomerAndAccount.Bic = value;
                    }
                }

                // The participation check must succeed before the BIC details are fetched; both
                // use SepaTools result codes where negative stops the chain.
                var seaTeilnahme = 0;
                var check = SepaTools.Instance.CheckSEPATeilnahme(value, ref seaTeilnahme);
                if (check >= 0)
                {
                    var xmlBlzStruct = new XMLBLZStruct();
                    check = SepaTools.Instance.GetBICInfo(value, ref xmlBlzStruct);
                    if (check >= 0)
                    {
                        if (this.newCustomerAndAccount != null)
                        {
                            // From the BIC's bank code the bank record is looked up to fill bank
                            // code, BIC and bank name, restoring the captured selection after each
                            // group of assignments.
                            var kkvm = SelectedCustomerAndAccountViewModel;
                            if (int.TryParse(xmlBlzStruct.BLZ, out int blzNr))
                            {
                                this.newCustomerAndAccount.Blz = blzNr;
                                this.ZBLZ = blzNr;
                                SelectedCustomerAndAccountViewModel = kkvm;

                                this.newCustomerAndAccount.Bic = value;
                                this.ZBIC = value;
                                SelectedCustomerAndAccountViewModel = kkvm;

                                var bank = bankService.GetByPK(blzNr);
                                if (bank != null)
                                {
                                    this.newCustomerAndAccount.BankName = bank.Name;
                                    this.BankName = bank.Name;
                                    SelectedCustomerAndAccountViewModel = kkvm;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the applicant account with the one found by the new alias, unless the current
        /// account already has that alias.
        /// </summary>
        protected void OnAAliasChanging(string value)
        {
            if (AAccount == null || AAccount.Alias != value)
            {
                AAccount = applicantAccountService.GetByAlias(value);
            }
        }

        /// <summary>
        /// Routes IBAN input through GenericTextInput, which sets ZIBAN and parses bank data from
        /// it.
        /// </summary>
        protected virtual void EIBANTextInput(ProcessNewValueEventArgs eventArgs)
        {
            GenericTextInput(eventArgs.DisplayText, (kkvm, val) =>
                                                   {
                                                       kkvm.Iban = val;
                                                       return FieldId.Iban;
                                                   });
        }
       

        /// <summary>
        /// Lets the user pick a document for the request. The start folder is read from the user
        /// configuration and the chosen file's folder is written back, so the next dialog opens
        /// where the last file came from.
        /// </summary>
        private void ShowAuswählenFileDialog()
        {
            string fileName = null;
            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
            var configS = IoC.Get<IConfigurationService>();

            // Without a main window view model no dialog is shown and the file name stays null, so
            // nothing below runs.
            if (mainWindowViewModel != null)
            {
                var initialDirectory = configS.GetValue<string>("BELEGPFAD", "REQUESTTOPAY", ConfigFile.User);
                var filter =
                    "PDF-Dokument(*.pdf) | *.pdf" +
                    "|Word-Dokument (*.docx;*.doc)|*.docx;*.doc" +
                    "|Exel-Arbeitsblatt (*.xlsx;*.xls)|*.xlsx;*.xls" +
                    "|XML-Datei (*.xml)|*.xml" +
                    "|Alle Dateien (*.*)|*.*";
                fileName = mainWindowViewModel.ShowOpenFileDialog("Beleg der Zahlungsanforderung", filter, initialDirectory);
            }

            if (!string.IsNullOrEmpty(fileName))
            {
                // TrimStart removes the leading dot of the extension.
                var filetype = Path.GetExtension(fileName)?.TrimStart('.');
                var valid = false;
                // Accepted when the extension ends with pdf, xslt or xml, or starts with doc or
                // xsl; for example "docx" passes through the doc prefix test. The comparisons
                // ignore case.
                if (!string.IsNullOrEmpty(filetype))
                {
                    if (filetype.EndsWith("pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        valid = true;
                    }
                    else if (filetype.StartsWith("doc", StringComparison.OrdinalIgnoreCase))
                    {
                        valid = true;
                    }
                    else if (filetype.EndsWith("xslt", StringComparison.OrdinalIgnoreCase))
                    {
                        valid = true;
                    }
                    else if (filetype.StartsWith("xsl", StringComparison.OrdinalIgnoreCase))
                    {
                        valid = true;
                    }
                    else if (filetype.EndsWith("xml", StringComparison.OrdinalIgnoreCase))
                    {
                        valid = true;
                    }
                }

                // A rejected type clears Belegpath and keeps the previous Belegname.
                if (!valid)
                {
                    mainWindowViewModel.ShowMessageBoxError("Der Dateityp wird nicht unterstützt.\n\nGültig sind PDF-, WORD-, EXCEL-, XML-Dokumente und XSLT-Stylesheets.");
                    Belegpath = "";
                    return;
                }

                var info = new FileInfo(fileName);
                var fileSize = info.Length;
                // The limit is 10,000,000 bytes: a file of exactly that size is accepted, one byte
                // more is rejected and clears Belegpath.
                if (fileSize > 10000000) //>10MB
                {
                    mainWindowViewModel.ShowMessageBoxError("Der Datei ist zu groß. Es werden max. 10MB unterstützt.");
                    Belegpath = "";
                    return;
                }

                // The name is stored without extension, e.g. "report.pdf" gives "report".
                Belegpath = fileName;
                Belegname = Path.GetFileNameWithoutExtension(fileName);
                var newDir = Path.GetDirectoryName(fileName);
                configS.SetValue<string>("BELEGPFAD", newDir, "REQUESTTOPAY", ConfigFile.User);

            }
        }

        /// <summary>
        /// Deletes the current request only after a Yes/No confirmation whose default is No, then
        /// closes the editor.
        /// </summary>
        private void DeletePaymentOrder()
        {
            if (IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Por_DeleteMessage, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                requestToPayService.Delete(DataStore.Model);
                Close();

                // Broadcasts a "list" change for IRequestToPay through the global registry after
                // deletion.
                var notify = IoC.Get<IGlobalChangeNotifyRegistry>();
                notify.RaisePropertyChanged("list", null, "IRequestToPay", "");
            }
        }

        /// <summary>
        /// Makes sure the payer exists as customer and customer account, creating either when
        /// missing. In test-only mode it just reports whether both already exist. Returns false for
        /// an empty alias, a failed customer save, a missing record in test-only mode, or a
        /// rejected duplicate prompt.
        /// </summary>
        protected virtual bool SaveKundeKonto(bool testOnlyModeAndDoNotSave = false)
        {
            long ZKtoNr;
            int ZBLZ;
            bool success;

            var customerService = IoC.Get<ICustomerService>();

            // The alias defaults to the name and becomes ZAlias only when the customer-id field is
            // visible, matching ValidateData.
            string alias = ZName;

            var name = ZName;
            var iban = ZIBAN;

            if (IsKndIdVisible) 
            {
                alias = ZAlias;
            }


            if (!string.IsNullOrEmpty(alias))
            {
                // A customer is reused only if both alias and name match; otherwise a new one is
                // created with both values.
                var customer = customerService.GetFirstByAliasAndName(alias, name);

                if (customer == null)
                {
                    if (testOnlyModeAndDoNotSave)
                    {
                        return false;
                    }

                    customer = customerService.Create();
                    customer.Alias = alias;
                    customer.Name = name;

                    success = customerService.Update(customer);
                    if (!success)
                    {
                        return false;
                    }
                }

                // A null bank code or account number is compared as 0 when looking for an existing
                // account of this alias with the same IBAN.
                ZBLZ = this.ZBLZ ?? default(int);
                ZKtoNr = this.ZKtoNr ?? default(long);

                var customerAccountService = IoC.Get<ICustomerAccountService>();
                // An existing matching account means nothing needs saving and the method returns
                // true below.
                var ktoToSave = customerAccountService.GetAccountsByAlias(alias).FirstOrDefault(x => x.IBAN == iban && x.KtoNr == ZKtoNr && x.BLZ == ZBLZ);

                if (ktoToSave == null)
                {
                    if (testOnlyModeAndDoNotSave)
                    {
                        return false;
                    }

                    // The service builds the account from the IBAN; if that throws, the account is
                    // assembled by hand from the Z* values instead.
                    try
                    {
                        ktoToSave = customerAccountService.GetNewByIban(alias, iban);
                    }
                    catch (Exception)
                    {
                        ktoToSave = customerAccountService.Create();
                        ktoToSave.Alias = alias;
                        ktoToSave.IBAN = ZIBAN;
                        ktoToSave.BLZ = this.ZBLZ ?? default(int);
                        ktoToSave.KtoNr = ZKtoNr;

                        // For a 22-character German IBAN, characters 4 to 11 are the bank code and
                        // characters 12 to 21 the account number; both also overwrite ZBLZ and
                        // ZKtoNr.
                        if (ktoToSave.IBAN != null && ktoToSave.IBAN.StartsWith("DE") && ktoToSave.IBAN.Length == 22)
                        {
                            var bankNrStr = ktoToSave.IBAN.Substring(4, 8);
                            var backAccountNrStr = ktoToSave.IBAN.Substring(12);

                            // A non-numeric part yields 0 because TryParse sets its out value to 0
                            // on failure.
                            int.TryParse(bankNrStr, out var bankNr);
                            long.TryParse(backAccountNrStr, out var backAccountNr);

                            ktoToSave.BLZ = bankNr;
                            ktoToSave.KtoNr = backAccountNr;

                            this.ZBLZ = bankNr;
                            this.ZKtoNr = backAccountNr;
                        }
                    }

                    // Asks the user when the bank connection already exists; a No answer skips
                    // saving the account.
                    if (!checkIfNewCustomerAccountIsOk(ktoToSave))
                    {
                        return false;
                    }
                    ktoToSave.IBAN_ok = true;
                    ktoToSave.Swift = ZBIC;
                    // The country code is the first two IBAN characters, or null when the IBAN is
                    // missing or shorter; an IBAN starting with MC is stored with country code FR.
                    ktoToSave.ISOLKZ = ktoToSave.IBAN?.Length >= 2 ? ktoToSave.IBAN.Substring(0, 2) : null;
                    if (ktoToSave.ISOLKZ == "MC")
                    {
                        ktoToSave.ISOLKZ = "FR";
                    }
                    // Only German accounts and accounts without an IBAN keep a bank code and account
                    // number; all others store 0 for both.
                    if (ktoToSave.ISOLKZ != null && ktoToSave.ISOLKZ != "DE")
                    {
                        ktoToSave.BLZ = 0;
                        ktoToSave.KtoNr = 0;
                    }
                    // The account save result becomes the method's result.
                    return customerAccountService.Update(ktoToSave);
                }

                return true;
            }

            // Reached only when the alias is empty.
            return false;
        }

        /// <summary>
        /// Returns true when no stored customer account has the same connection, or when the user
        /// confirms saving anyway; any other answer returns false.
        /// </summary>
        protected bool checkIfNewCustomerAccountIsOk(ICustomerAccount account)
        {
            var result = true;

            var customerAccountService = IoC.Get<ICustomerAccountService>();
            // Matches first by IBAN over all accounts; an account without IBAN therefore matches
            // any stored account that also has none.
            var existingCustomerAccount = customerAccountService.GetAll().FirstOrDefault(x => x.IBAN == account.IBAN);

            // Falls back to bank code plus account number only when both are positive.
            if (existingCustomerAccount == null && account.BLZ > 0 && account.KtoNr > 0)
            {
                existingCustomerAccount = customerAccountService.GetAll().FirstOrDefault(x => (x.BLZ == account.BLZ) && (x.KtoNr == account.KtoNr));
            }

            if (existingCustomerAccount != null)
            {
                var text = string.Empty;
                // The wording differs: same alias means the connection already exists for this
                // payer; another alias names that payer and asks whether to save anyway. Both show
                // Yes/No with Yes as default.
                if (existingCustomerAccount.Alias.Equals(account.Alias))
                {
                    text = "Bankverbindung existiert bereits bei diesem Zahlungsempfänger/-pflichtigen!";
                }
                else
                {
                    text = "Bankverbindung bereits beim\nZahlungsempfänger / -pflichtigen '";
                    text += existingCustomerAccount.Alias;
                    text += "' vorhanden.\n\nTrotzdem speichern?";
                }

                var resultYesNo = MessageBoxResult.Cancel;

                resultYesNo = IoC.Get<IMainWindowViewModel>().ShowMessageBox(text, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                if (MessageBoxResult.Yes != resultYesNo)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a PDF document from the editor's current values and shows it in a print preview
        /// tab.
        /// </summary>
        protected override void ExecutePrintCommand()
        {
            // The async lambda is passed as an Action, so it runs as async void and Invoke returns
            // once the first await yields.
            Application.Current.Dispatcher.Invoke(async () =>
            {

                var document = RequestToPayFileHelper.createDocumentRTP(this);
                var viewModel = IoC.Get<IMainWindowViewModel>();

                // Sets the preview tab's title from the print-document caption.
                Action<IPdfPrintPreviewViewModel> cnfg = (vm) => {                     
                    vm.DisplayName = TabLimitHelper.GetTabTitle(null, ProfiCash.Common.Resources.Captions.RTP_Print_Document_Title);
                };


                // A fresh GUID is passed as the identifier on each print, and the document is
                // loaded into the preview view model in the callback.
                await viewModel.SelectAndAddViewModelIfNotExists(cnfg, (vm, exists) =>
                {
                    vm.LoadData(document);
                }, Guid.NewGuid().ToString());
            });
        }
    }
}
