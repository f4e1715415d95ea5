/*
 * Lets the user split the applicant accounts from the account service into a selected and an
 * unselected list for one target view, and choose between the Buch and Valuta balance types.
 * Initialize must run first: it stores the view name, fills both lists from the aliases saved in
 * application settings under that name, and restores the balance type. The four move commands
 * shift accounts between the lists, using the two highlight collections as their input, and mark
 * the model as changed. OK writes the aliases and balance type back to settings under the same
 * view name. Closing with pending changes asks through the main window view model whether to save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.Dashboard
{
    /// <summary>
    /// ViewModel for the account preference selection dialog.
    /// </summary>
    [IoCRegistration(typeof(IAccountPreferenceSelectionViewModel), IoCInstantiationType.NewInstanceEveryTime)]
    public class AccountPreferenceSelectionViewModel : DockingViewModel, IAccountPreferenceSelectionViewModel
    {
        /// <summary>
        /// Applicant account service used for reading applicant account data.
        /// </summary>
        private IApplicantAccountService applicantAccountService;

        /// <summary>
        /// Name of the view.
        /// </summary>
        private string targetView;

        /// <summary>
        /// Selected applicant accounts.
        /// </summary>
        private ObservableCollection<IApplicantAccount> selectedAccounts;

        /// <summary>
        /// Unselected applicant accounts.
        /// </summary>
        private ObservableCollection<IApplicantAccount> unselectedAccounts;

        /// <summary>
        /// Accounts highlighted inside SelectedAccounts; RemoveCommand moves exactly these, so they
        /// are expected to be members of SelectedAccounts.
        /// </summary>
        private ObservableCollection<IApplicantAccount> selectedSelectedAccounts;

        /// <summary>
        /// Accounts highlighted inside UnselectedAccounts; AddCommand moves exactly these.
        /// </summary>
        private ObservableCollection<IApplicantAccount> selectedUnselectedAccounts;

        /// <summary>
        /// Backing value for the two mutually exclusive bool properties; restored by Initialize and
        /// stored as an int by SaveChanges.
        /// </summary>
        private BalanceType selectedBalanceType;

        private ICommand addCommand;

        private ICommand addAllCommand;

        private ICommand removeCommand;

        private ICommand removeAllCommand;

        #region Properties

        /// <summary>
        /// Created lazily and never replaced, so bindings to this instance stay valid while items
        /// are added and removed.
        /// </summary>
        public ObservableCollection<IApplicantAccount> SelectedAccounts
        {
            get { return this.selectedAccounts ?? (this.selectedAccounts = new ObservableCollection<IApplicantAccount>()); }
        }

        public ObservableCollection<IApplicantAccount> UnselectedAccounts
        {
            get { return this.unselectedAccounts ?? (this.unselectedAccounts = new ObservableCollection<IApplicantAccount>()); }
        }

        public ObservableCollection<IApplicantAccount> SelectedSelectedAccounts
        {
            get { return this.selectedSelectedAccounts ?? (this.selectedSelectedAccounts = new ObservableCollection<IApplicantAccount>()); }
        }

        public ObservableCollection<IApplicantAccount> SelectedUnselectedAccounts
        {
            get { return this.selectedUnselectedAccounts ?? (this.selectedUnselectedAccounts = new ObservableCollection<IApplicantAccount>()); }
        }

        /// <summary>
        /// Each command is built once on first access, pairing its action with the predicate that
        /// enables it.
        /// </summary>
        public ICommand AddCommand
        {
            get { return this.addCommand ?? (this.addCommand = new DelegateCommand(this.ExecuteAddCommand, this.CanExecuteAddCommand)); }
        }

        public ICommand AddAllCommand
        {
            get { return this.addAllCommand ?? (this.addAllCommand = new DelegateCommand(this.ExecuteAddAllCommand, this.CanExecuteAddAllCommand)); }
        }

        public ICommand RemoveCommand
        {
            get { return this.removeCommand ?? (this.removeCommand = new DelegateCommand(this.ExecuteRemoveCommand, this.CanExecuteRemoveCommand)); }
        }

        public ICommand RemoveAllCommand
        {
            get { return this.removeAllCommand ?? (this.removeAllCommand = new DelegateCommand(this.ExecuteRemoveAllCommand, this.CanExecuteRemoveAllCommand)); }
        }

        /// <summary>
        /// Used for determining if the ViewModel has been modified.
        /// </summary>
        private bool HasChanges { get; set; }

        /// <summary>
        /// Gets and sets whether the buch-balance should be used.
        /// </summary>
        public bool BuchBalanceSelected
        {
            get { return this.selectedBalanceType == BalanceType.Buch; }
            // The assigned value is ignored: any assignment, even false, selects Buch. Both
            // notifications fire so the paired property refreshes too.
            set
            {
                this.selectedBalanceType = BalanceType.Buch;
                this.RaisePropertyChanged(() => this.BuchBalanceSelected);
                this.RaisePropertyChanged(() => this.ValutenBalanceSelected);
            }
        }

        /// <summary>
        /// Gets and sets whether the valuta-balance should be used.
        /// </summary>
        public bool ValutenBalanceSelected
        {
            get { return this.selectedBalanceType == BalanceType.Valuta; }
            set
            {
                // Any assignment selects Valuta, mirroring BuchBalanceSelected.
                this.selectedBalanceType = BalanceType.Valuta;
                this.RaisePropertyChanged(() => this.ValutenBalanceSelected);
                this.RaisePropertyChanged(() => this.BuchBalanceSelected);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// A fresh Guid per instance gives each dialog its own docking identity, matching the
        /// new-instance-every-time registration.
        /// </summary>
        public AccountPreferenceSelectionViewModel(IApplicantAccountService applicantAccountService)
            : base(Guid.NewGuid(), Captions.AccountPreferenceSelection_Caption, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Vertical)
        {
            this.applicantAccountService = applicantAccountService;
        }

        #endregion

        /// <summary>
        /// Loads the accounts and the stored account and balance type selection for the given view.
        /// </summary>
        public void Initialize(string targetView)
        {
            // Kept as the settings key that SaveChanges writes under later. The account lists are
            // added to without being cleared first.
            this.targetView = targetView;
            var accounts = this.applicantAccountService.GetAll();
            // With a stored entry, accounts are split by alias. For example, stored aliases {"A"}
            // and accounts A and B put A in the selected list and B in the unselected list. Stored
            // aliases that match no current account are dropped, and the next save overwrites
            // them.
            if (Properties.Settings.Default.AccountPreferenceAccountSelections != null
                && Properties.Settings.Default.AccountPreferenceAccountSelections.ContainsKey(targetView))
            {
                var selectedAccountAliases = Properties.Settings.Default.AccountPreferenceAccountSelections[targetView];

                foreach (var account in accounts)
                {
                    if (selectedAccountAliases.Contains(account.Alias))
                    {
                        this.SelectedAccounts.Add(account);
                    }
                    else
                    {
                        this.UnselectedAccounts.Add(account);
                    }
                }
            }
            else
            {
                // No stored entry for this view means every account starts selected.
                foreach (var account in accounts)
                {
                    this.SelectedAccounts.Add(account);
                }
            }

            // The balance type is stored as an int and cast back here; without an entry it
            // defaults to Buch.
            if (Properties.Settings.Default.AccountPreferenceBalanceTypeSelections != null
                && Properties.Settings.Default.AccountPreferenceBalanceTypeSelections.ContainsKey(targetView))
            {
                this.selectedBalanceType = (BalanceType)Properties.Settings.Default.AccountPreferenceBalanceTypeSelections[targetView];
            }
            else
            {
                this.selectedBalanceType = BalanceType.Buch;
            }
        }

        /// <summary>
        /// Saves changes on the settings.
        /// </summary>
        protected override void ExecuteOkCommand()
        {
            // SaveChanges defaults to close = true, so OK saves and then closes the dialog.
            this.SaveChanges();
        }

        /// <summary>
        /// Closes the Dialog.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            this.Close();
        }

        private void ExecuteAddCommand()
        {
            // A snapshot is taken so the loop does not enumerate a collection that may change
            // while its items move between the lists.
            var itemsToMove = SelectedUnselectedAccounts.ToList();
            foreach (var item in itemsToMove)
            {
                this.SelectedAccounts.Add(item);
                this.UnselectedAccounts.Remove(item);
            }

            // Only the four move commands set this flag. Changing the balance type alone does not,
            // so ConfirmClose will not prompt for it.
            this.HasChanges = true;
        }

        private void ExecuteAddAllCommand()
        {
            // Moves every unselected account, appending each to the end of SelectedAccounts in its
            // current order.
            var itemsToMove = UnselectedAccounts.ToList();
            foreach (var item in itemsToMove)
            {
                this.SelectedAccounts.Add(item);
                this.UnselectedAccounts.Remove(item);
            }

            this.HasChanges = true;
        }

        private bool CanExecuteAddCommand()
        {
            // Enabled only when there is something to move and something is highlighted.
            return this.UnselectedAccounts.Any()
                && this.SelectedUnselectedAccounts.Any();
        }

        private bool CanExecuteAddAllCommand()
        {
            return this.UnselectedAccounts.Any();
        }

        private void ExecuteRemoveCommand()
        {
            // Same snapshot reasoning as the add path, applied to the highlighted selected
            // accounts.
            var itemsToMove = this.SelectedSelectedAccounts.ToList();
            foreach (var item in itemsToMove)
            {
                this.UnselectedAccounts.Add(item);
                this.SelectedAccounts.Remove(item);
            }

            this.HasChanges = true;
        }

        private void ExecuteRemoveAllCommand()
        {
            // Empties SelectedAccounts completely; saving in that state stores an empty alias list
            // rather than removing the view's entry.
            var itemsToMove = this.SelectedAccounts.ToList();
            foreach (var item in itemsToMove)
            {
                this.UnselectedAccounts.Add(item);
                this.SelectedAccounts.Remove(item);
            }

            this.HasChanges = true;
        }

        private bool CanExecuteRemoveCommand()
        {
            // Enabled only when the selected list is non-empty and part of it is highlighted.
            return this.SelectedAccounts.Any()
                   && this.SelectedSelectedAccounts.Any();
        }

        private bool CanExecuteRemoveAllCommand()
        {
            return this.SelectedAccounts.Any();
        }

        /// <summary>
        /// Checks unsaved changes and returns if user wants to save these.
        /// </summary>
        public override bool ConfirmClose()
        {
            // If the main window view model is missing or nothing changed, result stays None and
            // the method returns true, so the close goes ahead without a prompt.
            var mvm = IoC.Get<IMainWindowViewModel>();
            var result = MessageBoxResult.None;

            if (mvm != null && this.HasChanges)
            {
                result = mvm.ShowSaveMessage(true);

                // Yes saves without calling Close. The result of SaveChanges, always true, then
                // allows the close.
                if (MessageBoxResult.Yes == result)
                {
                    return this.SaveChanges(false);
                }
            }

            // Cancel blocks the close. No falls through to true, which discards the changes.
            if (result == MessageBoxResult.Cancel)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the current selection under targetView in both settings dictionaries, then
        /// persists the settings. Always returns true.
        /// </summary>
        private bool SaveChanges(bool close = true)
        {
            var newSelectionOfAccountAliases = new StringCollection();
            // Aliases are stored in the current order of SelectedAccounts; Initialize matches them
            // only by membership.
            newSelectionOfAccountAliases.AddRange(SelectedAccounts.Select(x => x.Alias).ToArray());

            // The dictionaries are created on first save, which is why Initialize has to check
            // them for null.
            if (Properties.Settings.Default.AccountPreferenceAccountSelections == null)
            {
                Properties.Settings.Default.AccountPreferenceAccountSelections = new SerializableStringCollectionDictionary();
            }

            // Replaces any previous entry for this view instead of merging with it.
            Properties.Settings.Default.AccountPreferenceAccountSelections[this.targetView] = newSelectionOfAccountAliases;

            if (Properties.Settings.Default.AccountPreferenceBalanceTypeSelections == null)
            {
                Properties.Settings.Default.AccountPreferenceBalanceTypeSelections = new SerializableIntegerDictionary();
            }

            Properties.Settings.Default.AccountPreferenceBalanceTypeSelections[this.targetView] = (int)this.selectedBalanceType;

            // Persists the settings; after this call Initialize on a new instance reads the new
            // values.
            Properties.Settings.Default.Save();
            // Cleared so a later ConfirmClose does not ask again about changes already saved.
            this.HasChanges = false;

            // ConfirmClose passes false, so a save made from there does not call Close itself.
            if (close)
            {
                this.Close();
            }

            return true;
        }
    }
}
