/*
 * Lets the user choose which applicant accounts, which balance type and which two chart axis
 * options apply to one target view, and stores these choices per view in the application settings.
 * Initialize must run first with the view key. It loads every account from the service, splits
 * them into SelectedAccounts and UnselectedAccounts by the stored alias list, and restores the
 * balance type and chart flags, falling back to defaults when nothing is stored. The add and
 * remove commands move accounts between the two lists and mark HasChanges. OK saves and closes,
 * while closing with pending list changes prompts through the main window view model.
 */
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Properties;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProfiCash.ViewModels.Dashboard
{
    [IoCRegistration(typeof(IAccountPreferenceSelectionWithChartOptionsViewModel), IoCInstantiationType.PerRequest)]
    public class AccountPreferenceSelectionWithChartOptionsViewModel : DockingViewModel, IAccountPreferenceSelectionWithChartOptionsViewModel
    {
        #region Fields

        private readonly IApplicantAccountService applicantAccountService;
        /// <summary>
        /// Set only by Initialize; used as the dictionary key for the account and balance settings
        /// and as the key prefix for the chart options, both when loading and when saving.
        /// </summary>
        private string targetView;

        private ObservableCollection<IApplicantAccount> selectedAccounts;
        private ObservableCollection<IApplicantAccount> unselectedAccounts;
        /// <summary>
        /// Accounts that ExecuteRemoveCommand moves from SelectedAccounts to UnselectedAccounts;
        /// its emptiness also gates RemoveCommand.
        /// </summary>
        private ObservableCollection<IApplicantAccount> selectedSelectedAccounts;
        /// <summary>
        /// Accounts that ExecuteAddCommand moves from UnselectedAccounts to SelectedAccounts; its
        /// emptiness also gates AddCommand.
        /// </summary>
        private ObservableCollection<IApplicantAccount> selectedUnselectedAccounts;

        private BalanceType selectedBalanceType;

        private ICommand addCommand;
        private ICommand addAllCommand;
        private ICommand removeCommand;
        private ICommand removeAllCommand;

        private bool isLogarithmicScaledY;
        private bool isDisplayYMinorLines;

        #endregion Fields

        #region Properties

        public ObservableCollection<IApplicantAccount> SelectedAccounts
        {
            // Created on first access, so Initialize can add to it without any setup in the
            // constructor.
            get { return selectedAccounts ?? (selectedAccounts = new ObservableCollection<IApplicantAccount>()); }
        }

        public ObservableCollection<IApplicantAccount> UnselectedAccounts
        {
            get { return unselectedAccounts ?? (unselectedAccounts = new ObservableCollection<IApplicantAccount>()); }
        }

        public ObservableCollection<IApplicantAccount> SelectedSelectedAccounts
        {
            get { return selectedSelectedAccounts ?? (selectedSelectedAccounts = new ObservableCollection<IApplicantAccount>()); }
        }

        public ObservableCollection<IApplicantAccount> SelectedUnselectedAccounts
        {
            get { return selectedUnselectedAccounts ?? (selectedUnselectedAccounts = new ObservableCollection<IApplicantAccount>()); }
        }

        public ICommand AddCommand
        {
            // Built once and cached, so bindings always get the same command instance with its
            // CanExecute check.
            get { return addCommand ?? (addCommand = new DelegateCommand(ExecuteAddCommand, CanExecuteAddCommand)); }
        }

        public ICommand AddAllCommand
        {
            get { return addAllCommand ?? (addAllCommand = new DelegateCommand(ExecuteAddAllCommand, CanExecuteAddAllCommand)); }
        }

        public ICommand RemoveCommand
        {
            get { return removeCommand ?? (removeCommand = new DelegateCommand(ExecuteRemoveCommand, CanExecuteRemoveCommand)); }
        }

        public ICommand RemoveAllCommand
        {
            get { return removeAllCommand ?? (removeAllCommand = new DelegateCommand(ExecuteRemoveAllCommand, CanExecuteRemoveAllCommand)); }
        }

        /// <summary>
        /// Set only by the four list-moving commands and cleared by SaveChanges; changing the
        /// balance type or chart flags alone does not set it, so ConfirmClose will not prompt for
        /// those.
        /// </summary>
        private bool HasChanges { get; set; }

        /// <summary>
        /// The setter ignores the assigned value: any assignment, even false, switches to Buch.
        /// Both properties are raised because they read the same field.
        /// </summary>
        public bool BuchBalanceSelected
        {
            get
            {
                return selectedBalanceType == BalanceType.Buch;
            }
            set
            {
                selectedBalanceType = BalanceType.Buch;
                RaisePropertyChanged(() => BuchBalanceSelected);
                RaisePropertyChanged(() => ValutenBalanceSelected);
            }
        }

        /// <summary>
        /// Mirror of BuchBalanceSelected: any assignment selects Valuta and notifies both flags.
        /// </summary>
        public bool ValutenBalanceSelected
        {
            get
            {
                return selectedBalanceType == BalanceType.Valuta;
            }
            set
            {
                selectedBalanceType = BalanceType.Valuta;
                RaisePropertyChanged(() => ValutenBalanceSelected);
                RaisePropertyChanged(() => BuchBalanceSelected);
            }
        }

        /// <summary>
        /// Held only in the field until SaveChanges writes it to the settings.
        /// </summary>
        public bool IsLogarithmicScaledY
        {
            get { return isLogarithmicScaledY; }
            set
            {
                isLogarithmicScaledY = value;
                RaisePropertyChanged(() => IsLogarithmicScaledY);
            }
        }

        public bool IsDisplayYMinorLines
        {
            get { return isDisplayYMinorLines; }
            set
            {
                isDisplayYMinorLines = value;
                RaisePropertyChanged(() => IsDisplayYMinorLines);
            }
        }

        #endregion Properties

        #region Constructor

        public AccountPreferenceSelectionWithChartOptionsViewModel(IApplicantAccountService applicantAccountService)
            : base(Guid.NewGuid(), Captions.AccountPreferenceSelection_Caption, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Vertical)
        {
            this.applicantAccountService = applicantAccountService;
        }

        #endregion Constructor

        #region Initialize

        /// <summary>
        /// Fills the lists by appending, so a second call on the same instance would add every
        /// account again.
        /// </summary>
        public void Initialize(string targetView)
        {
            this.targetView = targetView;

            // Passes a default token, so the load cannot be cancelled.
            var accounts = applicantAccountService.GetAll(default(CancellationToken));

            // With a stored list for this view, accounts are split by alias. For example, accounts
            // A, B, C with stored {"A","C"} give Selected A, C and Unselected B; stored aliases
            // with no matching account are simply ignored.
            if (Settings.Default.AccountPreferenceAccountSelections != null && Settings.Default.AccountPreferenceAccountSelections.ContainsKey(targetView))
            {
                var preferencedAccounts = Settings.Default.AccountPreferenceAccountSelections[targetView];

                foreach (var account in accounts)
                {
                    if (preferencedAccounts.Contains(account.Alias))
                    {
                        SelectedAccounts.Add(account);
                    }
                    else
                    {
                        UnselectedAccounts.Add(account);
                    }
                }
            }
            else
            {
                // No stored list for this view: every account starts selected and
                // UnselectedAccounts stays empty.
                foreach (var account in accounts)
                {
                    SelectedAccounts.Add(account);
                }
            }

            if (Settings.Default.AccountPreferenceBalanceTypeSelections != null && Settings.Default.AccountPreferenceBalanceTypeSelections.ContainsKey(targetView))
            {
                // The balance type is stored as an int and cast back here; Buch is the default
                // when no entry exists.
                selectedBalanceType = (BalanceType)Settings.Default.AccountPreferenceBalanceTypeSelections[targetView];
            }
            else
            {
                selectedBalanceType = BalanceType.Buch;
            }

            // Chart option keys are the view key plus a suffix; for example, view "Overview" gives
            // "Overview.IsLogarithmicScaledY". The default is true for the logarithmic scale and
            // false for minor lines. The fields are assigned directly, so no change notification
            // is raised.
            var key = targetView + ".IsLogarithmicScaledY";
            if (Settings.Default.DashboardBankAccountsBarChartOptions != null && Settings.Default.DashboardBankAccountsBarChartOptions.ContainsKey(key))
            {
                isLogarithmicScaledY = Settings.Default.DashboardBankAccountsBarChartOptions[key];
            }
            else
            {
                isLogarithmicScaledY = true;
            }

            key = targetView + ".IsDisplayYMinorLines";
            if (Settings.Default.DashboardBankAccountsBarChartOptions != null && Settings.Default.DashboardBankAccountsBarChartOptions.ContainsKey(key))
            {
                isDisplayYMinorLines = Settings.Default.DashboardBankAccountsBarChartOptions[key];
            }
            else
            {
                isDisplayYMinorLines = false;
            }
        }

        #endregion Initialize

        #region Commands
        #region OkCommand

        /// <summary>
        /// SaveChanges with its default argument persists everything and then closes.
        /// </summary>
        protected override void ExecuteOkCommand()
        {
            SaveChanges();
        }

        #endregion OkCommand

        #region CancelCommand

        /// <summary>
        /// Closes without writing anything to the settings.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        #endregion CancelCommand


        #endregion Commands

        #region Add Command

        private void ExecuteAddCommand()
        {
            // Takes a snapshot first so the loop does not enumerate a collection that may change
            // while items move.
            var selectedUnselectedAccounts = SelectedUnselectedAccounts.ToList();

            foreach (var account in selectedUnselectedAccounts)
            {
                SelectedAccounts.Add(account);
                UnselectedAccounts.Remove(account);
            }

            HasChanges = true;
        }

        private void ExecuteAddAllCommand()
        {
            // The copy is required: the loop removes from UnselectedAccounts, and enumerating that
            // collection while it changes would throw.
            var unselectedAccounts = UnselectedAccounts.ToList();

            foreach (var account in unselectedAccounts)
            {
                SelectedAccounts.Add(account);
                UnselectedAccounts.Remove(account);
            }

            HasChanges = true;
        }

        /// <summary>
        /// Add is enabled only when unselected accounts exist and at least one of them is chosen in
        /// SelectedUnselectedAccounts.
        /// </summary>
        private bool CanExecuteAddCommand()
        {
            return UnselectedAccounts.Any() && SelectedUnselectedAccounts.Any();
        }

        private bool CanExecuteAddAllCommand()
        {
            return UnselectedAccounts.Any();
        }

        #endregion Add Command

        #region Remove Command

        private void ExecuteRemoveCommand()
        {
            var selectedSelectedAccounts = SelectedSelectedAccounts.ToList();

            foreach (var account in selectedSelectedAccounts)
            {
                UnselectedAccounts.Add(account);
                SelectedAccounts.Remove(account);
            }

            HasChanges = true;
        }

        private void ExecuteRemoveAllCommand()
        {
            // The copy is required for the same reason as in ExecuteAddAllCommand, since
            // SelectedAccounts is emptied inside the loop.
            var selectedAccounts = SelectedAccounts.ToList();

            foreach (var account in selectedAccounts)
            {
                UnselectedAccounts.Add(account);
                SelectedAccounts.Remove(account);
            }

            HasChanges = true;
        }

        private bool CanExecuteRemoveCommand()
        {
            return SelectedAccounts.Any() && SelectedSelectedAccounts.Any();
        }

        private bool CanExecuteRemoveAllCommand()
        {
            return SelectedAccounts.Any();
        }

        #endregion Remove Command

        /// <summary>
        /// Returns whether closing may proceed. With no changes or no main window view model,
        /// result stays None and the method returns true. Yes saves without a second Close and
        /// returns true. No returns true and discards the changes. Cancel returns false.
        /// </summary>
        public override bool ConfirmClose()
        {
            var mainWindowViewModel = Caliburn.Micro.IoC.Get<IMainWindowViewModel>();
            var result = MessageBoxResult.None;

            if (mainWindowViewModel != null && HasChanges)
            {
                result = mainWindowViewModel.ShowSaveMessage(true);

                if (MessageBoxResult.Yes == result)
                {
                    return SaveChanges(false);
                }
            }

            return result != MessageBoxResult.Cancel;
        }

        /// <summary>
        /// Writes the aliases, the balance type as an int and both chart flags under this view's
        /// keys, creating any missing dictionary first, then persists the settings. Entries for
        /// other views are left untouched. It always returns true; close=false lets ConfirmClose
        /// save without calling Close again.
        /// </summary>
        private bool SaveChanges(bool close = true)
        {
            var strings = new System.Collections.Specialized.StringCollection();
            // Accounts are stored by Alias, which is what Initialize matches on when it reloads.
            strings.AddRange(SelectedAccounts.Select(x => x.Alias).ToArray());

            if (Settings.Default.AccountPreferenceAccountSelections == null)
            {
                Settings.Default.AccountPreferenceAccountSelections = new Common.Collections.SerializableStringCollectionDictionary();
            }
            Settings.Default.AccountPreferenceAccountSelections[targetView] = strings;

            if (Settings.Default.AccountPreferenceBalanceTypeSelections == null)
            {
                Settings.Default.AccountPreferenceBalanceTypeSelections = new Common.Collections.SerializableIntegerDictionary();
            }
            Settings.Default.AccountPreferenceBalanceTypeSelections[targetView] = (int)selectedBalanceType;


            if (Settings.Default.DashboardBankAccountsBarChartOptions == null)
            {
                Settings.Default.DashboardBankAccountsBarChartOptions = new Common.Collections.SerializableBooleanDictionary();
            }
            Settings.Default.DashboardBankAccountsBarChartOptions[targetView + ".IsLogarithmicScaledY"] = isLogarithmicScaledY;
            Settings.Default.DashboardBankAccountsBarChartOptions[targetView + ".IsDisplayYMinorLines"] = isDisplayYMinorLines;


            // Until Save is called, the changes exist only in the in-memory settings.
            Settings.Default.Save();

            HasChanges = false;

            if (close)
            {
                Close();
            }

            return true;
        }
    }
}
