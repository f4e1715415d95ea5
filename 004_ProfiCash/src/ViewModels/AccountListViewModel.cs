/*
 * Shows the applicant accounts as a docked grid list and lets the user create, edit, delete and
 * print them. LoadData fetches all accounts on a background task, wraps each one in the nested
 * Account class and swaps them into AccountList with a single range replace. Init builds the
 * column definitions that the grid and the printout use. New, edit and delete go through
 * AccountListItemViewModel, patch AccountList locally, then raise a change through
 * IGlobalChangeNotifyRegistry. New and delete also set Liste to 1, and the next time the panel
 * becomes selected that flag triggers a content refresh and is reset to 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Converters;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using DevExpress.Data;
using DevExpress.Data.Extensions;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using DevExpress.Xpf.Printing;
using ProfiCash.Behaviors;
using ProfiCash.Common.Extensions;
using ProfiCash.Services;
using ProfiCash.Services.Base;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Grid;
using LayoutDockStyle = DevExpress.Xpf.LayoutControl.Dock;
using DatabaseNative;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Kontenliste
    /// </summary>
    [IoCRegistration(typeof(IAccountListViewModel), IoCInstantiationType.SingleInstance)]
    public class AccountListViewModel : DockingViewModel, IAccountListViewModel, ILoadDataViewModel
    {
        #region Fields

        /// <summary>
        /// The applicantaccount service .
        /// </summary>
        static IApplicantAccountService applicantAccountService = Caliburn.Micro.IoC.Get<IApplicantAccountService>();
        
        /// <summary>
        /// The IMainWindowViewModel.
        /// </summary>
        IMainWindowViewModel mainView = Caliburn.Micro.IoC.Get<IMainWindowViewModel>();
        
        /// <summary>
        /// Backing list of wrapped rows; it is created once and only changed in place
        /// (ReplaceRange, Add, Remove, index set), never reassigned, so bindings to AccountList
        /// keep the same instance.
        /// </summary>
        private ObservableRangeCollection<Account> accountList = new ObservableRangeCollection<Account>();
        private Account selectedAccount;
        /// <summary>
        /// Multi-selection, created on first read by SelectedAccounts; the edit and delete commands
        /// are enabled only while it holds at least one item.
        /// </summary>
        private ObservableCollection<Account> selectedAccounts;
        private ColumnSortOrder sortOrder;
        protected ObservableCollection<IColumnInfo> columns;   // Gridcontrol Spaltendefinition
        private bool showLoadingPanel;

        #endregion


        #region Properties

        public ObservableRangeCollection<Account> AccountList
        {
            get
            {
                return this.accountList;
            }
        }

        /// <summary>
        /// Liste lt PCAUSW
        /// </summary>
        public AccountListViewModel() : base(Guid.NewGuid(), Common.Resources.Captions.BackstageButton_ShowApplicantAccounts, LayoutDockStyle.Left, Orientation.Vertical)
        {
            // Subscribing here lets a list marked stale through Liste reload when the panel is
            // shown again.
            this.SelectedChanged += AccountListViewModel_SelectedChanged;
        }

        /// <summary>
        /// Handle the selection changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AccountListViewModel_SelectedChanged(object sender, EventArgs e)
        {
            // Reloads only when the panel has just become selected and a new or delete has set
            // Liste to 1. Resetting to 0 before the update means further selection changes do not
            // reload again until another change sets the flag.
            if (this.IsSelected && Liste == 1)
            {
                Liste = 0;
                // GET NEW DATA..
                UpdateContent(this);
            }
        }

        /// <summary>
        /// In this class it is set to 1 only by NewAccount and DeleteAccount, and back to 0 only by
        /// the selection handler.
        /// </summary>
        public int Liste { get; set; }

        public Account SelectedAccount
        {
            get
            {
                return this.selectedAccount;
            }
            set
            {
                Set(ref this.selectedAccount, value);
            }
        }

        public ObservableCollection<Account> SelectedAccounts
        {
            get
            {
                // Never returns null, because the list is created on first read.
                return this.selectedAccounts ?? (this.selectedAccounts = new ObservableCollection<Account>());
            }
        }

        public ColumnSortOrder SortOrder
        {
            get
            {
                return this.sortOrder;
            }
            set
            {
                Set(ref this.sortOrder, value);
            }
        }

        /// <summary>
        /// PropertyChanged callback. This gets raised on various events such as opening a windows and when collapes..
        /// </summary>
        private void AccountListItemPropertyChanged(object o, PropertyChangedEventArgs args)
        {
            PropertyChangedEventArgs eventArgs = args;
        }

        /// <summary>
        /// Neu
        /// </summary>
        public ICommand NewAccountCommand
        {
            get
            {
                // A new DelegateCommand is built on each read, and its can-execute is always true.
                return new DelegateCommand(() => NewAccount(), () => true);
            }
        }

        /// <summary>
        /// Bearbeiten
        /// </summary>
        public ICommand EditAccountCommand
        {
            get
            {
                // Enabled by the multi-selection count, while EditAccount itself works on the
                // single SelectedAccount.
                return new DelegateCommand(() => EditAccount(), () => canEditAccountCommand);
            }
        }

        /// <summary>
        /// BankverbindungListeneintrag löschen
        /// </summary>
        public ICommand DeleteAccountCommand
        {
            get
            {
                return new DelegateCommand(() => DeleteAccount(),
                                           () => canDeleteAccountCommand);
            }
        }

        private bool canEditAccountCommand
        {
            get
            {
                // Because the SelectedAccounts getter creates the list, it is never null here; for
                // example, zero selected items gives false and disables the command.
                return SelectedAccounts?.Count > 0;
            }
        }

        private bool canDeleteAccountCommand
        {
            get
            {
                return SelectedAccounts?.Count > 0;
            }
        }

        /// <summary>
        /// Gridcontrol Spaltendefinition - für print
        /// </summary>
        public ObservableCollection<IColumnInfo> Columns
        {
            get
            {
                return columns ?? (columns = new System.Collections.ObjectModel.ObservableCollection<IColumnInfo>());
            }
        }

        #endregion Properties


        #region Methods

        /// <summary>
        /// Edit - bearbeiten
        /// </summary>
        private void EditAccount()
        {
            // Editing uses the current item, not the multi-selection.
            if (SelectedAccount == null)
                return;
            // The old alias is kept because the dialog may change alias through ref. It is used
            // both to find the row and in the change notification.
            string aliasOld = this.SelectedAccount.ApplicantAccount.Alias;
            string alias = aliasOld;
            // alias holds the possibly changed alias after the dialog returns; the int result of
            // the dialog is not used here.
            AccountListItemViewModel.ShowAccountListItemDialog(ref alias, AccountListItemPropertyChanged); // Änderungen ..
            // Aktualisieren
            int index = this.accountList.FindIndex(x => x.ApplicantAccount.Alias == aliasOld);
            // The row is found by the old alias, and the record is then reloaded by the new one.
            // For example, renaming A1 to A2 finds the row of A1 and fills it from the record
            // stored as A2.
            IApplicantAccount applicantAccount = applicantAccountService.GetByAlias(alias);
            if (applicantAccount != null)
            {
                // A fresh wrapper also drops the cached bank name, account type and HBCI id, so
                // they are looked up again on the next read.
                this.accountList[index] = new Account(applicantAccount);
                this.SelectedAccount = this.accountList[index];
            }
            // Andere aktualisieren
            IGlobalChangeNotifyRegistry reg = Caliburn.Micro.IoC.Get<IGlobalChangeNotifyRegistry>();
            // Passes both the old and the new alias as the last two arguments, with "item" as the
            // change kind.
            reg.RaisePropertyChanged("item", null, "IApplicantAccount", string.Empty, aliasOld, alias);
        }

        /// <summary>
        /// New Dialog zeigen
        /// </summary>
        /// <returns></returns>
        public void NewAccount()
        {
            // Starts with an empty alias; the dialog writes the alias of the created account back
            // through ref.
            string alias = string.Empty;
            int ret = AccountListItemViewModel.ShowAccountListItemDialog(ref alias, AccountListItemPropertyChanged);
            // A null alias skips the lookup, and an alias with no stored record adds nothing
            // either.
            if (alias != null)
            {
                IApplicantAccount applicantAccount = applicantAccountService.GetByAlias(alias);
                if (applicantAccount != null)
                {
                    // The new row is appended, then selected by a lookup on its alias, which picks
                    // the first row with that alias.
                    this.accountList.Add(new Account(applicantAccount));
                    this.SelectedAccount = accountList.FirstOrDefault(x => x.ApplicantAccount.Alias == applicantAccount.Alias);
                }
            }
            // Marks the list stale and sends the "list" notification even when no row was added.
            Liste = 1;
            IGlobalChangeNotifyRegistry reg = Caliburn.Micro.IoC.Get<IGlobalChangeNotifyRegistry>();
            reg.RaisePropertyChanged("list", null, "IApplicantAccount", "", null, null);
        }

        private async void DeleteAccount()
        {
            // More than one selected item takes the bulk path with a count question; otherwise the
            // single path uses SelectedAccount.
            if (SelectedAccounts.Count > 1)
            {
                if (RequestBox(Common.Resources.Captions.AccountList_DeleteAccount, String.Format(Common.Resources.Captions.AccountList_DeleteAccountsQuestion, SelectedAccounts.Count)))
                {
                    // Only accounts whose delete call returned true are collected, so a failed
                    // delete leaves its row in the list.
                    List<Account> deletedAccounts = new List<Account>();
                    List<Account> accountsToDelete = this.SelectedAccounts.ToList();
                    // Deletes run one after another on a thread-pool thread, and the bound
                    // collection is not touched there.
                    await Task.Run(() =>
                    {
                        // A copy of SelectedAccounts taken on the UI thread is read here, so the
                        // selection may change while the task runs.
                        foreach (var itemElement in accountsToDelete)
                        {
                            string alias = itemElement.ApplicantAccount.Alias;
                            string iban = itemElement.ApplicantAccount.IBAN;
                            string bankname = itemElement.Bankname;
                            var ret = AccountListItemViewModel.DeleteAccountListItem(ref alias, AccountListItemPropertyChanged); // Löschen ..
                            if (ret)
                            {
                                deletedAccounts.Add(itemElement);
                            }
                        }
                    });
                    
                    // After the await, the successful deletes are removed from the bound list; for
                    // example, 3 selected with 1 failure removes 2 rows.
                    foreach (var itemElement in deletedAccounts)
                    {
                        accountList.Remove(itemElement);
                    }
                }
            }
            else
            {
                // Alias, IBAN and bank name fill the confirmation text, and reading Bankname may
                // trigger its first lookup.
                var alias = this.SelectedAccount.ApplicantAccount.Alias;
                var iban = this.SelectedAccount.ApplicantAccount.IBAN;
                var bankname = this.SelectedAccount.Bankname;
                if (RequestBox(Common.Resources.Captions.AccountList_DeleteAccountHeader, String.Format(Common.Resources.Captions.AccountList_DeleteAccountQuestion, alias, iban, bankname)))
                {
                    // The lambda captures alias and passes it by ref to the delete call on a
                    // background thread.
                    var ret = await Task.Run(() => AccountListItemViewModel.DeleteAccountListItem(ref alias, AccountListItemPropertyChanged));

                    if (ret)
                    {
                        // The row is removed only when the delete call returned true.
                        accountList.Remove(SelectedAccount);
                    }
                }
            }
            // The stale flag and the list notification are set even when the question is cancelled
            // or the delete fails.
            Liste = 1;
            IGlobalChangeNotifyRegistry reg = Caliburn.Micro.IoC.Get<IGlobalChangeNotifyRegistry>();
            reg.RaisePropertyChanged("list", null, "IApplicantAccount", "", null, null);
        }

        public bool ShowLoadingPanel
        {
            get { return showLoadingPanel; }
            set
            {
                Set(ref this.showLoadingPanel, value);
            }
        }

        /// <summary>
        /// Laden der Daten
        /// </summary>
        /// <returns></returns>
        public async Task LoadData()
        {
            // The helper hands in a token source tks, and the body must use its token for every
            // cancellable step.
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                List<Account> models = new List<Account>();
                // Fetching and wrapping run off the UI thread; models is filled there and read
                // only after the await.
                await Task.Run(() =>
                {
                    // Get all datamodels
                    IEnumerable<IApplicantAccount> accountList = applicantAccountService.GetAll4AccountList(tks.Token);
                    foreach (var c in accountList)
                    {
                        models.Add(new Account(c));
                        // Once the token is cancelled, this ends the loop with
                        // OperationCanceledException before AccountList is touched, so the old
                        // rows stay.
                        tks.Token.ThrowIfCancellationRequested();
                    }
                }, tks.Token);

                // BeginEdit and EndEdit bracket the replace so the grid takes it as one edit; both
                // are skipped when no grid service is registered.
                IGridControlService gridService = this.ServiceContainer.GetService<IGridControlService>();
                if (gridService != null)
                {
                    gridService.BeginEdit();
                }
                // One range replace swaps every row at once, so the previous rows stay visible
                // until loading has finished.
                this.AccountList.ReplaceRange(models);
                if (gridService != null)
                {
                    gridService.EndEdit();
                }
                this.SortOrder = ColumnSortOrder.Ascending;

                // Selects the first row, or null when the result is empty.
                this.SelectedAccount = this.AccountList.FirstOrDefault();
            });
        }

        public async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        /// <summary>
        /// Spalten initialisieren für Datacontrol
        /// </summary>
        public void Init()
        {
            // Clearing first means repeated Init calls leave exactly 16 columns.
            Columns.Clear();

            ITranslationService translationService = Caliburn.Micro.IoC.Get<ITranslationService>();
            // Field names are binding paths on Account. Names with the ApplicantAccount. prefix
            // read the wrapped record, while Bankname, AccountType and HbciId use the cached
            // getters of Account.
            string[] colnames = {"ApplicantAccount.Nr", "ApplicantAccount.Alias", "ApplicantAccount.IBAN", "ApplicantAccount.BIC", "Bankname", "ApplicantAccount.Inhaber", "ApplicantAccount.Zusatz", "AccountType", "ApplicantAccount.Kategorie", "HbciId", "ApplicantAccount.Bpd", "ApplicantAccount.BLZ", "ApplicantAccount.KtoNr", "ApplicantAccount.Adr2", "ApplicantAccount.Adr3", "ApplicantAccount.WKZ"};
            // Only the first name, ApplicantAccount.Nr, gets sort index 0 with descending order;
            // every other column is unsorted.
            var firstProperty = colnames.First();
            // Each header is looked up in group "Acc" under the name without its prefix; for
            // example, ApplicantAccount.IBAN is looked up as IBAN.
            colnames.ForEach(x => Columns.Add(new ColumnInfo
            {
                FieldName = x,
                Header = translationService.GetCaption("Acc", x.Replace("ApplicantAccount.", string.Empty)),
                SortIndex = x == firstProperty ? 0 : -1,
                SortOrder = x == firstProperty ? DevExpress.Data.ColumnSortOrder.Descending : DevExpress.Data.ColumnSortOrder.None,
                Width = (new Func<string, GridColumnWidth>(columnName =>
                {
                    // Nr gets a fixed width of 80, and every other column shares the remaining
                    // width as 1 star.
                    switch (columnName)
                    {
                        case "ApplicantAccount.Nr":
                            return new GridColumnWidth(80);
                        default:
                            return new GridColumnWidth(1.0, GridColumnUnitType.Star);
                    }
                })).Invoke(x),
                Converter = x == "ApplicantAccount.IBAN" ? new IbanToFormattedIban() : null,
                IsVisible = (new Predicate<string>(columnName =>
                {
                    // These nine columns start hidden and the other seven are visible.
                    switch (columnName)
                    {
                        case "ApplicantAccount.BIC":
                        case "ApplicantAccount.Bpd":
                        case "ApplicantAccount.BLZ":
                        case "ApplicantAccount.WKZ":
                        case "HbciId":
                        case "ApplicantAccount.Zusatz":
                        case "ApplicantAccount.KtoNr":
                        case "ApplicantAccount.Adr2":
                        case "ApplicantAccount.Adr3":
                            return false;
                        default:
                            return true;
                    }
                })).Invoke(x)
            }));
        }

        /// <summary>
        /// Shows an OK/Cancel question with OK as the default.
        /// </summary>
        private bool RequestBox(string title, string text)
        {
            MessageBoxResult result = mainView.ShowMessageBox(text, title, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);
            // Only OK counts as yes; any other result counts as no.
            return result == MessageBoxResult.OK;
        }

        /// <summary>
        /// Gets the print document
        /// </summary>
        protected override void ExecutePrintCommand()
        {
            // The grid service prints the grid, and the link it supplies is wrapped in the print
            // template together with the list title.
            IGridControlService gridService = ServiceContainer.GetService<IGridControlService>();
            gridService.PrintGrid(link => AddPrintTemplate(Common.Resources.Captions.AccountList_Print_Document_Title, new List<TemplatedLink>{ link }), false);
        }

        protected override bool CanExecutePrintCommand()
        {
            // Printing is offered only while at least one account is loaded; a null list also
            // gives false.
            return AccountList?.Count > 0;
        }

        #region Editmodel..

        /// <summary>
        /// Row wrapper for one IApplicantAccount. It adds bank name, account type and HBCI id, each
        /// looked up on first read and cached in a field.
        /// </summary>
        public class Account : PropertyChangedBase
        {
            #region Fields

            /// <summary>
            /// These services are static, so they are resolved once and shared by every row.
            /// </summary>
            private static IBankService bankService = Caliburn.Micro.IoC.Get<IBankService>();
            private static IHbciAccountService hbciAccountService = Caliburn.Micro.IoC.Get<IHbciAccountService>();
            private static ITextService textService = Caliburn.Micro.IoC.Get<ITextService>();
            /// <summary>
            /// A single native database object serves the bank-name lookup of every row.
            /// </summary>
            private static CDatabaseNative dbNat = new CDatabaseNative();

            #endregion

            /// <summary>
            /// Wrapped data
            /// </summary>
            private IApplicantAccount applicantAccount;
            /// <summary>
            /// For each cached field, null means not looked up yet.
            /// </summary>
            private string bankname;
            private string accounttype;
            private string hbciid;

            public Account(IApplicantAccount applicantAccount)
            {
                this.applicantAccount = applicantAccount;
            }

            public IApplicantAccount ApplicantAccount
            {
                get
                {
                    return this.applicantAccount;
                }
                set
                {
                    Set(ref this.applicantAccount, value);
                }
            }

            public string AccountType
            {
                get
                {
                    // A null result from the text service is not cached, so the lookup repeats on
                    // the next read.
                    if (accounttype == null)
                    {
                        string ktoArt = applicantAccount.KtoArt;
                        accounttype = textService.GetTextFromKontoArt(ktoArt);
                    }
                    return accounttype;
                }
            }

            public string Bankname
            {
                get
                {
                    if (bankname == null)
                    {
                        // A positive BLZ is resolved through the bank service; zero or a negative
                        // BLZ uses the native lookup with BIC and account number.
                        if (applicantAccount.BLZ > 0)
                        {
                            bankname = bankService.GetBankName(applicantAccount.BLZ);
                        }
                        else
                        {
                            // 64-byte buffers receive the native results as C strings.
                            byte[] bname = new byte[64];
                            byte[] bort = new byte[64];
                            dbNat.get_bankname_bic(applicantAccount.Swift.AsCString(), applicantAccount.BLZ, applicantAccount.KtoNr.ToString().AsCString(), bort, bname);
                            bankname = bort.AsString();
                        }
                    }
                    return bankname;
                }
            }

            public string HbciId
            {
                get
                {
                    if (hbciid == null)
                    {
                        // The HBCI id is resolved from the account alias.
                        hbciid = hbciAccountService.GetHbciIdFromKtoId(applicantAccount.Alias);
                    }
                    return hbciid;
                }
            }
        }

        #endregion Editmodel..

        #endregion Methods
    }
}
