/*
 * Base view model for editing one payment order in a docking pane. Its properties wrap fields of
 * DataStore.Model and write them through DataStore.SetData, and many setters call an overridable
 * On...Changing hook that derived editors fill in. The counterparty (E...) fields are filled in
 * one of two ways: by picking a row from CustomerAndAccountViewModels, which SearchCustomer loads
 * in the background, or by typing freely, which GenericTextInput turns into one temporary
 * NewCustomerAndAccount row kept at the top of the lists. The date fields are chained: changes to
 * Beginn, faellig or LS_Art, and the due-date commands, go through CalcDueDate and
 * CalculateDebitBegin, which ask the payment order service for the latest send date. When saving,
 * a derived class can call SaveKundeKonto to find or create the matching customer and bank account
 * records, with a duplicate check that asks the user.
 */
using Caliburn.Micro;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Properties;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static ProfiCash.Common.SepaTools;

namespace ProfiCash.ViewModels.PaymentOrder
{
    /// <summary>
    /// Abstract: a derived editor supplies Save and fills in whichever of the empty On...Changing
    /// hooks it needs. The non-empty hooks here (faellig, Beginn, Turnus, EIBAN, EBIC, LS_Art) hold
    /// the shared date and counterparty logic, so an override that skips base calls also drops that
    /// logic.
    /// </summary>
    public abstract class BaseOrderManagementViewModel : DockingViewModel<IPaymentOrder>, IBaseOrderManagementViewModel
    {
        protected const int VerwendungsschluesselTextId = 10200;
        protected const int TurnusTextId = 10000;
        protected DelegateCommand closeCommand;
        protected DelegateCommand saveCommand;
        protected DelegateCommand<ProcessNewValueEventArgs> customerAndAccountEIbanTextInputCommand;
        protected DelegateCommand<ProcessNewValueEventArgs> customerAndAccountEBicTextInputCommand;
        protected ICommand dueMinusCommand;
        protected ICommand duePlusCommand;
        protected ICommand keyDownOnVWZ1Command;
        protected ICommand keyDownOnVWZ2Command;
        protected ICommand keyDownOnVWZ3Command;
        protected ICommand idSuggestionChosenCommand;
        protected ICommand idQuerySubmittedCommand;
        protected ICommand idTextChangedCommand;
        protected ICommand nameSuggestionChosenCommand;
        protected ICommand nameQuerySubmittedCommand;
        protected ICommand nameTextChangedCommand;
        protected DateTime storedBeginn;
        protected readonly IApplicantAccountService applicantAccountService;
        protected readonly IBankService bankService;
        /// <summary>
        /// Backing field of EName. Unlike the other E properties, the name lives only in the view
        /// model and not in DataStore.Model.
        /// </summary>
        protected string eName;

        /// <summary>
        /// ExecuteSaveCommand calls this without arguments, so the save command always saves and
        /// closes. Pass false to keep the pane open after saving.
        /// </summary>
        public abstract bool Save(bool closeAfterSave = true);

        /// <summary>
        /// Each command is created the first time its property is read and cached in its field, so
        /// every later read returns the same instance.
        /// </summary>
        public ICommand CustomerAndAccountEIBANTextInputCommand
        {
            get
            {
                return customerAndAccountEIbanTextInputCommand ?? (customerAndAccountEIbanTextInputCommand = new DelegateCommand<ProcessNewValueEventArgs>(EIBANTextInput));
            }
        }

        public ICommand CustomerAndAccountEBICTextInputCommand
        {
            get
            {
                return customerAndAccountEBicTextInputCommand ?? (customerAndAccountEBicTextInputCommand = new DelegateCommand<ProcessNewValueEventArgs>(EBICTextInput));
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                if (this.closeCommand == null)
                    this.closeCommand = new DelegateCommand(new Action(this.Close));
                return this.closeCommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                // The save command can run only while CanSave reports pending changes.
                if (this.saveCommand == null)
                    this.saveCommand = new DelegateCommand(new Action(this.ExecuteSaveCommand), new Func<bool>(this.CanSave));
                return this.saveCommand;
            }
        }

        public ICommand DueMinusCommand
        {
            get { return dueMinusCommand ?? (dueMinusCommand = new DelegateCommand(DueMinus)); }
        }

        public ICommand DuePlusCommand
        {
            get { return duePlusCommand ?? (duePlusCommand = new DelegateCommand(DuePlus)); }
        }

        public ICommand KeyDownOnVWZ1Command
        {
            get
            {
                return keyDownOnVWZ1Command ?? (keyDownOnVWZ1Command = new DelegateCommand<KeyEventArgs>(KeyDownOnVWZ1));
            }
        }

        public ICommand KeyDownOnVWZ2Command
        {
            get
            {
                return keyDownOnVWZ2Command ?? (keyDownOnVWZ2Command = new DelegateCommand<KeyEventArgs>(KeyDownOnVWZ2));
            }
        }

        public ICommand KeyDownOnVWZ3Command
        {
            get
            {
                return keyDownOnVWZ3Command ?? (keyDownOnVWZ3Command = new DelegateCommand<KeyEventArgs>(KeyDownOnVWZ3));
            }
        }

        protected virtual void KeyDownOnVWZ1(KeyEventArgs args)
        {
            if (Zweck1?.Length >= 35)
            {
                FocusVWZ2 = false;
                FocusVWZ2 = true;
            }
        }

        protected virtual void KeyDownOnVWZ2(KeyEventArgs args)
        {
            if (Zweck2?.Length >= 35)
            {
                FocusVWZ3 = false;
                FocusVWZ3 = true;
            }
        }

        protected virtual void KeyDownOnVWZ3(KeyEventArgs args)
        {
            if (Zweck3?.Length >= 35)
            {
                FocusVWZ4 = false;
                FocusVWZ4 = true;
            }
        }

        /// <summary>
        /// CalcDueDate's default direction '-' moves faellig back by one turnus step before the
        /// send date is recomputed.
        /// </summary>
        protected virtual void DueMinus()
        {
            CalcDueDate();
        }

        /// <summary>
        /// '+' moves faellig forward by one turnus step.
        /// </summary>
        protected virtual void DuePlus()
        {
            CalcDueDate('+');
        }

        /// <summary>
        /// The cast with as yields null when the chosen item is not an
        /// ICustomerAndAccountViewModel, and that null clears the selection.
        /// </summary>
        public ICommand IdSuggestionChosenCommand
        {
            get
            {
                return idSuggestionChosenCommand ?? (idSuggestionChosenCommand = new DelegateCommand<AutoSuggestEditSuggestionChosenEventArgs>((e =>
                {
                    this.SelectedCustomerAndAccountViewModel = e.SelectedItem as ICustomerAndAccountViewModel;
                })));
            }
        }

        public ICommand IdQuerySubmittedCommand
        {
            get
            {
                // Submitting the ID box searches by alias. An empty text loads all customers (see
                // SearchCustomer).
                return idQuerySubmittedCommand ?? (idQuerySubmittedCommand = new DelegateCommand<AutoSuggestEditQuerySubmittedEventArgs>((e =>
                {
                    SearchCustomer(e.Text, CustomerSearchType.Alias);
                })));
            }
        }

        public ICommand IdTextChangedCommand
        {
            get
            {
                return idTextChangedCommand ?? (idTextChangedCommand = new DelegateCommand<AutoSuggestEditTextChangedEventArgs>((e =>
                {
                    // Only keyboard edits create a free-typed counterparty. Text that the control
                    // sets for another reason does not start a new entry.
                    if (e.Reason == AutoSuggestEditChangeTextReason.ByKeyboard)
                    {
                        // The lambda writes the typed text into the row it is given and tells
                        // GenericTextInput which field that text belongs to.
                        GenericTextInput(e.Text, (kkvm, val) =>
                        {
                            kkvm.Alias = val;
                            return FieldId.Id;
                        });
                    }
                })));
            }
        }

        public ICommand NameSuggestionChosenCommand
        {
            get
            {
                return nameSuggestionChosenCommand ?? (nameSuggestionChosenCommand = new DelegateCommand<AutoSuggestEditSuggestionChosenEventArgs>((e =>
                {
                    this.SelectedCustomerAndAccountViewModel = e.SelectedItem as ICustomerAndAccountViewModel;
                })));
            }
        }

        public ICommand NameQuerySubmittedCommand
        {
            get
            {
                return nameQuerySubmittedCommand ?? (nameQuerySubmittedCommand = new DelegateCommand<AutoSuggestEditQuerySubmittedEventArgs>((e =>
                {
                    // The name box searches by customer name; otherwise it behaves like the ID
                    // box.
                    SearchCustomer(e.Text, CustomerSearchType.Name);
                })));
            }
        }

        public ICommand NameTextChangedCommand
        {
            get
            {
                return nameTextChangedCommand ?? (nameTextChangedCommand = new DelegateCommand<AutoSuggestEditTextChangedEventArgs>((e =>
                {
                    if (e.Reason == AutoSuggestEditChangeTextReason.ByKeyboard)
                    {
                        GenericTextInput(e.Text, (kkvm, val) =>
                        {
                            kkvm.Name = val;
                            return FieldId.Name;
                        });
                    }
                })));
            }
        }

        public virtual void Undo()
        {
            DataStore.Undo();
        }

        public virtual bool CanUndo()
        {
            return true;
        }

        /// <summary>
        /// Hands DataStore a new order object created by the payment order service.
        /// </summary>
        public virtual void Refresh()
        {
            DataStore.Refresh(PaymentOrderService.Create());
        }

        public virtual bool CanRefresh()
        {
            return true;
        }

        public virtual void ExecuteSaveCommand()
        {
            this.Save();
        }

