/*
 * Wizard page for entering a new customer's name and, when customer IDs are enabled, a separate
 * alias. Every change to either value is copied into the shared wizard model, flags the customer
 * as new and recomputes whether Next is allowed. When customer IDs are disabled, the name doubles
 * as the model's alias. Next passes the same model on to the account-entry page.
 */
using DevExpress.Mvvm;
using ProfiCash.ViewModels.Base;
using System;
using System.ComponentModel;
using ProfiCash.Common.Resources;
using Caliburn.Micro;
using ProfiCash.Services;
using ProfiCash.Interfaces.Services;

namespace ProfiCash.ViewModels.NewPositionWizard
{
    public class AddCustomerPageViewModel : WizardViewModelBase, ISupportWizardNextCommand
    {
        #region Fields
        string alias;
        string customerName;
        /// <summary>
        /// Read once in the constructor from the current user's settings; later settings changes do
        /// not affect an open page.
        /// </summary>
        readonly bool customerIdEnabled;

        #endregion


        #region Create & Destroy
        static public AddCustomerPageViewModel Create()
        {
            return new AddCustomerPageViewModel();
        }

        /// <summary>
        /// The settings service is resolved through IoC, so the container must be set up before
        /// Create is called.
        /// </summary>
        protected AddCustomerPageViewModel()
        {
            ShowBack = true;
            AllowBack = true;
            ShowNext = true;
            AllowNext = false;
            ShowCancel = true;
            AllowCancel = true;

            ISettingsService settingsService = IoC.Get<ISettingsService>();
            Interfaces.Models.ISettings settings = settingsService.GetSettingsCurrentUser();
            customerIdEnabled = settings.IsCustomerIdEnabled();
        }
        #endregion

        public string Header { get { return Captions.Npw_AddCust_Header; } }
        public string Description { get { return Captions.Npw_AddCust_Description; } }
        public bool CustomerIdEnabled
        {
            get { return customerIdEnabled; }
        }

        public string Alias
        {
            get { return alias; }
            set
            {
                Set(ref alias, value);
                OnAliasChanged();
            }
        }
        public string CustomerName
        {
            get { return customerName; }
            set
            {
                Set(ref customerName, value);
                OnCustomerNameChanged();
            }
        }

        public bool CanGoForward { get { return AllowNext; } }

        /// <summary>
        /// Alias is assigned before CustomerName, so the name step, which checks the model values,
        /// recomputes AllowNext last. Any IBAN left in the model from an earlier pass is cleared.
        /// </summary>
        protected override void OnModelChanged()
        {
            MyModel model = Model as MyModel;
            if (model != null)
            {
                Alias = model.Alias;
                CustomerName = model.CustomerName;
                model.Iban = null;
            }
        }

        protected virtual void OnAliasChanged()
        {
            MyModel model = Model as MyModel;
            if (model != null)
            {
                model.Alias = Alias;
                model.IsNewCustomer = true;

                // This check reads the page's own Alias and CustomerName properties.
                AllowNext = !String.IsNullOrEmpty(Alias) && !String.IsNullOrEmpty(CustomerName);
            }
        }

        protected virtual void OnCustomerNameChanged()
        {
            MyModel model = Model as MyModel;
            if (model != null)
            {
                model.CustomerName = CustomerName;

                // Without customer IDs the name is mirrored into the model alias. For example,
                // typing the name "X" sets both model.Alias and model.CustomerName to "X" and
                // enables Next.
                if (!CustomerIdEnabled)
                {
                    model.Alias = CustomerName;
                }

                model.IsNewCustomer = true;

                // This reads the model rather than the page properties, so the mirrored alias
                // counts when customer IDs are disabled.
                AllowNext = !String.IsNullOrEmpty(model.Alias) && !String.IsNullOrEmpty(model.CustomerName);
            }
        }

        public void OnGoForward(CancelEventArgs e)
        {
            Navigate("AddAccountPage", Model);
        }
    }
}
