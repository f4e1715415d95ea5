/*
 * Runs the customer page of the remittee-and-payer creation wizard, a page with no way back,
 * sharing one WizzardModel with the account and position pages. On each model change it binds the
 * customer editor held in the model, opening a new one when the model marks the customer step as
 * closed. Going forward saves the customer and moves to the account page. Finishing saves the
 * customer, then asks the user how to settle an unfinished account or position entry; cancelling
 * defers to the customer editor. Save and Cancel receive the model's Alias by reference, so the
 * editor can change the alias the later pages use.
 */
using Caliburn.Micro;
using DevExpress.Mvvm;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.RemitteeAndPayerAdmin
{
    public class WizzardCustomerViewModel : WizardViewModelBase, ISupportWizardNextCommand, ISupportWizardFinishCommand
    {
        private CustomerViewModel customerViewModel;
        private RemitteeAndPayerViewModel.WizzardModel model;
        #region ctor
        /// <summary>
        /// Back is hidden; Next and Finish are shown but start disabled, and OnModelChanged enables
        /// Finish once the account step is closed.
        /// </summary>
        protected WizzardCustomerViewModel()
        {
            ShowBack = false;
            AllowBack = false;
            ShowNext = true;
            AllowNext = false;
            ShowFinish =true;
            AllowFinish = false;
            ShowCancel = true;
            AllowCancel = true;
        }
        #endregion ctor
        /// <summary>
        /// Instances are made through this factory because the constructor is protected.
        /// </summary>
        public static WizzardCustomerViewModel Create()
        {
            return new WizzardCustomerViewModel();
        }
        public string Header
        {
            get { return Captions.RemPay_Wiz_Title_Cust; }
        }
        public string Description
        {
            get { return Captions.RemPay_Wiz_Descr_Cust; }
        }
        public CustomerViewModel CustomerViewModel
        {
            get
            {
                return this.customerViewModel;
            }
            set
            {
                this.Set(ref customerViewModel, value);
            }
        }
        protected override void OnModelChanged()
        {
            model = (Model as RemitteeAndPayerViewModel.WizzardModel);
            // A closed customer step means the earlier editor is done, so a new one is opened for
            // the model's alias, BLZ, account and IBAN, and the flag is cleared so a later return
            // to this page reuses that editor instead of opening another.
            if (model.CustomerClosed)
            {
                model.customerViewModel = ProfiCash.ViewModels.RemitteeAndPayerAdmin.CustomerViewModel.ShowCustomerView(
                                model.Alias, model.Blz, model.Konto, model.Iban, Customer_PropertyChanged);
                model.CustomerClosed = false;
            }
            CustomerViewModel = model.customerViewModel;
            // Finish stays disabled until the account step has been closed.
            AllowFinish = model.AccountClosed;
        }
        public void Customer_PropertyChanged(object o, System.ComponentModel.PropertyChangedEventArgs args)
        {
        }
        #region ISupportWizardNextCommand
        public bool CanGoForward
        {
            get { return true; }
        }
        public bool CanFinish
        {
            get { return true; }
        }
        public void OnGoForward(System.ComponentModel.CancelEventArgs e)
        {
            // IsNewCustomer is read before Save runs, and only once the account step is closed.
            if (model.AccountClosed)
            {
                model.IsNewCustomer = this.CustomerViewModel.IsNewCustomer();
            }
            // Save may rewrite model.Alias through the ref; if it fails, CustomerClosed is left
            // unchanged and the page does not move.
            if (this.CustomerViewModel.Save(ref model.Alias))
            {
                model.CustomerClosed = true;
                GoForward();
            }
        }

        #endregion

        protected void GoForward()
        {
            this.Navigate("WizzardAccount", Model);
        }
        #region DialogImplementation
        #region ISupportFinishCommand
        public void OnFinish(System.ComponentModel.CancelEventArgs e)
        {
            // A failed save cancels finishing and keeps the wizard open.
            if (!this.CustomerViewModel.Save(ref model.Alias))
            {
                e.Cancel = true;
                return;
            }
            model.CustomerClosed = true;
            // With the account step still open, an edited account entry needs confirmation; an
            // unedited one lets finishing proceed, and only in that case is the position step
            // checked.
            if (!model.AccountClosed)
            {
                if (model.customerAccountViewModel.IsChanged)
                {
                    var result = ShowMessage("Die Kontoanlage ist noch nicht abgeschlossen.\nMöchten Sie die Neuanlage ohne Konto fertig stellen?", Captions.RemPay_Wiz_Title, MessageButton.YesNo, MessageIcon.Question);
                    // Yes drops the account entry and completes; No cancels finishing and sends
                    // the user back to the account page.
                    if (result == MessageResult.Yes)
                    {
                        model.customerAccountViewModel.Dispose();
                        model.AccountClosed = true;
                        // Choosing to finish without an account deletes the accounts and mandates
                        // stored under the alias, if the customer exists; the customer stays.
                        var service = IoC.Get<ICustomerService>();
                        var customer = service.GetByPK(model.Alias);
                        if (customer != null)
                            service.DeleteCustomer(customer, false, true, true);
                        return;
                    }
                    else
                    {
                        e.Cancel = true;
                        this.Navigate("WizzardAccount", Model);
                        return;
                    }
                }
                else if (!model.PositionClosed)
                {
                    // The same choice for an edited position entry: Yes disposes it and marks the
                    // position step closed, No cancels and returns to the position page.
                    if (model.customerAccountPositionViewModel.IsChanged)
                    {
                        var result = ShowMessage("Die Mandatsanlage ist noch nicht abgeschlossen.\nMöchten Sie die Neuanlage ohne Mandat fertig stellen?", Captions.RemPay_Wiz_Title, MessageButton.YesNo, MessageIcon.Question);
                        if (result == MessageResult.Yes)
                        {
                            model.customerAccountPositionViewModel.Dispose();
                            model.PositionClosed = true;
                            return;
                        }
                        else
                        {
                            e.Cancel = true;
                            this.Navigate("WizzardPosition", Model);
                            return;
                        }

                    }
                }
            }
        }
        #endregion
        #region ISupportCancelCommand
        public override void OnCancel(System.ComponentModel.CancelEventArgs e)
        {
            // If the customer editor does not agree to cancel, the wizard stays open.
            if (!this.CustomerViewModel.Cancel(ref model.Alias))
                e.Cancel = true;
        }
        #endregion
        #endregion DialogImplementation
    }
}
