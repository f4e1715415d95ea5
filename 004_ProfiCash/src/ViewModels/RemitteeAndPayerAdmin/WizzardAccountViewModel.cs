/*
 * Handles the account step of the remittee and payer wizard, embedding a CustomerAccountViewModel
 * and sharing state with the position page through a WizzardModel. When the model's AccountClosed
 * flag is set, OnModelChanged builds a fresh account view; otherwise it reuses the one kept in the
 * model. Next saves pending changes and navigates to "WizzardPosition". Finish saves the account
 * or disposes the view, then settles any unsaved mandate. Cancel backs out, and if the save did
 * not succeed it deletes a customer created in this wizard run.
 */
using System.ComponentModel;
using DatabaseNative;
using DevExpress.Mvvm;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.ViewModels.Base;
using Caliburn.Micro;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.ViewModels.RemitteeAndPayerAdmin
{
    public class WizzardAccountViewModel : WizardViewModelBase, ISupportWizardNextCommand, ISupportWizardFinishCommand
    {
        private CustomerAccountViewModel customerAccountViewModel;

        private RemitteeAndPayerViewModel.WizzardModel model;

        /// <summary>
        /// Next and Finish start disabled; OnModelChanged later sets AllowFinish from the model's
        /// PositionClosed flag.
        /// </summary>
        protected WizzardAccountViewModel()
        {
            ShowBack = true;
            AllowBack = true;
            ShowNext = true;
            AllowNext = false;
            ShowFinish = true;
            AllowFinish = false;
            ShowCancel = true;
            AllowCancel = true;
        }

        public static WizzardAccountViewModel Create()
        {
            return new WizzardAccountViewModel();
        }

        #region methods
        public string Header { get { return Captions.RemPay_Wiz_Title_Acc; } }

        public string Description { get { return Captions.RemPay_Wiz_Descr_Acc; } }

        private void RemitteeAndPayerPropertyChanged(object o, PropertyChangedEventArgs args)
        {
        }
        #endregion

        public CustomerAccountViewModel CustomerAccountViewModel
            {
            get => customerAccountViewModel;
            set => Set(ref customerAccountViewModel, value);
        }

        /// <summary>
        /// A set AccountClosed flag builds a new account view from the model's alias, BLZ, Konto
        /// and IBAN and clears the flag, so that later visits reuse that instance. Finish is
        /// allowed only while the position page's view is closed.
        /// </summary>
        protected override void OnModelChanged()
        {
            model = Model as RemitteeAndPayerViewModel.WizzardModel;
            if (model.AccountClosed)
            {
                model.customerAccountViewModel = CustomerAccountViewModel.ShowCustomerAccountView(model.Alias, model.Blz, model.Konto, model.Iban, Customer_PropertyChanged);
                model.AccountClosed = false;
            }
            CustomerAccountViewModel = model.customerAccountViewModel;
            AllowFinish = model.PositionClosed;
        }

        public void Customer_PropertyChanged(object o, PropertyChangedEventArgs args)
        {
        }

        public bool CanGoForward {  get => true; }
        public bool CanFinish => true;

        /// <summary>
        /// The unsaved account is stored first, so the position page's cancel can delete it. With
        /// changes, the page moves on only after Speichern returns true, and it marks AccountClosed
        /// so that the view is rebuilt on return. A failed save stays on this page without
        /// cancelling e.
        /// </summary>
        public void OnGoForward(CancelEventArgs e)
        {
            // used to restore Konto before it will be taken after (failed) navigation on position page of wizard
            model.UnsavedAccount = CustomerAccountViewModel.GetUnsavedAccount();
            if (model.customerAccountViewModel.IsChanged)
            {
                var closed = CustomerAccountViewModel.Speichern(ref model.Alias, ref model.Blz, ref model.Konto, ref model.Iban);
                if (closed)
                {
                    model.AccountClosed = true;
                    GoForward();
                }
            }
            else
            {
                GoForward();
            }
        }

        protected void GoForward()
        {
            Navigate("WizzardPosition", Model);
        }

        /// <summary>
        /// With changes, the page saves and cancels finishing if the save fails. Without changes,
        /// it disposes the account view and marks it closed. If a mandate view exists with unsaved
        /// changes, the user is asked: Yes disposes that view and marks it closed; No cancels
        /// finishing and navigates to the position page.
        /// </summary>
        public void OnFinish(CancelEventArgs e)
        {
            if (model.customerAccountViewModel.IsChanged)
            {
                var closed = CustomerAccountViewModel.Speichern(ref model.Alias, ref model.Blz, ref model.Konto, ref model.Iban);
                if (!closed)
                {
                    e.Cancel = true;
                }
            }
            else
            {
                CustomerAccountViewModel.Dispose();
                model.AccountClosed = true;

                if ((model.customerAccountPositionViewModel != null) && model.customerAccountPositionViewModel.IsChanged)
                {
                    var result = ShowMessage("Die Mandatsanlage ist noch nicht abgeschlossen.\nMöchten Sie die Neuanlage ohne Mandat fertig stellen?", Captions.RemPay_Wiz_Title, MessageButton.YesNo, MessageIcon.Question);
                    if (result == MessageResult.Yes)
                    {
                        model.customerAccountPositionViewModel.Dispose();
                        model.PositionClosed = true;
                    }
                    else
                    {
                        e.Cancel = true;
                        Navigate("WizzardPosition", Model);
                    }
                }
            }
        }

        /// <summary>
        /// If the account view refuses to cancel, the wizard stays open. Otherwise, when its save
        /// was unsuccessful, the customer is new and the alias is non-empty, that customer is
        /// looked up and deleted if found.
        /// </summary>
        public override void OnCancel(CancelEventArgs e)
        {
            if (!CustomerAccountViewModel.Cancel())
            {
                e.Cancel = true;
            }
            else
            {
                if (CustomerAccountViewModel.SaveNotSuccessful() && model.IsNewCustomer && (!string.IsNullOrEmpty(model.Alias)))
                {
                    var customerService = IoC.Get<ICustomerService>();
                    var customer = customerService.GetByPK(model.Alias);
                    if (customer != null)
                    {
                        customerService.DeleteCustomer(customer, true, true, true);
                    }
                }
            }
        }
    }
}