        /// <summary>
        /// Saving is enabled only while HasChanges is true.
        /// </summary>
        public virtual bool CanSave()
        {
            return HasChanges;
        }

        public IPaymentOrderService PaymentOrderService { get; set; }

        /// <summary>
        /// Fixed lower bounds for the two dropdown popups. The current widths below are user
        /// settings.
        /// </summary>
        public double CustomerAndAccountGridPopupMinWidth { get; set; } = 500;

        public double AccountGridPopupMinWidth { get; set; } = 450;

        public BaseOrderManagementViewModel(IPaymentOrderService paymentOrderService, IApplicantAccountService applicantAccountService, IBankService bankService, Guid id, string displayName, DevExpress.Xpf.LayoutControl.Dock position, Orientation orientation)
           : base(id, displayName, position, orientation)
        {
            this.PaymentOrderService = paymentOrderService;
            this.applicantAccountService = applicantAccountService;
            this.bankService = bankService;

            // Restores the popup widths that OnClosed writes to the settings.
            CustomerAndAccountGridPopupWidth = Settings.Default.PaymentEditorCustomerAndAccountGridPopupWidth;
            AccountGridPopupWidth = Settings.Default.PaymentEditorAccountGridPopupWidth;
        }

        /// <summary>
        /// Builds one row per customer account, joining customers to accounts by alias without
        /// regard to case: alias "Abc" matches account alias "ABC". The inner join drops customers
        /// that have no account. The left join on BLZ keeps an account whose bank is unknown and
        /// gives it a null Bank. Rows are ordered by account Nr.
        /// </summary>
        protected virtual void InitCustomerAndAccountViewModels(List<ICustomer> customers, List<ICustomerAccount> currentCustomerAccounts, List<IBank> banks)
        {
            var CustomerAndAccounts = (from cust in customers
                                       join customerAccounts in currentCustomerAccounts
                                       on cust.Alias.ToLower() equals customerAccounts.Alias.ToLower()
                                       join ban in banks
                                       on customerAccounts.BLZ equals ban.BLZ
                                       into cab
                                       from r in cab.DefaultIfEmpty()
                                       orderby customerAccounts.Nr
                                       select new CustomerAndAccountViewModel
                                       {
                                           Customer = cust,
                                           CustomerAccount = customerAccounts,
                                           Bank = r
                                       })
                                      .ToArray();

            // ReplaceRange swaps the whole list, which also removes any free-typed row.
            // SearchCustomer puts that row back afterwards.
            CustomerAndAccountViewModels.ReplaceRange(CustomerAndAccounts);
        }

        /// <summary>
        /// Only yields, so the call still completes asynchronously. Derived editors override it to
        /// load their data.
        /// </summary>
        public virtual async Task LoadData()
        {
            await Task.Yield();
        }

        public virtual async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        /// <summary>
        /// Started as fire-and-forget by the query-submitted commands. It collects customers, their
        /// accounts and the banks of those accounts inside Task.Run, then rebuilds the picker rows
        /// once that work completes.
        /// </summary>
        protected virtual async void SearchCustomer(string query, CustomerSearchType type)
        {
            // Once the view model is destroyed, no search is started.
            if (IsDestroyed) return;

            ShowCustomerLoadingPanel = true;

            // ILoadDataHelper.LoadData supplies the token source tks. Its token cancels the
            // customer queries and the Task.Run itself.
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var banks = new List<IBank>();
                var customers = new List<ICustomer>();
                var currentCustomerAccounts = new List<ICustomerAccount>();

                await Task.Run(() =>
                {
                    var customerAccountService = IoC.Get<ICustomerAccountService>();
                    var customerService = IoC.Get<ICustomerService>();

                    // A null or empty query loads every customer.
                    if (string.IsNullOrEmpty(query))
                    {
                        foreach (var customer in customerService.GetAll(tks.Token))
                        {
                            customers.Add(customer);
                        }
                    }
                    else
                    {
                        // Otherwise it loads the customers that match the query by the requested
                        // type. It also adds the owners of accounts whose Bezeichng contains the
                        // query, ignoring case.
                        foreach (var customer in customerService.GetCustomersContaining(query, type, tks.Token))
                        {
                            customers.Add(customer);
                        }

                        // The Contains check keeps a customer that was found both ways from being
                        // listed twice.
                        foreach (var ca in customerAccountService.GetAll(CancellationToken.None).Where(x => x.Bezeichng.ToLower().Contains(query.ToLower())))
                        {
                            var cust = customerService.GetByPK(ca.Alias);
                            if (!customers.Contains(cust))
                            {
                                customers.Add(cust);
                            }
                        }
                    }
                    // Collects the accounts of every gathered customer, flattening the per-alias
                    // groups. It then loads only the banks for the distinct BLZ values among those
                    // accounts.
                    currentCustomerAccounts = customerAccountService.GetAccountsByAliases(customers.Select(x => x.Alias), tks.Token).SelectMany(x => x.Value).ToList();
                    banks = bankService.GetBanks(currentCustomerAccounts.Select(x => x.BLZ).Distinct(), tks.Token).ToList();
                }, tks.Token);

                // ReplaceRange inside InitCustomerAndAccountViewModels drops the free-typed row,
                // so the row is inserted again at index 0.
                this.InitCustomerAndAccountViewModels(customers, currentCustomerAccounts, banks);
                if (NewCustomerAndAccount != null)
                {
                    CustomerAndAccountViewModels.Insert(0, NewCustomerAndAccount);
                }
            });

