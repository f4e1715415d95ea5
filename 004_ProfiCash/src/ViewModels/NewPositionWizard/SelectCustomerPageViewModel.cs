/*
 * First wizard page, where an existing customer is chosen by alias or a new one is started. When a
 * model arrives, LoadData fetches all customers on a background task through ILoadDataHelper,
 * which also drives ShowLoadingPanel and supplies the cancellation token. The model's alias is
 * then reapplied, so Next is rechecked against the fresh list. Next is allowed only for a
 * non-empty alias that matches a loaded customer, and it moves on to the account-selection page
 * with the same model. The New command clears alias and name and goes to the customer-entry page,
 * and cancelling the wizard aborts an unfinished load.
 */
using System;
using System.Collections.Generic;
using ProfiCash.ViewModels.Base;
using DevExpress.Mvvm;
using ProfiCash.Common.Resources;
using Caliburn.Micro;
using DevExpress.Mvvm.Native;
using ProfiCash.Interfaces.Models;
using System.Linq;
using ProfiCash.Common;
using System.ComponentModel;
using System.Windows.Input;
using ProfiCash.Common.Collections;
using System.Linq.Expressions;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Services;
using ProfiCash.Services.Base;
using DevExpress.Xpf.CodeView;
using ProfiCash.Helpers;

namespace ProfiCash.ViewModels.NewPositionWizard
{   
    public class SelectCustomerPageViewModel : WizardViewModelBase, ISupportWizardNextCommand, ILoadDataViewModel
    {
        #region Fields
        string alias;
        ICommand newCommand;
        bool showLoadingPanel;
        #endregion

        #region Create & Destroy
        static public SelectCustomerPageViewModel Create()
        {
            return new SelectCustomerPageViewModel();
        }

        protected SelectCustomerPageViewModel()
        {
            // Back is hidden on this first page; AllowNext starts true but is recalculated on
            // every alias change.
            ShowBack = false;
            AllowBack = false;
            ShowNext = true;
            AllowNext = true;
            ShowCancel = true;
            AllowCancel = true;
            AllowFinish = false;
            ShowFinish = false;
            Customers = new ObservableRangeCollection<ICustomer>();
        }
        #endregion

        #region Properties
        public string Header { get { return Captions.Npw_SelCust_Header; } }
        public string Description { get { return Captions.Npw_SelCust_Description; } }
        /// <summary>
        /// Re-reads the current user's settings on every get and labels the field as alias when
        /// customer IDs are enabled, otherwise as name.
        /// </summary>
        public string CustomerSelectionLabel
        {
            get
            {
                ISettingsService settingsService = IoC.Get<ISettingsService>();
                Interfaces.Models.ISettings settings = settingsService.GetSettingsCurrentUser();
                return settings.IsCustomerIdEnabled() ? Captions.Npw_Alias : Captions.Npw_Name;
            }
        }
        /// <summary>
        /// Hides a base member of the same name; LoadData fills it through ReplaceRange.
        /// </summary>
        public new ObservableRangeCollection<ICustomer> Customers { get; private set; }
        public ICommand NewCommand { get { return newCommand ?? (newCommand = new ProfiCash.Common.DelegateCommand(OnNewCommand)); } }        

        public string Alias
        {
            get { return alias; }
            set
            {
                Set(ref alias, value);
                OnAliasChanged();
            }
        }
        public bool CanGoForward { get { return AllowNext; } }

        #endregion

        private void OnNewCommand()
        {
            MyModel model = Model as MyModel;
            if (model != null)
            {
                // Alias and name are cleared in the shared model before it is handed to the
                // customer-entry page, so no earlier choice is carried into the new customer.
                model.Alias = null;
                model.CustomerName = null;
                Navigate("AddCustomerPage", Model);
            }
        }

        /// <summary>
        /// This is async void, so whoever changes the model cannot await the load or observe its
        /// exceptions.
        /// </summary>
        protected override async void OnModelChanged()
        {
            await LoadData();
        }

        protected virtual void OnAliasChanged()
        {
            MyModel model = Model as MyModel;
            if (model != null)
            {
                model.Alias = Alias;
                // An empty alias marks the customer as new.
                model.IsNewCustomer = String.IsNullOrEmpty(Alias);

                // Next requires an exact, case-sensitive match with a loaded customer's alias.
                // Before LoadData fills Customers, nothing matches, so Next stays disabled.
                AllowNext = !model.IsNewCustomer && Customers.Any(x => x.Alias == Alias);
            }
        }

        public void OnGoForward(CancelEventArgs e)
        {
            Navigate("SelectAccountPage", Model);
        }

        #region ILoadDataViewModel members
        public bool ShowLoadingPanel
        {
            get
            {
                return this.showLoadingPanel;
            }
            set
            {
                // A change notification is raised only when the value actually differs.
                if (this.showLoadingPanel != value)
                {
                    this.showLoadingPanel = value;
                    this.RaisePropertyChanged(() => this.ShowLoadingPanel);
                }
            }
        }

        public async System.Threading.Tasks.Task LoadData()
        {
            // The helper hands tks to the delegate, and its Token is passed to GetAll so the fetch
            // can observe cancellation.
            await ILoadDataHelper.LoadData(this, async (tks) => 
            {
                if (Model is MyModel model)
                {
                    IEnumerable<ICustomer> customerModels = Enumerable.Empty<ICustomer>();
                    // The service call runs on the thread pool, and the collection is replaced
                    // only after the await returns.
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        customerModels = IoC.Get<ICustomerService>().GetAll(tks.Token);
                    });

                    Customers.ReplaceRange(customerModels);

                    // Both branches yield model.Alias. The assignment reruns OnAliasChanged now
                    // that Customers is filled; for example, alias "A" enables Next only if a
                    // loaded customer has alias "A".
                    Alias = (model.Alias != model.OrgAlias) ? model.Alias : model.OrgAlias;
                }
            });
        }

        public async System.Threading.Tasks.Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }
        #endregion

        public override async void OnCancel(CancelEventArgs e)
        {
            // The base handler runs first, and loading is aborted only when e.Cancel is still
            // false afterwards.
            base.OnCancel(e);

            if (!e.Cancel) await AbortLoading();
        }
    }
}
