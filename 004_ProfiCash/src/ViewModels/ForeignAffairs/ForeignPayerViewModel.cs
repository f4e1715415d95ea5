/*
 * Shows the foreign payees as a docked list that loads in the background and is edited through
 * modal backend dialogs. LoadData fetches every customer on a worker task, wraps each in a
 * ForeignPayer and swaps the whole list in at once, then selects the first payee. The commands
 * read SelectedForeignPayer and SelectedAccount both to decide whether they can run and to pick
 * the record they hand to ForeignCustomerViewModel or ForeignAccountViewModel. Most edit paths
 * reload the list afterwards, while deleting a payee removes its row locally. isIdEnabled, read
 * once at construction, decides whether a delete names the payee by ID or by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.ForeignAffairs
{
    /// <summary>
    /// Docked list of the foreign payees (AZV-Empfänger) with their accounts. Payees are edited in
    /// the backend dialog 212 (ForeignCustomerViewModel), accounts in dialog 214
    /// (ForeignAccountViewModel); rows can be dragged onto the international payment editor.
    /// </summary>
    [IoCRegistration(typeof(IForeignPayerViewModel), IoCInstantiationType.MultiInstance)]
    public class ForeignPayerViewModel : DockingViewModel, IForeignPayerViewModel, IDragable, ILoadDataViewModel
    {
        private readonly IForeignCustomerService foreignCustomerService;
        private readonly bool isIdEnabled;
        private ObservableRangeCollection<ForeignPayer> foreignPayerList;
        private ForeignPayer selectedForeignPayer;
        private ForeignAccount selectedAccount;
        private bool showLoadingPanel;

        public ForeignPayerViewModel(IForeignCustomerService foreignCustomerService, ISettingsService settingsService)
            : base(Guid.NewGuid(), Captions.RibbonButton_AzvPayeesCaption, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
        {
            this.foreignCustomerService = foreignCustomerService;
            // The payee is keyed by its ID when foreign customer IDs are switched on, else by name.
            isIdEnabled = settingsService.GetSettingsCurrentUser().IsForeignCustomerIdEnabled();
        }

        public ObservableRangeCollection<ForeignPayer> ForeignPayerList
        {
            // Created on first read, so bindings and LoadData never see null.
            get { return foreignPayerList ?? (foreignPayerList = new ObservableRangeCollection<ForeignPayer>()); }
        }

        /// <summary>
        /// Selecting a payee clears the selected account, so the account commands follow the
        /// account that is picked afterwards.
        /// </summary>
        public ForeignPayer SelectedForeignPayer
        {
            get { return selectedForeignPayer; }
            set
            {
                Set(ref selectedForeignPayer, value);
                SelectedAccount = null;
            }
        }

        public ForeignAccount SelectedAccount
        {
            get { return selectedAccount; }
            set { Set(ref selectedAccount, value); }
        }

        public bool ShowLoadingPanel
        {
            get { return showLoadingPanel; }
            set { Set(ref showLoadingPanel, value); }
        }

        /// <summary>
        /// Each read builds a new DelegateCommand, and its CanExecute lambda reads the selection at
        /// the time it is asked.
        /// </summary>
        public ICommand NewForeignPayerCommand => new DelegateCommand(NewForeignPayer, () => true);
        public ICommand EditForeignPayerCommand => new DelegateCommand(EditForeignPayer, () => SelectedForeignPayer != null);
        public ICommand DeleteForeignPayerCommand => new DelegateCommand(DeleteForeignPayer, () => SelectedForeignPayer != null);
        public ICommand NewAccountCommand => new DelegateCommand(() => EditAccount(null), () => SelectedForeignPayer != null);
        public ICommand EditAccountCommand => new DelegateCommand(() => EditAccount(SelectedAccount), () => SelectedAccount != null);
        /// <summary>
        /// Both selections are required because DeleteAccount reads the payee's name and the
        /// account's number.
        /// </summary>
        public ICommand DeleteAccountCommand => new DelegateCommand(DeleteAccount, () => SelectedForeignPayer != null && SelectedAccount != null);

        public async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var tempItems = new List<ForeignPayer>();
                // The list is built off the UI thread into a local list, and the bound collection
                // is touched only after the await, in one ReplaceRange.
                await Task.Run(() =>
                {
                    foreach (var customer in foreignCustomerService.GetAll(tks.Token))
                    {
                        tempItems.Add(new ForeignPayer(customer));
                    }
                }, tks.Token);

                ForeignPayerList.ReplaceRange(tempItems);
                // Selecting the first payee also clears SelectedAccount. An empty result gives
                // null, which disables every command except NewForeignPayerCommand.
                SelectedForeignPayer = ForeignPayerList.FirstOrDefault();
            });
        }

        public async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        private void NewForeignPayer()
        {
            ForeignCustomerViewModel.ShowCustomerDialog(foreignCustomerService.Create(), isIdEnabled, ForeignPayerPropertyChanged);
            // LoadData is not awaited, so this method returns while the reload is still running,
            // and the list is refreshed whatever the dialog did.
            LoadData();
        }

        private void EditForeignPayer()
        {
            ForeignCustomerViewModel.ShowCustomerDialog(SelectedForeignPayer.Customer, isIdEnabled, ForeignPayerPropertyChanged);
            LoadData();
        }

        private void DeleteForeignPayer()
        {
            var customer = SelectedForeignPayer.Customer;
            if (!RequestBox(Captions.ForeignPayer_DeleteSingleHeader, string.Format(Captions.ForeignPayer_DeleteSingleQuestion, customer.EmpName)))
                return;

            // The row is removed from the list only when the dialog reports success, without a
            // reload. Clearing the selection afterwards disables the payee and account commands.
            if (ForeignCustomerViewModel.DeleteCustomerDialog(isIdEnabled ? customer.EmpId : customer.EmpName, ForeignPayerPropertyChanged))
            {
                ForeignPayerList.Remove(SelectedForeignPayer);
                SelectedForeignPayer = null;
                MessageBox(Captions.ForeignPayer_SingleDeletedMessage);
            }
        }

        /// <summary>
        /// A null account opens dialog 214 for a new account of the selected payee.
        /// </summary>
        private void EditAccount(ForeignAccount account)
        {
            var customer = SelectedForeignPayer.Customer;
            // "0" asks dialog 214 for a new account. An existing account with BanLfdnr 3 passes
            // "3".
            var lfdnum = account == null ? "0" : account.Account.BanLfdnr.ToString();
            // Unlike the delete paths, this always passes EmpId, whatever isIdEnabled says.
            ForeignAccountViewModel.ShowAccountDialog(customer.EmpId, lfdnum, customer.EmpCode.ToString(), ForeignPayerPropertyChanged);
            LoadData();
        }

        private void DeleteAccount()
        {
            var customer = SelectedForeignPayer.Customer;
            if (!RequestBox(Captions.RemPay_DeleteAccountHeader, string.Format(Captions.RemPay_DeleteAccountQuestion, SelectedAccount.Account.BanKonto, customer.EmpName)))
                return;

            // Since the account list belongs to the payee, the whole list is reloaded rather than
            // patched.
            if (ForeignCustomerViewModel.DeleteAccountDialog(isIdEnabled ? customer.EmpId : customer.EmpName, SelectedAccount.Account.BanLfdnr.ToString(), ForeignPayerPropertyChanged))
            {
                LoadData();
            }
        }

        /// <summary>
        /// This is the callback handed to every dialog call, and its body is empty.
        /// </summary>
        private void ForeignPayerPropertyChanged(object o, PropertyChangedEventArgs args)
        {
        }

        private void MessageBox(string text)
        {
            IoC.Get<IMainWindowViewModel>().ShowMessageBox(text, Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
        }

        private bool RequestBox(string title, string text)
        {
            // Returns true only when the user confirms with OK, which is also the default button.
            return IoC.Get<IMainWindowViewModel>().ShowMessageBox(text, title, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK;
        }

        public bool CanDrag(object itemsSource, IDragableItem dragableItem)
        {
            // Every row may be dragged, whichever list or item it comes from.
            return true;
        }

        /// <summary>
        /// Shared state of the payee wizard that InternationalPaymentOrderViewModel opens on the
        /// page "WizzardForeignCustomer".
        /// </summary>
        public class WizzardModel
        {
            /// <summary>
            /// WizzardForeignCustomerViewModel.OnFinish passes this by ref to Speichern, so after a
            /// successful finish it holds what the save returned.
            /// </summary>
            public string Alias;
            public bool IsNewCustomer;

            /// <summary>
            /// The caller puts the payee dialog here, and the wizard page hosts it through
            /// OnModelChanged.
            /// </summary>
            public ForeignCustomerViewModel CustomerViewModel;
            public ForeignAccountViewModel AccountViewModel;

            public void PropertyChanged(object o, PropertyChangedEventArgs args)
            {
            }
        }
    }
}