            // Hidden again only after LoadData has returned.
            ShowCustomerLoadingPanel = false;
        }

        protected virtual IEnumerable<IApplicantAccount> GetApplicantAccounts()
        {
            // Only applicant accounts offered for EUR payment orders.
            return applicantAccountService.GetAll4PaymentOrders("EUR");
        }

        /// <summary>
        /// Reads the first two characters of the turnus key. "e " gives 0, "n " gives -1, and
        /// anything else is parsed as a number, so a key starting "03" gives 3. A null turnus or a
        /// key shorter than two characters gives -1. A prefix that is not numeric makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        protected virtual int turnus2int()
        {
            if (turnus?.KeyField == null || turnus.KeyField.Length < 2)
            {
                return -1;
            }
            string s = turnus.KeyField.Substring(0, 2);
            switch (s)
            {
                case "e ":
                    return 0;
                case "n ":
                    return -1;
                default:
                    return Convert.ToInt32(s);
            }
        }

        /// <summary>
        /// pm picks the mode. '-' (the default) moves faellig back by one turnus step and '+' moves
        /// it forward. ' ' and 'x' keep faellig as it is and only recompute the latest send date.
        /// Without an applicant BLZ nothing is computed and the send-date text is cleared.
        /// </summary>
        protected virtual void CalcDueDate(char pm = '-')
        {
            if (ABLZ.HasValue)
            {
                DateTime date;

                IPaymentOrderService paymentOrderService = IoC.Get<IPaymentOrderService>();
                if (pm != 'x' && pm != ' ')
                {
                    int siz = turnus2int();
                    // A turnus of 0 or -1 from turnus2int never shifts the date. Example: a step
                    // of 3 with '-' passes -3 to IzvFaellig.
                    if (siz > 0)
                    {
                        if (pm == '-') siz = -siz;
                        paymentOrderService.IzvFaellig(faellig, siz, out var tmpDate);
                        // Written straight into the model, not through the faellig setter, so
                        // OnFaelligChanging does not call CalcDueDate again. The dirty flag and
                        // the notification are therefore set by hand.
                        DataStore.Model.faellig = tmpDate;
                        DataStore.IsDirty = true;
                        RaisePropertyChanged(() => faellig);
                    }
                }

                // Returns the day as a yyyyMMdd integer, plus hour, minute, and the flag that
                // IsSpaetesterVersandVisible uses. It is always computed with '-' from the current
                // faellig.
                var day = paymentOrderService.GetLatestDeliveryDate(TxtSchl, bank_vw, ABLZ, AAccount, faellig, LS_Art, out int hour, out int minute, out bool spaet, '-');

                IsSpaetesterVersandVisible = spaet;
                // Builds a twelve-character yyyyMMddHHmm string: hour 9 and minute 5 append
                // "0905". If parsing fails, for example because day is 0, TryParseExact leaves
                // date at DateTime.MinValue.
                string s = $"{day:d8}" + $"{hour:d2}" + $"{minute:d2}";
                DateTime.TryParseExact(s, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
                Dat_Versand = date;

                // The caption is used as a format string, with the send date as its argument.
                SpaetesterVersand = string.Format(Captions.Por_SpaetVers, date);
            }
            else
            {
                // With no applicant BLZ the text is emptied, and IsSpaetesterVersandVisible then
                // reads false whatever its flag is.
                SpaetesterVersand = string.Empty;
            }
        }

        /// <summary>
        /// For a new debit order with an applicant BLZ, moves Beginn to the delivery day computed
        /// forward ('+') from the current Beginn. In edit mode the stored Beginn is kept. In every
        /// case the send date is then recomputed without shifting faellig.
        /// </summary>
        protected virtual void CalculateDebitBegin()
        {
            if (ABLZ.HasValue && isDebit && !InEditMode)
            {
                IPaymentOrderService paymentOrderService = IoC.Get<IPaymentOrderService>();
                int day = paymentOrderService.GetLatestDeliveryDate(TxtSchl, bank_vw, ABLZ, AAccount, Beginn, LS_Art, out int hour, out int minute, out bool spaet, '+');
                string s = $"{day:d8}" + $"{hour:d2}" + $"{minute:d2}";
                DateTime.TryParseExact(s, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date);
                // The Beginn setter also copies the date into faellig and runs OnBeginnChanging.
                // The send date is therefore computed there and again on the next line.
                Beginn = date;
            }
            CalcDueDate(' ');
        }

        public event EventHandler Saved;

        protected virtual void RaiseSavedEvent()
        {
            Saved?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Makes sure the entered counterparty exists as a customer with a matching bank account,
        /// and creates either one when it is missing. With testOnlyModeAndDoNotSave the method only
        /// checks: it returns true only when both already exist, and it writes nothing. It returns
        /// false for an empty alias, a failed update, or a duplicate the user rejects.
        /// </summary>
        protected virtual bool SaveKundeKonto(bool testOnlyModeAndDoNotSave = false)
        {
            ICustomerService customerService = IoC.Get<ICustomerService>();
            ICustomerAccountService customerAccountService = IoC.Get<ICustomerAccountService>();

            // The name doubles as the alias unless the customer-ID field is visible, in which case
            // EAlias is used.
            string alias = EName;
            string name = EName;
            string iban = EIBAN;

            // A null BLZ or account number compares as 0 in the account matches below.
            int newBLZ = EBLZ.GetValueOrDefault();
            long newKTONR = EKtoNr.GetValueOrDefault();

            if (IsKndIdVisible)
            {
                alias = EAlias;
            }

            // An empty alias cannot identify a customer, so the method ends with false at the
            // bottom.
            if (!string.IsNullOrEmpty(alias))
            {
                // Kunde mit Alias und Name suchen
                ICustomer customer = customerService.GetFirstByAliasAndName(alias, name);
                // With a separate ID field, the typed ID may not match the typed name. In that
                // case the code looks for a customer with exactly this name (the service returns
                // prefix matches) who already owns an account with the same IBAN, account number
                // and BLZ. It adopts that customer's alias, so the account lookup below finds the
                // account.
                if (customer == null && IsKndIdVisible)
                {
                    // Customer mit Name und AccountIBAN, EBLZ und EKtoNr
                    var items = customerService.GetCustomersStartingWith(name, CustomerSearchType.Name);
                    foreach (var item in items)
                    {
                        if (item.Name == name)
                        {
                            var acc = customerAccountService.GetAccountsByAlias(item.Alias).FirstOrDefault(x => x.IBAN == iban && x.KtoNr == newKTONR && x.BLZ == newBLZ);

                            if (acc != null)
                            {
                                customer = item;
                                alias = customer.Alias;
                                break;
                            }
                        }
                    }
                }

                // Still no customer: test mode stops here with false. Otherwise a customer is
                // created from the entered alias and name.
                if (customer == null)
                {
                    if (testOnlyModeAndDoNotSave)
                    {
                        return false;
                    }
                    customer = customerService.Create();
                    customer.Alias = alias;
                    customer.Name = name;

                    if (!customerService.Update(customer))
                    {
                        return false;
                    }
                }

                // BankAccount suchen
                ICustomerAccount IAccount = customerAccountService.GetAccountsByAlias(alias).FirstOrDefault(x => x.IBAN == iban && x.KtoNr == newKTONR && x.BLZ == newBLZ);
                // This alias has no account matching all three values, so one is built. In test
                // mode that means false.
                if (IAccount == null)
                {
                    if (testOnlyModeAndDoNotSave)
                    {
                        return false;
                    }

                    // GetNewByIban is tried first. If it throws, the account is built by hand from
                    // the entered fields.
                    try
                    {
                        IAccount = customerAccountService.GetNewByIban(alias, iban);
                    }
                    catch (Exception)
                    {
                        IAccount = customerAccountService.Create();
                        IAccount.Alias = alias;
                        IAccount.IBAN = EIBAN;

                        IAccount.BLZ = EBLZ.GetValueOrDefault();
                        IAccount.KtoNr = EKtoNr.GetValueOrDefault();

                        // A German IBAN has 22 characters: the country code, two check digits, the
                        // 8-digit BLZ from index 4 and the 10-digit account number from index 12.
                        // Those parts replace BLZ and account number and are copied back into the
                        // form. A part that fails to parse becomes 0.
                        if (IAccount.IBAN != null && IAccount.IBAN.StartsWith("DE") && IAccount.IBAN.Length == 22)
                        {
                            string sblz = IAccount.IBAN.Substring(4, 8);
                            string sktono = IAccount.IBAN.Substring(12);
                            int.TryParse(sblz, out var tmpblz);
                            long.TryParse(sktono, out var tmpktonr);
                            IAccount.BLZ = tmpblz;
                            IAccount.KtoNr = tmpktonr;
                            EBLZ = tmpblz;
                            EKtoNr = tmpktonr;
                        }
                    }

                    // This check may ask the user a question. Declining aborts without writing the
                    // account.
                    if (!checkIfNewCustomerAccountIsOk(IAccount))
                    {
                        return false;
                    }

                    // Before the update the account is marked as IBAN-checked and given the
                    // entered BIC.
                    IAccount.IBAN_ok = true;

                    IAccount.Swift = EBIC;

                    //  debitMode == true -> Zahlungspflichtier
                    IAccount.LS = isDebit;

                    // The country code is taken from the IBAN prefix, with "MC" stored as "FR".
                    // Non-German accounts keep no BLZ or account number, so only the IBAN
                    // identifies them; an account without an IBAN keeps both.
                    IAccount.ISOLKZ = IAccount.IBAN?.Length >= 2 ? IAccount.IBAN.Substring(0, 2) : null;

                    if (IAccount.ISOLKZ == "MC")
                    {
                        IAccount.ISOLKZ = "FR";
                    }

                    if (IAccount.ISOLKZ != null && IAccount.ISOLKZ != "DE")
                    {
                        IAccount.BLZ = 0;
                        IAccount.KtoNr = 0;
                    }

                    // The account service's update result becomes the method's result.
                    return customerAccountService.Update(IAccount);
                }
                // A matching account already exists, so nothing is written.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tells GenericTextInput which counterparty field the typed text belongs to.
        /// </summary>
        protected enum FieldId
        {
            Id,
            Name,
            Iban,
            Bic
        }

        /// <summary>
        /// Writes the text into a row and returns the field it wrote, so one method serves all four
        /// inputs.
        /// </summary>
        protected delegate FieldId SetValue(CustomerAndAccountViewModel kkvm, string val);

        /// <summary>
        /// Central handler for free typing in the ID, name, IBAN and BIC boxes. It stores the text
        /// in the matching E property and keeps exactly one free-typed row, NewCustomerAndAccount,
        /// at the top of both pick lists.
        /// </summary>
        protected virtual void GenericTextInput(string displayText, SetValue setValue)
        {
            // Any typed edit marks the counterparty as new. Picking a different existing row
            // resets this in OnSelectedCustomerAndAccountViewModelChanged.
            IsNewCustomer = true;

            // Throwaway row: calling setValue on it only reveals which field is being edited.
            CustomerAndAccountViewModel kkvm = new CustomerAndAccountViewModel();
            var senderField = setValue(kkvm, displayText);

            if (senderField == FieldId.Id)
            {
                EAlias = displayText;
            }
            if (senderField == FieldId.Name)
            {
                EName = displayText;
            }
            // IBAN and BIC input also try to fill in the remaining account data. Those helpers act
            // only on an existing free-typed row, so the first keystroke, which comes before the
            // row is created here, sets only the E property.
            if (senderField == FieldId.Iban)
            {
                EIBAN = displayText;
                InitializeAccountFromIban(displayText);
            }
            if (senderField == FieldId.Bic)
            {
                EBIC = displayText;
                InitializeAccountFromBIC(displayText);
            }

            // A new free-typed row is built when none exists or when another row is selected. The
            // old row, if any, is removed from both lists first, so at most one exists.
            if (NewCustomerAndAccount == null || SelectedCustomerAndAccountViewModel != NewCustomerAndAccount)
            {
                if (NewCustomerAndAccount != null)
                {
                    CustomerAndAccountViewModels.Remove(NewCustomerAndAccount);
                    CustomerAccounts.Remove(NewCustomerAndAccount);
                }
                NewCustomerAndAccount = new CustomerAndAccountViewModel();
                setValue(NewCustomerAndAccount, displayText);

                CustomerAndAccountViewModels.Insert(0, NewCustomerAndAccount);
                // Selecting the row runs OnSelectedCustomerAndAccountViewModelChanged, which
                // copies this row's fields into the E properties and rebuilds CustomerAccounts.
                // The next lines then reset CustomerAccounts to hold only this row.
                SelectedCustomerAndAccountViewModel = NewCustomerAndAccount;
                CustomerAccounts.Clear();
                CustomerAccounts.Insert(0, NewCustomerAndAccount);
                // CustomerAccounts holds only the new row, so the account picker gets it when its
                // IBAN is not empty and gets null otherwise.
                SelectedCustomerAccountAndBankViewModel = CustomerAccounts.FirstOrDefault(x => (x?.Name == NewCustomerAndAccount?.Name) && x?.Iban == NewCustomerAndAccount?.Iban && !string.IsNullOrEmpty(NewCustomerAndAccount?.Iban));
            }
            else
            {
                // The free-typed row is still selected: only its field is updated, and it is put
                // back as the only account row if something else took index 0.
                setValue(NewCustomerAndAccount, displayText);
                if (CustomerAccounts[0] != NewCustomerAndAccount)
                {
                    CustomerAccounts.Clear();
                    CustomerAccounts.Insert(0, NewCustomerAndAccount);
                }
                SelectedCustomerAccountAndBankViewModel = CustomerAccounts.FirstOrDefault(x => x.Name == NewCustomerAndAccount?.Name && x.Iban == NewCustomerAndAccount?.Iban && !string.IsNullOrEmpty(NewCustomerAndAccount?.Iban));
            }
        }

        /// <summary>
        /// Used by the IBAN editor's new-value event, routed as FieldId.Iban.
        /// </summary>
        protected virtual void EIBANTextInput(ProcessNewValueEventArgs eventArgs)
        {
            GenericTextInput(eventArgs.DisplayText, (kkvm, val) =>
            {
                kkvm.Iban = val;
                return FieldId.Iban;
            });
        }

        protected virtual void EBICTextInput(ProcessNewValueEventArgs eventArgs)
        {
            GenericTextInput(eventArgs.DisplayText, (kkvm, val) =>
            {
                kkvm.Bic = val;
                return FieldId.Bic;
            });
        }

        /// <summary>
        /// Checks the country code, then the whole IBAN, then splits the IBAN into BLZ and account
        /// number through SepaTools. A negative result from any of these calls ends the chain
        /// without a message. The results go into the free-typed row and the E properties, together
        /// with BIC and bank name when the bank table knows the BLZ.
        /// </summary>
        protected virtual void InitializeAccountFromIban(string value)
        {
            if (value.Length < 2)
            {
                return;
            }
            var ch = SepaTools.Instance.CheckIbanLand(value.Substring(0, 2), 1);
            if (ch >= 0)
            {
                ch = SepaTools.Instance.CheckIban(value);
                if (ch >= 0)
                {
                    SepaTools.BlzKontoStruct s = new SepaTools.BlzKontoStruct();
                    ch = SepaTools.Instance.GetBlzKonto(value, ref s);

                    if (ch >= 0 && newCustomerAndAccount != null)
                    {
                        // Setting E properties can move the selection: OnEIBANChanging reassigns
                        // SelectedCustomerAndAccountViewModel. So the selection taken here is
                        // restored after each step.
                        var selected = SelectedCustomerAndAccountViewModel;

                        int blz = 0;
                        // A BLZ that is not numeric skips the bank part, but the account number
                        // below is still tried.
                        if (int.TryParse(s.BLZ, out blz))
                        {
                            newCustomerAndAccount.Iban = value;
                            EIBAN = value;
                            SelectedCustomerAndAccountViewModel = selected;
                            newCustomerAndAccount.Blz = blz;
                            EBLZ = blz;
                            SelectedCustomerAndAccountViewModel = selected;

                            var bank = bankService.GetByPK(blz);

                            if (bank != null)
                            {
                                newCustomerAndAccount.Bic = bank.BIC;
                                EBIC = bank.BIC;
                                SelectedCustomerAndAccountViewModel = selected;
                                newCustomerAndAccount.BankName = bank.Name;
                                SelectedCustomerAndAccountViewModel = selected;
                            }
                        }

                        long ktonr = 0;
                        if (long.TryParse(s.Konto, out ktonr))
                        {
                            newCustomerAndAccount.KtoNr = ktonr;
                            EKtoNr = newCustomerAndAccount.KtoNr;
                            SelectedCustomerAndAccountViewModel = selected;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts 8 to 11 characters. The free-typed row's Bic is set early only for the lengths 8
        /// and 11. The SEPA-participation check and the BIC lookup must both return a non-negative
        /// result before BLZ, BIC and bank name are taken over, with the selection restored after
        /// each change as in InitializeAccountFromIban.
        /// </summary>
        protected virtual void InitializeAccountFromBIC(string value)
        {
            if (value?.Length >= 8 && value?.Length <= 11)
            {
                if (newCustomerAndAccount != null && (value?.Length == 8 || value?.Length == 11))
                {
                    newCustomerAndAccount.Bic = value;
                }

                int opt = 0;
                var ch = SepaTools.Instance.CheckSEPATeilnahme(value, ref opt);
                if (ch >= 0)
                {
                    XMLBLZStruct s = new XMLBLZStruct();
                    ch = SepaTools.Instance.GetBICInfo(value, ref s);

                    if (ch >= 0 && newCustomerAndAccount != null)
                    {
                        var selected = SelectedCustomerAndAccountViewModel;

                        int blz = 0;
                        if (int.TryParse(s.BLZ, out blz))
                        {
                            newCustomerAndAccount.Blz = blz;
                            EBLZ = blz;
                            SelectedCustomerAndAccountViewModel = selected;

                            newCustomerAndAccount.Bic = value;
                            EBIC = value;
                            SelectedCustomerAndAccountViewModel = selected;
                            var bank = bankService.GetByPK(blz);

                            if (bank != null)
                            {
                                newCustomerAndAccount.BankName = bank.Name;
                                SelectedCustomerAndAccountViewModel = selected;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces $K or $k with the customer number of the selected counterparty, then cuts the
        /// result to maxlength characters. Example: maxlength 35 and a 40-character result keep the
        /// first 35, and maxlength 0 or less never cuts. With no selected customer the number is
        /// null, and String.Replace then removes the placeholder. Null text stays null.
        /// </summary>
        public string ReplaceKndnrVariable(string text, int maxlength = 0)
        {
            string kndnr = SelectedCustomerAndAccountViewModel?.Customer?.Kndnr;

            string replaced = text?.Replace("$K", kndnr)?.Replace("$k", kndnr);

            if (maxlength < 1 || replaced == null || maxlength > replaced.Length)
            {
                return replaced;
            }
            else
            {
                return replaced.Substring(0, maxlength);
            }
        }

        public override void InitFromModel(IPaymentOrder model)
        {
            base.InitFromModel(model);
        }

        /// <summary>
        /// Saves the popup widths, which the user may have resized, to the settings. The
        /// constructor reads them back.
        /// </summary>
        public override void OnClosed()
        {
            Settings.Default.PaymentEditorCustomerAndAccountGridPopupWidth = CustomerAndAccountGridPopupWidth;
            Settings.Default.PaymentEditorAccountGridPopupWidth = AccountGridPopupWidth;
            Settings.Default.Save();

            base.OnClosed();
        }

        /// <summary>
        /// Looks for an existing account with the same IBAN. If there is none, and BLZ and account
        /// number are both positive, it looks for the same BLZ and account number. If one exists,
        /// the user gets a Yes/No question with Yes preselected, worded differently for the same
        /// alias and for another alias; any answer except Yes makes the method return false. No
        /// match returns true without asking.
        /// </summary>
        protected bool checkIfNewCustomerAccountIsOk(ICustomerAccount account)
        {
            bool newAccountIsOk = true;

            ICustomerAccountService accountService = IoC.Get<ICustomerAccountService>();
            ICustomerAccount tmpAccount = accountService.GetAll().FirstOrDefault(x => x.IBAN == account.IBAN);
            if (tmpAccount == null && account.BLZ > 0 && account.KtoNr > 0)
            {
                tmpAccount = accountService.GetAll().FirstOrDefault(x => x.BLZ == account.BLZ && x.KtoNr == account.KtoNr);
            }

            if (tmpAccount != null)
            {
                var tmpMsg = string.Empty;
                if (tmpAccount.Alias.Equals(account.Alias))
                {
                    tmpMsg = "Bankverbindung existiert bereits bei diesem Zahlungsempfänger/-pflichtigen!";
                } else
                {
                    tmpMsg = "Bankverbindung bereits beim\nZahlungsempfänger / -pflichtigen '";
                    tmpMsg += tmpAccount.Alias;
                    tmpMsg += "' vorhanden.\n\nTrotzdem speichern?";
                }

                MessageBoxResult mboxRes = MessageBoxResult.Cancel;
                mboxRes = IoC.Get<IMainWindowViewModel>().ShowMessageBox(tmpMsg, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                if (MessageBoxResult.Yes != mboxRes)
                {
                    newAccountIsOk = false;
                }
            }
            return newAccountIsOk;
        }

        /// <summary>
        /// Empty hook run after EIBAN and EBIC changes. Overriding it adds validation.
        /// </summary>
        protected virtual void ValidateAsync()
        {
        }

        /// <summary>
        /// Empty here; derived editors can override it.
        /// </summary>
        public virtual void CloseIfDeleted(long LfdNr)
        {
        }

        public long LfdNr
        {
            get
            {
                return DataStore.Model.LfdNr;
            }
            set
            {
                if (!Equals(DataStore.Model.LfdNr))
                {
                    DataStore.SetData(this, () => DataStore.Model.LfdNr, value);
                }
            }
        }

        /// <summary>
        /// Validation metadata: the value is required and at most 35 characters long.
        /// </summary>
        [RequiredAttribute, MaxLengthAttribute(35)]

        public string AAlias
        {
            get
            {
                return DataStore.Model.AAlias;
            }
            set
            {
                // Most model-backed setters follow this pattern. They compare with the stored
                // value, write through DataStore.SetData, then call the overridable hook. An equal
                // value writes nothing and skips the hook.
                if (!Equals(DataStore.Model.AAlias, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AAlias, value);
                    OnAAliasChanging(value);
                }
            }
        }

        protected virtual void OnAAliasChanging(string newValue)
        {
        }

        /// <summary>
        /// A stored 0 reads as null, meaning no BLZ; CalcDueDate and CalculateDebitBegin test
        /// HasValue for this. Setting null is ignored, so this property cannot clear the BLZ back
        /// to 0.
        /// </summary>
        public int? ABLZ
        {
            get
            {
                if (DataStore.Model.ABLZ == 0)
                {
                    return null;
                }
                else
                {
                    return DataStore.Model.ABLZ;
                }
            }
            set
            {
                if (value != null && !Equals(DataStore.Model.ABLZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ABLZ, value);
                    OnAblzChanging(value.Value);
                }
            }
        }

        protected virtual void OnAblzChanging(int newValue)
        {
        }

        /// <summary>
        /// Same mapping as ABLZ: a stored 0 reads as null.
        /// </summary>
        public long? AKtoNr
        {
            get
            {
                if (DataStore.Model.AKtoNr == 0)
                {
                    return null;
                }
                else
                {
                    return DataStore.Model.AKtoNr;
                }
            }
            set
            {
                if (value != null && !Equals(DataStore.Model.AKtoNr))
                {
                    DataStore.SetData(this, () => DataStore.Model.AKtoNr, value);
                    OnAKtoNrChanging(value);
                }
            }
        }

        protected virtual void OnAKtoNrChanging(long? newValue)
        {
        }

        [RequiredAttribute, MaxLengthAttribute(35)]
        public string EName
        {
            get { return eName; }
            set => Set(ref eName, value);
        }

        [RequiredAttribute, MaxLengthAttribute(35)]
        public string EAlias
        {
            get
            {
                return DataStore.Model.EAlias;
            }
            set
            {
                if (!Equals(DataStore.Model.EAlias, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.EAlias, value);
                    RaisePropertyChanged(() => EAlias);                    
                }

            }
        }

        /// <summary>
        /// Null and 0 mean the same thing. Null is stored as 0 and a stored 0 reads back as null,
        /// so clearing the field writes 0.
        /// </summary>
        public int? EBLZ
        {
            get
            {
                if (DataStore.Model.EBLZ == 0)
                {
                    return null;
                }
                else
                {
                    return DataStore.Model.EBLZ;
                }
            }
            set
            {
                if (!value.HasValue)
                {
                    value = 0;
                }

                if (!Equals(DataStore.Model.EBLZ, value))
                {                    
                    DataStore.SetData(this, () => DataStore.Model.EBLZ, value);
                    RaisePropertyChanged(() => EBLZ);
                }
            }
        }

        /// <summary>
        /// Same null-to-0 mapping as EBLZ.
        /// </summary>
        public long? EKtoNr
        {
            get
            {
                if (DataStore.Model.EKtoNr == 0)
                {
                    return null;
                }
                else
                {
                    return DataStore.Model.EKtoNr;
                }
            }
            set
            {
                if (!value.HasValue)
                {
                    value = 0;
                }
                if (!Equals(DataStore.Model.EKtoNr, value))
                {                    
                    DataStore.SetData(this, () => DataStore.Model.EKtoNr, value);
                    RaisePropertyChanged(() => EKtoNr);
                }
            }
        }

        [RequiredAttribute, MaxLengthAttribute(35)]
        public string EIBAN
        {
            get
            {
                return DataStore.Model.EIBAN;
            }
            set
            {
                // The order of steps matters. The value is stored and announced before
                // OnEIBANChanging, which reads EIBAN back, and ValidateAsync runs last.
                if (!Equals(DataStore.Model.EIBAN, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.EIBAN, value);
                    RaisePropertyChanged(() => EIBAN);
                    OnEIBANChanging(value);
                    ValidateAsync();
                }
            }
        }

        /// <summary>
        /// Reloads the SEPA mandate data that belongs to the new IBAN. It also copies BLZ, account
        /// number, BIC and bank name from the selected account row when that row has them.
        /// </summary>
        protected virtual void OnEIBANChanging(string newValue)
        {
            // Positions and mandate data belong to the previous account, so they are cleared on
            // every IBAN change, even when no new account matches.
            Positions.Clear();
            Dat_Mandat = default(DateTime);
            Ref_Mandat = string.Empty;

            if (!string.IsNullOrEmpty(EIBAN) && SelectedCustomerAccountAndBankViewModel != null)
            {
                string alias = SelectedCustomerAccountAndBankViewModel.Alias;
                string iban = EIBAN;
                // Selects the row in CustomerAccounts that has this IBAN and the alias of the
                // chosen account row. It becomes null when no row matches.
                SelectedCustomerAndAccountViewModel = CustomerAccounts.FirstOrDefault(x => x.Iban == iban && x.Alias == alias);

                long? ktoNr = SelectedCustomerAccountAndBankViewModel.KtoNr;
                string bic = SelectedCustomerAccountAndBankViewModel.Bic;
                int? blz = SelectedCustomerAccountAndBankViewModel.Blz;

                // BLZ, account number and BIC are taken over only when the row has both a BLZ and
                // an account number.
                if (blz.HasValue && ktoNr.HasValue)
                {
                    EBLZ = blz;
                    EKtoNr = ktoNr;
                    EBIC = bic;

                    if (!string.IsNullOrEmpty(selectedCustomerAccountAndBankViewModel.BankName) && BankName != selectedCustomerAccountAndBankViewModel.BankName)
                    {
                        BankName = selectedCustomerAccountAndBankViewModel.BankName;
                    }

                    // Mandate data comes from the stored positions of the exact account,
                    // identified by alias, BLZ, account number and IBAN.
                    ICustomerAccountService customerAccountService = IoC.Get<ICustomerAccountService>();
                    ICustomerAccount account = customerAccountService.GetByPK(alias, blz.Value, ktoNr.Value, iban);
                    if (account != null)
                    {
                        IPositionService positionService = IoC.Get<IPositionService>();
                        var positionList = positionService.GetPositionsByAliasAndAccount(account.Alias, account.BLZ, account.KtoNr, account.IBAN, CancellationToken.None).ToList();
                        Positions.AddRange(positionList);

                        // The first position supplies the mandate reference and date. Sequenz 0
                        // sets LS_Art to 2 and any other value sets 0. Setting LS_Art runs
                        // OnLS_ArtChanging, which recalculates Beginn for new debit orders.
                        if (positionList.Count > 0)
                        {
                            Ref_Mandat = positionList[0].Referenz;
                            Dat_Mandat = positionList[0].Datum;
                            LS_Art = positionList[0].Sequenz == 0 ? 2 : 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null is stored as 0 and a stored 0 reads as null.
        /// </summary>
        public int? Gruppe
        {
            get
            {
                if (DataStore.Model.Gruppe == 0)
                {
                    return null;
                }
                else
                {
                    return DataStore.Model.Gruppe;
                }
            }
            set
            {
                int tmpValue = value.GetValueOrDefault();

                if (!Equals(DataStore.Model.Gruppe, tmpValue))
                {
                    DataStore.SetData(this, () => DataStore.Model.Gruppe, tmpValue);
                    OnGruppeChanging(tmpValue);
                }
            }
        }

        protected virtual void OnGruppeChanging(int? newValue)
        {
        }

        [RequiredAttribute, MaxLengthAttribute(3)]
        public string WKZ
        {
            get
            {
                return DataStore.Model.WKZ;
            }
            set
            {
                if (!Equals(DataStore.Model.WKZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.WKZ, value);
                }
            }
        }

        [RequiredAttribute, MaxLengthAttribute(15)]
        public decimal Betrag
        {
            get
            {
                if (DataStore.Model.Betrag == 0.0M)
                {
                    return 0.0M;
                }
                else
                {
                    return DataStore.Model.Betrag;
                }
            }
            set
            {
                if (!Equals(DataStore.Model.Betrag, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Betrag, value);
                }
                // OnBetragChanging runs on every assignment, even when the value is unchanged.
                OnBetragChanging(value);
            }
        }

        protected virtual void OnBetragChanging(decimal newValue)
        {
        }

        public DateTime faellig
        {
            get
            {
                return DataStore.Model.faellig;
            }
            set
            {
                if (!Equals(DataStore.Model.faellig, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.faellig, value);
                    OnFaelligChanging(value);
                }
            }
        }
        protected virtual void OnFaelligChanging(DateTime newValue)
        {
            // ' ' recomputes only the send date, so a user edit of faellig is kept as entered.
            CalcDueDate(' ');
        }

        public DateTime Beginn
        {
            get
            {
                return DataStore.Model.Beginn;
            }
            set
            {
                if (!Equals(DataStore.Model.Beginn, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Beginn, value);
                    // Beginn also sets faellig to the same date. OnFaelligChanging is not called
                    // for that write; OnBeginnChanging recomputes the send date instead.
                    DataStore.SetData(this, () => DataStore.Model.faellig, value);
                    OnBeginnChanging(value);
                }
            }
        }

        protected virtual void OnBeginnChanging(DateTime newValue)
        {
            CalcDueDate(' ');
        }

        public DateTime Ende
        {
            get
            {
                return DataStore.Model.Ende;
            }
            set
            {
                if (!Equals(DataStore.Model.Ende, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Ende, value);
                }
            }
        }

        /// <summary>
        /// Holds the selected turnus item. The model stores only its KeyField.
        /// </summary>
        protected IText turnus;
        public IText Turnus
        {
            get { return turnus; }
            set
            {
                if (turnus != value)
                {
                    turnus = value;
                    // A null item stores a null key.
                    DataStore.SetData(this, () => DataStore.Model.Turnus, turnus?.KeyField);

                    OnTurnusChanging(DataStore.Model.Turnus);
                }
                // Notifies even when the same item is set again.
                RaisePropertyChanged(() => Turnus);
            }
        }

        /// <summary>
        /// Decides whether the turnus checkbox shows, and with which caption. It goes by TxtSchl
        /// and by whether the turnus equals the first entry of TurnusItems. Keys 67, 68 and 69 hide
        /// the checkbox and clear bank_vw. With the first turnus, 16 and 17 hide it and clear
        /// bank_vw, while the other keys show Por_BnkTUeb. With any other turnus, 16 and 17 show
        /// Por_BnkDls and the rest show Por_BnkDau.
        /// </summary>
        protected virtual void OnTurnusChanging(string newValue, bool bTurnusEndInit = true)
        {
            string firstTurnusKey = TurnusItems.Any() ? TurnusItems.ElementAt(0).KeyField : null;

            if (TxtSchl == "67" || TxtSchl == "68" || TxtSchl == "69")
            {
                IsTurnusCheckboxVisible = false;
                bank_vw = false;
            }
            else if (!string.IsNullOrEmpty(firstTurnusKey) && newValue != null && newValue.Equals(firstTurnusKey))
            {
                // Choosing the first turnus resets Ende to DateTime.MinValue unless the caller
                // passes false.
                if (bTurnusEndInit)
                {
                    Ende = DateTime.MinValue;
                }

                if (TxtSchl == "16" || TxtSchl == "17")
                {
                    IsTurnusCheckboxVisible = false;
                    bank_vw = false;
                }
                else
                {
                    TurnusCheckboxText = Captions.Por_BnkTUeb;
                    IsTurnusCheckboxVisible = true;
                }
            }
            else if (TxtSchl == "16" || TxtSchl == "17")
            {
                TurnusCheckboxText = Captions.Por_BnkDls;
                IsTurnusCheckboxVisible = true;
            }
            else
            {
                TurnusCheckboxText = Captions.Por_BnkDau;
                IsTurnusCheckboxVisible = true;
            }

            // Keys starting with "e" hide the date range; turnus2int maps "e " to 0, so they never
            // shift faellig. A null key leaves the visibility as it was.
            if (newValue != null)
            {
                IsDateRangeVisible = !newValue.StartsWith("e");
            }
        }

        public string TxtSchl
        {
            get
            {
                return DataStore.Model.TxtSchl;
            }
            set
            {
                if (!Equals(DataStore.Model.TxtSchl, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.TxtSchl, value);
                    OnTxtSchlChanging(value);
                }
            }
        }

        protected virtual void OnTxtSchlChanging(string newValue)
        {
        }

        public string Jahr
        {
            get
            {
                return DataStore.Model.Jahr;
            }
            set
            {
                if (!Equals(DataStore.Model.Jahr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Jahr, value);
                }
            }
        }

        [RequiredAttribute, MaxLengthAttribute(15)]
        public decimal Brutto
        {
            get
            {
                if (DataStore.Model.Brutto == 0.0M)
                {
                    return 0.0M;
                }
                else
                {
                    return DataStore.Model.Brutto;
                }
            }
            set
            {
                if (!Equals(DataStore.Model.Brutto, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Brutto, value);
                    OnBruttoChanging(value);
                }
            }
        }

        protected virtual void OnBruttoChanging(decimal newValue)
        {
        }

        public decimal Skontopro
        {
            get
            {
                if (DataStore.Model.Skontopro == 0.0M)
                {
                    return 0.0M;
                }
                else
                {
                    return DataStore.Model.Skontopro;
                }
            }
            set
            {
                if (!Equals(DataStore.Model.Skontopro, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Skontopro, value);
                    OnSkontoproChanging(value);
                }
            }
        }

        protected virtual void OnSkontoproChanging(decimal newValue)
        {
        }

        public decimal Skontoabs
        {
            get
            {
                if (DataStore.Model.Skontoabs == 0.0M)
                {
                    return 0.0M;
                }
                else
                {
                    return DataStore.Model.Skontoabs;
                }
            }
            set
            {
                if (!Equals(DataStore.Model.Skontoabs, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Skontoabs, value);
                    OnSkontoabsChanging(value);
                }
            }
        }

        protected virtual void OnSkontoabsChanging(decimal newValue)
        {
        }

        [MaxLengthAttribute(35)]
        public string Zweck1
        {
            get
            {
                return DataStore.Model.Zweck1;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck1, ReplaceKndnrVariable(value, 35));
                }
            }
        }

        [MaxLengthAttribute(35)]
        public string Zweck2
        {
            get
            {
                return DataStore.Model.Zweck2;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck2, ReplaceKndnrVariable(value, 35));
                }
            }
        }

        [MaxLengthAttribute(35)]
        public string Zweck3
        {
            get
            {
                return DataStore.Model.Zweck3;
            }
            set
            {

                if (!Equals(DataStore.Model.Zweck3, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck3, ReplaceKndnrVariable(value, 35));
                }
            }
        }

        [MaxLengthAttribute(35)]
        public string Zweck4
        {
            get
            {
                return DataStore.Model.Zweck4;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck4, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck4, ReplaceKndnrVariable(value, 35));
                }
            }
        }

        /// <summary>
        /// From here on, purpose lines are stored as given, with no placeholder replacement or
        /// length cut.
        /// </summary>
        public string Zweck5
        {
            get
            {
                return DataStore.Model.Zweck5;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck5, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck5, value);
                }
            }
        }

        public string Zweck6
        {
            get
            {
                return DataStore.Model.Zweck6;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck6, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck6, value);
                }
            }
        }

        public string Zweck7
        {
            get
            {
                return DataStore.Model.Zweck7;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck7, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck7, value);
                }
            }
        }

        public string Zweck8
        {
            get
            {
                return DataStore.Model.Zweck8;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck8, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck8, value);
                }
            }
        }

        public string Zweck9
        {
            get
            {
                return DataStore.Model.Zweck9;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck9, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck9, value);
                }
            }
        }

        public string Zweck10
        {
            get
            {
                return DataStore.Model.Zweck10;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck10, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck10, value);
                }
            }
        }

        public string Zweck11
        {
            get
            {
                return DataStore.Model.Zweck11;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck11, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck11, value);
                }
            }
        }

        public string Zweck12
        {
            get
            {
                return DataStore.Model.Zweck12;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck12, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck12, value);
                }
            }
        }

        public string Zweck13
        {
            get
            {
                return DataStore.Model.Zweck13;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck13, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck13, value);
                }
            }
        }

        public string Zweck14
        {
            get
            {
                return DataStore.Model.Zweck14;
            }
            set
            {
                if (!Equals(DataStore.Model.Zweck14, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck14, value);
                }
            }
        }

        public string Absname
        {
            get
            {
                return DataStore.Model.Absname;
            }
            set
            {
                if (!Equals(DataStore.Model.Absname, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Absname, value);
                }
            }
        }

        public string Empname
        {
            get
            {
                return DataStore.Model.Empname;
            }
            set
            {
                if (!Equals(DataStore.Model.Empname, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Empname, value);
                }
            }
        }

        public string Absname_1
        {
            get
            {
                return DataStore.Model.Absname_1;
            }
            set
            {
                if (!Equals(DataStore.Model.Absname_1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Absname_1, value);
                }
            }
        }

        public string Empname_1
        {
            get
            {
                return DataStore.Model.Empname_1;
            }
            set
            {
                if (!Equals(DataStore.Model.Empname_1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Empname_1, value);
                }
            }
        }

        public string BelegNr
        {
            get
            {
                return DataStore.Model.BelegNr;
            }
            set
            {
                if (!Equals(DataStore.Model.BelegNr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BelegNr, value);
                }
            }
        }

        public string Kategorie
        {
            get
            {
                return DataStore.Model.Kategorie;
            }
            set
            {
                // Null and empty count as equal, so switching between them neither writes nor
                // calls the hook. UKategorie below follows the same rule.
                if (string.IsNullOrEmpty(DataStore.Model.Kategorie) && string.IsNullOrEmpty(value))
                {
                    return;
                }
                if (!Equals(DataStore.Model.Kategorie, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Kategorie, value);
                    OnKategorieChanging(value);
                }
            }
        }

        protected virtual void OnKategorieChanging(string newValue)
        {
        }

        public string UKategorie
        {
            get
            {
                return DataStore.Model.UKategorie;
            }
            set
            {
                if (string.IsNullOrEmpty(DataStore.Model.UKategorie) && string.IsNullOrEmpty(value))
                {
                    return;
                }
                if (!Equals(DataStore.Model.UKategorie, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.UKategorie, value);
                }
            }
        }

        public string Fibu
        {
            get
            {
                return DataStore.Model.Fibu;
            }
            set
            {
                if (!Equals(DataStore.Model.Fibu, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Fibu, value);
                }
            }
        }

        public decimal Mwstpro
        {
            get
            {
                return DataStore.Model.Mwstpro;
            }
            set
            {
                if (!Equals(DataStore.Model.Mwstpro, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Mwstpro, value);
                }
                // The VAT hooks, this one and OnMwstabsChanging below, run on every assignment,
                // even when the value is unchanged.
                OnMwstproChanging(value);
            }
        }

        protected virtual void OnMwstproChanging(decimal newValue)
        {
        }

        public decimal Mwstabs
        {
            get
            {
                if (DataStore.Model.Mwstabs == 0.0M)
                {
                    return 0.0M;
                }
                else
                {
                    return DataStore.Model.Mwstabs;
                }
            }
            set
            {
                if (!Equals(DataStore.Model.Mwstabs, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Mwstabs, value);
                }
                OnMwstabsChanging(value);
            }
        }

        protected virtual void OnMwstabsChanging(decimal newValue)
        {
        }

        public bool bank_vw
        {
            get
            {
                return DataStore.Model.bank_vw;
            }
            set
            {
                if (!Equals(DataStore.Model.bank_vw, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.bank_vw, value);
                }
            }
        }

        public string Ref_Auftr
        {
            get
            {
                return DataStore.Model.Ref_Auftr;
            }
            set
            {
                if (!Equals(DataStore.Model.Ref_Auftr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Ref_Auftr, ReplaceKndnrVariable(value, 35));
                }
            }
        }

        public string Ref_Mandat
        {
            get
            {
                return DataStore.Model.Ref_Mandat;
            }
            set
            {
                if (!Equals(DataStore.Model.Ref_Mandat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Ref_Mandat, value);
                }
            }
        }

        public DateTime Dat_Mandat
        {
            get
            {
                return DataStore.Model.Dat_Mandat;
            }
            set
            {
                if (!Equals(DataStore.Model.Dat_Mandat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Dat_Mandat, value);
                }
            }
        }

        public int? LS_Art
        {
            get
            {
                return DataStore.Model.LS_Art;
            }
            set
            {
                if (!Equals(DataStore.Model.LS_Art, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LS_Art, value);
                    OnLS_ArtChanging(value);
                }
            }
        }

        /// <summary>
        /// For a new order, Beginn restarts at today before CalculateDebitBegin moves it to the
        /// latest delivery date. In edit mode Beginn keeps its stored value and only the send date
        /// is recomputed.
        /// </summary>
        protected virtual void OnLS_ArtChanging(int? newValue)
        {
            if (!InEditMode)
            {
                Beginn = DateTime.Today;
            }
            CalculateDebitBegin();
        }

        public string PurpCode
        {
            get
            {
                if (DataStore.Model.PurpCode == string.Empty)
                {
                    return null;
                }
                else
                {
                    return DataStore.Model.PurpCode;
                }
            }
            set
            {
                // An empty string in the model reads as null and null is stored as an empty
                // string, so this property never writes null.
                var valueNew = value ?? string.Empty;
                if (!Equals(DataStore.Model.PurpCode, valueNew))
                {
                    DataStore.SetData(this, () => DataStore.Model.PurpCode, valueNew);
                }
            }
        }

        public string abweichAG
        {
            get
            {
                return DataStore.Model.abweichAG;
            }
            set
            {
                if (!Equals(DataStore.Model.abweichAG, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.abweichAG, value);
                }
            }
        }

        public string abweichKnd
        {
            get
            {
                return DataStore.Model.abweichKnd;
            }
            set
            {
                if (!Equals(DataStore.Model.abweichKnd, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.abweichKnd, value);
                }
            }
        }

        /// <summary>
        /// Send date computed by CalcDueDate. It is kept only in the view model, not in
        /// DataStore.Model.
        /// </summary>
        protected DateTime datVersand;
        public DateTime Dat_Versand
        {
            get
            {
                return datVersand;
            }
            set
            {
                if (!Equals(datVersand, value))
                {
                    datVersand = value;
                    RaisePropertyChanged(() => Dat_Versand);
                }
            }
        }

        protected string turnusCheckboxText;
        public string TurnusCheckboxText
        {
            get
            {
                return turnusCheckboxText;
            }
            set
            {
                if (!Equals(turnusCheckboxText, value))
                {
                    turnusCheckboxText = value;
                    RaisePropertyChanged(() => TurnusCheckboxText);
                }
            }
        }

        protected bool isSpaetesterVersandVisible;
        public bool IsSpaetesterVersandVisible
        {
            get
            {
                // Visible only when the flag is set and there is text to show. The
                // SpaetesterVersand setter re-raises this property for that reason.
                return isSpaetesterVersandVisible && (!string.IsNullOrEmpty(SpaetesterVersand));
            }
            set
            {
                if (!Equals(isSpaetesterVersandVisible, value))
                {
                    isSpaetesterVersandVisible = value;
                    RaisePropertyChanged(() => IsSpaetesterVersandVisible);
                }
            }
        }

        protected string spaetesterVersand;
        public string SpaetesterVersand
        {
            get
            {
                return spaetesterVersand;
            }
            set
            {
                if (!Equals(spaetesterVersand, value))
                {
                    spaetesterVersand = value;
                    RaisePropertyChanged(() => SpaetesterVersand);
                    RaisePropertyChanged(() => IsSpaetesterVersandVisible);
                }
            }
        }

        protected CustomerAndAccountViewModel newCustomerAndAccount;
        /// <summary>
        /// The one free-typed counterparty row created by GenericTextInput. It is null once an
        /// existing row has been picked.
        /// </summary>
        protected CustomerAndAccountViewModel NewCustomerAndAccount
        {
            get { return newCustomerAndAccount; }
            set => Set(ref newCustomerAndAccount, value);
        }

        protected IText orderType;
        public IText OrderType
        {
            get { return orderType; }
            set
            {
                // Null falls back to the first entry of OrderTypeList, or stays null when that
                // list is empty.
                var v = value ?? OrderTypeList.FirstOrDefault();
                if (!Equals(orderType, v))
                {
                    orderType = v;
                    OnOrderTypeChanging(v);
                    RaisePropertyChanged(() => OrderType);
                }
            }
        }

        protected virtual void OnOrderTypeChanging(IText newValue)
        {
        }

        protected IBank aBank;
        public IBank ABank
        {
            get { return aBank; }
            set
            {
                if (!Equals(aBank, value))
                {
                    aBank = value;
                    RaisePropertyChanged(() => ABank);
                    // TTAuftraggeber includes the bank name, so it is refreshed together with
                    // ABank.
                    RaisePropertyChanged(() => TTAuftraggeber);
                }
            }
        }

        protected bool isDebit;
        public bool IsDebit
        {
            get
            {
                return isDebit;
            }
            set
            {
                if (!Equals(isDebit, value))
                {
                    isDebit = value;
                    OnIsDebitChanging(value);
                    RaisePropertyChanged(() => IsDebit);
                }
            }
        }

        protected virtual void OnIsDebitChanging(bool newValue)
        {
        }

        protected string eBIC;
        public string EBIC
        {
            get { return eBIC; }
            set
            {
                if (!Equals(eBIC, value))
                {
                    eBIC = value;
                    RaisePropertyChanged(() => EBIC);
                    OnEBICChanging(value);
                }
            }
        }

        protected virtual void OnEBICChanging(string newValue)
        {
            SepaTools.BankInfoStruct bankInfo = new SepaTools.BankInfoStruct();
            // The bank name comes from SepaTools only for a BIC of 8 or 11 characters that
            // SepaTools can resolve. Anything else clears it.
            if (!string.IsNullOrEmpty(newValue) && (newValue.Length == 8 || newValue.Length == 11) && SepaTools.Instance.GetBankInfo(newValue, ref bankInfo) >= 0)
            {
                BankName = bankInfo.BankName;
            }
            else
            {
                BankName = null;
            }
            ValidateAsync();
        }

        protected IPosition selectedPosition;
        public IPosition SelectedPosition
        {
            get { return selectedPosition; }
            set
            {
                if (!Equals(selectedPosition, value))
                {
                    selectedPosition = value;
                    OnSelectedPositionChanging(value);
                    RaisePropertyChanged(() => SelectedPosition);
                }
            }
        }

        protected virtual void OnSelectedPositionChanging(IPosition newValue)
        {
        }

        protected bool isDateRangeVisible;
        public bool IsDateRangeVisible
        {
            get { return isDateRangeVisible; }
            set
            {
                if (!Equals(isDateRangeVisible, value))
                {
                    isDateRangeVisible = value;
                    RaisePropertyChanged(() => IsDateRangeVisible);
                }
            }
        }

        protected bool isTurnusCheckboxVisible;
        public bool IsTurnusCheckboxVisible
        {
            get { return isTurnusCheckboxVisible; }
            set
            {
                if (!Equals(isTurnusCheckboxVisible, value))
                {
                    isTurnusCheckboxVisible = value;
                    RaisePropertyChanged(() => IsTurnusCheckboxVisible);
                }
            }
        }

        protected bool isNewCustomer;
        /// <summary>
        /// True while the counterparty comes from free typing rather than a picked row.
        /// </summary>
        public bool IsNewCustomer
        {
            get { return isNewCustomer; }
            set => Set(ref isNewCustomer, value);
        }

        protected bool isKndIdVisible;
        /// <summary>
        /// In SaveKundeKonto, decides whether EAlias or EName serves as the customer alias.
        /// </summary>
        public bool IsKndIdVisible
        {
            get
            {
                return isKndIdVisible;
            }
            set => Set(ref isKndIdVisible, value);
        }

        protected IApplicantAccount aAccount;
        public IApplicantAccount AAccount
        {
            get
            {
                return aAccount;
            }
            set
            {
                IApplicantAccount tmpAccount = value;
                if (!Equals(aAccount, tmpAccount))
                {
                    aAccount = tmpAccount;
                    OnAAccountChanging(tmpAccount);
                    RaisePropertyChanged(() => AAccount);
                }
            }
        }

        protected virtual void OnAAccountChanging(IApplicantAccount newValue)
        {
        }

        protected bool inEditMode;
        public bool InEditMode
        {
            get
            {
                return inEditMode;
            }
            set
            {
                if (inEditMode != value)
                {
                    inEditMode = value;
                    RaisePropertyChanged(() => InEditMode);
                }
            }
        }

        /// <summary>
        /// Text built from the applicant account's IBAN and BIC and the applicant bank's name. A
        /// missing IBAN or BIC becomes an empty string.
        /// </summary>
        public string TTAuftraggeber
        {
            get
            {
                var iban = string.Empty;
                if (!string.IsNullOrEmpty(AAccount?.IBAN))
                {
                    iban = AAccount.IBAN;
                }

                var bic = string.Empty;
                if (!string.IsNullOrEmpty(AAccount?.BIC))
                {
                    bic = AAccount?.BIC;
                }

                // Literal backslash-n pairs in the caption become real line breaks.
                return string.Format(Captions.Por_TTAuftraggeber, iban, bic, ABank?.Name).Replace(@"\n", "\n");
            }
        }

        protected string anLabeltext;
        /// <summary>
        /// Each label text takes its Captions entry on first read unless a value was set before.
        /// </summary>
        public string ANLabeltext
        {
            get { return anLabeltext ?? (anLabeltext = Captions.Por_ZahlPflAccessKey); }
            set => Set(ref anLabeltext, value);
        }

        protected string aaLabeltext;
        public string AALabeltext
        {
            get { return aaLabeltext ?? (aaLabeltext = Captions.Por_abwZpflAuf); }
            set => Set(ref aaLabeltext, value);
        }

        protected string azLabeltext;
        public string AZLabeltext
        {
            get { return azLabeltext ?? (azLabeltext = Captions.Por_abwZpflKnd); }
            set => Set(ref azLabeltext, value);
        }

        protected ObservableCollection<ICustomerAndAccountViewModel> customerAccounts;
        /// <summary>
        /// Account rows of the selected counterparty. OnSelectedCustomerAndAccountViewModelChanged
        /// replaces the whole collection, and GenericTextInput keeps only the free-typed row in it.
        /// </summary>
        public ObservableCollection<ICustomerAndAccountViewModel> CustomerAccounts
        {
            get { return customerAccounts ?? (customerAccounts = new ObservableCollection<ICustomerAndAccountViewModel>()); }
            set => Set(ref customerAccounts, value);
        }

        protected ObservableRangeCollection<IPosition> positions;
        public ObservableRangeCollection<IPosition> Positions
        {
            get { return positions ?? (positions = new ObservableRangeCollection<IPosition>()); }
            set => Set(ref positions, value);
        }

        protected ObservableRangeCollection<ICustomerAndAccountViewModel> customerAndAccounts;
        /// <summary>
        /// All counterparty rows for the pickers, filled by InitCustomerAndAccountViewModels. The
        /// free-typed row may sit at index 0.
        /// </summary>
        public ObservableRangeCollection<ICustomerAndAccountViewModel> CustomerAndAccountViewModels => customerAndAccounts ?? (customerAndAccounts = new ObservableRangeCollection<ICustomerAndAccountViewModel>());

        protected ObservableRangeCollection<IText> orderTypeList;
        public ObservableRangeCollection<IText> OrderTypeList => orderTypeList ?? (orderTypeList = new ObservableRangeCollection<IText>());

        protected ICustomerAndAccountViewModel selectedCustomerAndAccountViewModel;
        public ICustomerAndAccountViewModel SelectedCustomerAndAccountViewModel
        {
            get { return selectedCustomerAndAccountViewModel; }
            set
            {
                // The change handler runs only when Set reports a real change and the view model
                // is still alive.
                if (Set(ref selectedCustomerAndAccountViewModel, value) && !IsDestroyed)
                {
                    OnSelectedCustomerAndAccountViewModelChanged(value);
                }
            }
        }

        protected ICustomerAndAccountViewModel selectedCustomerAccountAndBankViewModel;
        public ICustomerAndAccountViewModel SelectedCustomerAccountAndBankViewModel
        {
            get { return selectedCustomerAccountAndBankViewModel; }
            set
            {
                // Notifies on every assignment, even for the same value.
                selectedCustomerAccountAndBankViewModel = value;
                RaisePropertyChanged(() => SelectedCustomerAccountAndBankViewModel);
            }
        }

        protected ObservableRangeCollection<IApplicantAccount> applicantAccounts;
        public ObservableRangeCollection<IApplicantAccount> ApplicantAccounts
        {
            get { return applicantAccounts ?? (applicantAccounts = new ObservableRangeCollection<IApplicantAccount>()); }
        }

        /// <summary>
        /// Re-entry guard. The E property writes below can set SelectedCustomerAndAccountViewModel
        /// again (OnEIBANChanging does), and that would call this handler again.
        /// </summary>
        protected bool onSelectedCustomerAndAccountViewModelChangedPending;
        protected virtual void OnSelectedCustomerAndAccountViewModelChanged(ICustomerAndAccountViewModel newValue)
        {
            if (onSelectedCustomerAndAccountViewModelChangedPending) return;

            this.onSelectedCustomerAndAccountViewModelChangedPending = true;

            var isNewCustomerRemoved = false;
            // Already holds newValue, because the setter stores it before calling this handler.
            var selectedUndo = this.SelectedCustomerAndAccountViewModel;
            try
            {
                // Picking an existing row drops the free-typed one. Focus then moves through
                // IsBruttoFocused, whose false-then-true pair always notifies.
                if (newValue != NewCustomerAndAccount)
                {
                    this.IsNewCustomer = false;
                    if (CustomerAndAccountViewModels.Contains(NewCustomerAndAccount))
                    {
                        CustomerAndAccountViewModels.Remove(NewCustomerAndAccount);
                        NewCustomerAndAccount = null;
                        isNewCustomerRemoved = true;
                    }
                    IsBruttoFocused = false;
                    IsBruttoFocused = true;
                }
                // Only rows with the same alias remain as account choices. A null newValue keeps
                // the rows whose alias is null.
                CustomerAccounts = new ObservableRangeCollection<ICustomerAndAccountViewModel>(CustomerAndAccountViewModels.Where(x => x.Alias == newValue?.Alias));
                // Restored directly in the field, which bypasses the setter and this handler. A
                // notification follows only when the free-typed row was removed from the list.
                this.selectedCustomerAndAccountViewModel = selectedUndo;

                if (isNewCustomerRemoved)
                {
                    this.RaisePropertyChanged(() => SelectedCustomerAndAccountViewModel);
                }

                // EIBAN is set first so that OnEIBANChanging sees the account row just selected.
                // The following lines then copy the row's own values, and a null newValue clears
                // all of them.
                this.SelectedCustomerAccountAndBankViewModel = selectedUndo;
                this.EIBAN = newValue?.Iban;
                this.EKtoNr = newValue?.KtoNr;
                this.EBIC = newValue?.Bic;
                this.EBLZ = newValue?.Blz;
                this.EName = newValue?.Customer?.Name;
                this.EAlias = newValue?.Customer?.Alias;
            }
            finally
            {
                // Cleared even when a step throws, so later selections are handled again.
                this.onSelectedCustomerAndAccountViewModelChangedPending = false;
            }
        }

        protected ObservableRangeCollection<string> purposes;
        public ObservableRangeCollection<string> Purposes
        {
            get { return purposes ?? (purposes = new ObservableRangeCollection<string>()); }
        }

        protected ObservableRangeCollection<string> references;
        public ObservableRangeCollection<string> References
        {
            get { return references ?? (references = new ObservableRangeCollection<string>()); }
        }

        protected ObservableRangeCollection<IText> purposeCodes;
        public ObservableRangeCollection<IText> PurposeCodes
        {
            get { return purposeCodes ?? (purposeCodes = new ObservableRangeCollection<IText>()); }
        }

        protected ObservableRangeCollection<IText> turnusItems;
        public ObservableRangeCollection<IText> TurnusItems
        {
            get { return turnusItems ?? (turnusItems = new ObservableRangeCollection<IText>()); }
        }

        protected bool showCustomerLoadingPanel;
        /// <summary>
        /// Shown while SearchCustomer runs.
        /// </summary>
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

        public bool ShowLoadingPanel { get; set; }

        protected bool focusKndID;
        public bool FocusKndID
        {
            get
            {
                return focusKndID;
            }
            set => Set(ref focusKndID, value);
        }

        protected bool focusKndName;
        public bool FocusKndName
        {
            get
            {
                return focusKndName;
            }
            set => Set(ref focusKndName, value);
        }

        protected bool focusVWZ2;
        /// <summary>
        /// The VWZ focus flags are toggled by the KeyDownOnVWZ handlers to move focus to the next
        /// purpose line.
        /// </summary>
        public bool FocusVWZ2
        {
            get
            {
                return focusVWZ2;
            }
            set => Set(ref focusVWZ2, value);
        }

        protected bool focusVWZ3;
        public bool FocusVWZ3
        {
            get
            {
                return focusVWZ3;
            }
            set => Set(ref focusVWZ3, value);
        }

        protected bool focusVWZ4;
        public bool FocusVWZ4
        {
            get
            {
                return focusVWZ4;
            }
            set => Set(ref focusVWZ4, value);
        }

        protected string bankName;
        public string BankName
        {
            get
            {
                return bankName;
            }
            // Only this class and its derived classes can set the bank name: OnEBICChanging,
            // OnEIBANChanging and the IBAN/BIC helpers.
            protected set
            {
                if (bankName != value)
                {
                    bankName = value;
                    RaisePropertyChanged(() => BankName);
                }
            }
        }

        protected double customerAndAccountGridPopupWidth;
        /// <summary>
        /// Starts from the user settings and is written back in OnClosed.
        /// </summary>
        public double CustomerAndAccountGridPopupWidth
        {
            get { return customerAndAccountGridPopupWidth; }
            set
            {
                if (customerAndAccountGridPopupWidth != value)
                {
                    customerAndAccountGridPopupWidth = value;
                    RaisePropertyChanged(() => CustomerAndAccountGridPopupWidth);
                }
            }
        }

        protected double accountGridPopupWidth;
        public double AccountGridPopupWidth
        {
            get { return accountGridPopupWidth; }
            set
            {
                if (accountGridPopupWidth != value)
                {
                    accountGridPopupWidth = value;
                    RaisePropertyChanged(() => AccountGridPopupWidth);
                }
            }
        }

        protected bool isZahlbetragFocused;
        public bool IsZahlbetragFocused
        {
            get { return isZahlbetragFocused; }
            set
            {
                isZahlbetragFocused = value;
                RaisePropertyChanged(() => IsZahlbetragFocused);
            }
        }

        protected bool isBruttoFocused;
        /// <summary>
        /// Notifies on every assignment, so setting false and then true always reaches the view.
        /// </summary>
        public bool IsBruttoFocused
        {
            get { return isBruttoFocused; }
            set
            {
                isBruttoFocused = value;
                RaisePropertyChanged(() => IsBruttoFocused);
            }
        }

        protected bool isDetailsCollapsed;
        public bool IsDetailsCollapsed
        {
            get
            {
                return isDetailsCollapsed;
            }
            set
            {
                isDetailsCollapsed = value;
                RaisePropertyChanged(() => IsDetailsCollapsed);
            }
        }
    }
}
