/*
 * Handles the mandate step of the remittee and payer wizard, embedding a MandatesViewModel that is
 * rebuilt whenever the shared WizzardModel's PositionClosed flag is set. Finish saves the mandate
 * and writes its alias, IBAN, reference, creditor ID and date back into the model. A failed save
 * leaves the page open unless the reference or creditor ID is empty and the user agrees to finish
 * without a mandate. Cancel removes what the wizard created: the whole customer when it is new,
 * otherwise the account the account page stored in UnsavedAccount.
 */
using Caliburn.Micro;
using DevExpress.Mvvm;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.RemitteeAndPayerAdmin;
using ProfiCash.ViewModels.Base;
using System.ComponentModel;
using System.Windows;

namespace ProfiCash.ViewModels.RemitteeAndPayerAdmin
{
    public class WizzardPositionViewModel : WizardViewModelBase, ISupportWizardFinishCommand
    {
        private MandatesViewModel customerAccountPositionViewModel;

        private RemitteeAndPayerViewModel.WizzardModel model;

        /// <summary>
        /// This is the last page, so Next is hidden and Finish is allowed at once.
        /// </summary>
        protected WizzardPositionViewModel()
        {
            ShowBack = true;
            AllowBack = true;
            ShowNext = false;
            AllowNext = false;
            ShowFinish = true;
            AllowFinish = true;
            ShowCancel = true;
            AllowCancel = true;
        }

        public static WizzardPositionViewModel Create()
        {
            return new WizzardPositionViewModel();
        }

        #region methods

        public string Header { get { return Captions.RemPay_Wiz_Title_Pos; } }

        public string Description { get { return Captions.RemPay_Wiz_Descr_Pos; } }

        private void RemitteeAndPayerPropertyChanged(object o, PropertyChangedEventArgs args)
        {
        }
        #endregion

        public MandatesViewModel CustomerAccountPositionViewModel
        {
            get => customerAccountPositionViewModel;
            set => Set(ref customerAccountPositionViewModel, value);
        }

        /// <summary>
        /// Follows the account page's pattern: a set PositionClosed flag builds a new mandate view
        /// from the model's data and clears the flag. The model's PropertyChanged is passed as the
        /// change callback.
        /// </summary>
        protected override void OnModelChanged()
        {
            model = Model as RemitteeAndPayerViewModel.WizzardModel;
            if (model.PositionClosed)
            {
                model.customerAccountPositionViewModel = MandatesViewModel.ShowCustomerAccountPositionView(model.Alias, model.Blz, model.Konto, model.Iban, model.PropertyChanged);
                model.PositionClosed = false;
            }
            CustomerAccountPositionViewModel = model.customerAccountPositionViewModel;
        }

        public bool CanFinish => true;

        /// <summary>
        /// Save returns false when the mandate was not saved.
        /// </summary>
        public void OnFinish(CancelEventArgs e)
        {
            var closed = CustomerAccountPositionViewModel.Save(ref model.Alias, ref model.Iban, ref model.Referenz, ref model.GlaeubigerID, ref model.Datum);
            if (!closed)
            {
                // A missing reference or creditor ID triggers the question; only the answer No
                // keeps the page open, and Yes finishes without setting PositionClosed.
                if (string.IsNullOrEmpty(model.Referenz) || string.IsNullOrEmpty(model.GlaeubigerID))
                {
                    var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
                    if (MessageBoxResult.No == mainWindowViewModel.ShowMessageBox("Möchten Sie die Neuanlage ohne Mandat fertig stellen?", Captions.RemPay_Wiz_Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK))
                    {
                        e.Cancel = true;
                    }
                }
                else if ("0001.01.01".Equals(model.Datum))
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                // Marks the mandate view as closed, so a new one is built next time and the
                // account page can allow Finish.
                model.PositionClosed = true;
            }
        }

        /// <summary>
        /// If the mandate view refuses to cancel, the wizard stays open. Otherwise cleanup runs
        /// only when its save was unsuccessful and an alias exists.
        /// </summary>
        public override void OnCancel(CancelEventArgs e)
        {
            if (!CustomerAccountPositionViewModel.Cancel())
            {
                e.Cancel = true;
            }
            else
            {
                if (CustomerAccountPositionViewModel.SaveNotSuccessful() && (!string.IsNullOrEmpty(model.Alias)))
                {
                    if (model.IsNewCustomer)
                    {
                        var customerService = IoC.Get<ICustomerService>();
                        var customer = customerService.GetByPK(model.Alias);
                        if (customer != null)
                        {
                            customerService.DeleteCustomer(customer, true, true, true);
                        }
                    }
                    else
                    {
                        // long.Parse throws if model.Konto is empty or not numeric, and in that
                        // case the delete below is not reached.
                        if (model.UnsavedAccount != null)
                        {
                            // restore Konto after failure, otherwise deletion (by SEPA mandat) will fail
                            model.UnsavedAccount.KtoNr = long.Parse(model.Konto);

                            var customerAccountService = IoC.Get<ICustomerAccountService>();
                            customerAccountService.Delete(model.UnsavedAccount);
                        }
                    }
                }
            }
        }
    }
}
