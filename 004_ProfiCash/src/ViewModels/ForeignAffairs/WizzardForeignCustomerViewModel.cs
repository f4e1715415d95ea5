using System.ComponentModel;
using DevExpress.Mvvm;
using ProfiCash.Common.Resources;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.ForeignAffairs
{
    /// <summary>
    /// The page "WizzardForeignCustomer" of the payee wizard that InternationalPaymentOrderViewModel
    /// opens: it hosts the payee dialog (ForeignCustomerViewModel) the caller put into the wizard
    /// model and saves it on finish.
    /// </summary>
    public class WizzardForeignCustomerViewModel : WizardViewModelBase, ISupportWizardFinishCommand
    {
        private ForeignCustomerViewModel customerViewModel;
        private ForeignPayerViewModel.WizzardModel model;

        protected WizzardForeignCustomerViewModel()
        {
            ShowBack = false;
            AllowBack = false;
            ShowNext = false;
            AllowNext = false;
            ShowFinish = true;
            AllowFinish = true;
            ShowCancel = true;
            AllowCancel = true;
        }

        public static WizzardForeignCustomerViewModel Create()
        {
            return new WizzardForeignCustomerViewModel();
        }

        public string Header
        {
            get { return Captions.RemPay_Wiz_Title_Cust; }
        }

        public string Description
        {
            get { return Captions.RemPay_Wiz_Descr_Cust; }
        }

        public ForeignCustomerViewModel CustomerViewModel
        {
            get { return customerViewModel; }
            set { Set(ref customerViewModel, value); }
        }

        protected override void OnModelChanged()
        {
            model = Model as ForeignPayerViewModel.WizzardModel;
            CustomerViewModel = model.CustomerViewModel;
        }

        public bool CanFinish
        {
            get { return true; }
        }

        /// <summary>
        /// The wizard closes only when the backend saved the payee; the saved ID goes back to the
        /// model, where the caller reads it.
        /// </summary>
        public void OnFinish(CancelEventArgs e)
        {
            string lkz = null;
            if (CustomerViewModel.Speichern(ref model.Alias, ref lkz) == 0)
                e.Cancel = true;
        }
    }
}
