/*
 * Wizard page for choosing the IBAN of an account that belongs to the customer chosen earlier.
 * When a model arrives, it restores the original IBAN, loads the customer's accounts by alias and
 * preselects the account when there is exactly one. Each IBAN change is written to the shared
 * model, and Finish is enabled only for a non-empty IBAN that passes the check with a DE or AT
 * prefix. The New command clears the model's IBAN and moves on to the account-entry page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using DevExpress.Mvvm;
using ProfiCash.ViewModels.Base;
using DevExpress.Xpf.CodeView;
using System.Collections.ObjectModel;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using System.ComponentModel;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Resources;

namespace ProfiCash.ViewModels.NewPositionWizard
{
    public class SelectAccountPageViewModel : WizardViewModelBase, ISupportWizardFinishCommand
    {
        #region Fields
        string iban;
        /// <summary>
        /// Result of the last validation, refreshed on every IBAN change.
        /// </summary>
        bool ibanIsValid = false;
        ICommand newCommand;
        #endregion

        #region Create & Destroy
        static public SelectAccountPageViewModel Create()
        {
            return new SelectAccountPageViewModel();
        }

        protected SelectAccountPageViewModel()
        {
            ShowBack = true;
            AllowBack = true;
            ShowCancel = true;
            AllowCancel = true;
            ShowNext = false;
            AllowNext = false;
            ShowFinish = true;
            AllowFinish = false;
            // The collection exists from construction, so OnModelChanged can clear and refill it
            // without creating it.
            Accounts = new ObservableCollection<ICustomerAccount>(); ;
        }
        #endregion

        #region Properties
        public string Header { get { return Captions.Npw_SelAcc_Header; } }
        public string Description { get { return Captions.Npw_SelAcc_Description; } }
        /// <summary>
        /// Declared with new, hiding a base member of the same name for code that uses this type.
        /// </summary>
        public new ObservableCollection<ICustomerAccount> Accounts { get; private set; }
        /// <summary>
        /// The command is created on first read and reused afterwards.
        /// </summary>
        public ICommand NewCommand { get { return newCommand ?? (newCommand = new ProfiCash.Common.DelegateCommand(OnNewCommand)); } }
        
        public string Iban
        {
            get 
            {
                if (!String.IsNullOrEmpty(iban))
                    return iban.ToUpper();

                return iban; ;
            }
            set
            {
                Set(ref iban, value);
                OnIbanChanged();
            }
        }
        public bool CanFinish { get { return AllowFinish; } }

        #endregion

        protected override void OnModelChanged()
        {
            MyModel model = Model as MyModel;
            if (model != null)
            {
                // Iban is assigned before the accounts are loaded, so OnIbanChanged first runs
                // with the original IBAN, which may be empty, ahead of any preselection.
                Iban = model.OrgIban;

                Accounts.Clear();
                ICustomerAccountService service = IoC.Get<ICustomerAccountService>();
                // Accounts are looked up by the alias chosen on the customer page and copied into
                // the bound collection after it is cleared.
                var accounts = service.GetAccountsByAlias(model.Alias).ToArray();
                Accounts.AddRange(accounts);
                // Preselection happens only when there is exactly one account and no IBAN was
                // restored. For example, one account with OrgIban null sets Iban to that account's
                // IBAN, which triggers validation; with two accounts the field stays empty.
                if (accounts.Length == 1 && String.IsNullOrEmpty(Iban))
                {
                    Iban = accounts[0].IBAN;
                }
            }
        }

        bool IsIbanValid()
        {
            if (String.IsNullOrEmpty(iban))
                return false;

            // A zero result from CheckIban plus a DE or AT prefix, compared upper-case; null or
            // empty fails before the check.
            return SepaTools.Instance.CheckIban(iban) == 0 && (iban.ToUpper().StartsWith("DE") || iban.ToUpper().StartsWith("AT"));
        }

        protected virtual void OnIbanChanged()
        {
            MyModel model = Model as MyModel;
            if (model != null)
            {
                model.Iban = Iban;
                // An empty IBAN marks the account as new.
                model.IsNewAccount = String.IsNullOrEmpty(Iban);

                ibanIsValid = IsIbanValid();

                // Finish needs an IBAN that is both non-empty and valid; it does not have to be
                // one of the listed Accounts.
                AllowFinish = AllowNext = !model.IsNewAccount && ibanIsValid;
            }
        }

        private void OnNewCommand()
        {
            MyModel model = Model as MyModel;
            if (model != null)
            {
                // The IBAN is cleared before the same model is passed on, so no selected account
                // is carried into a new one.
                model.Iban = null;
                Navigate("AddAccountPage", Model);
            }
        }

        public void OnFinish(CancelEventArgs e)
        {
            // Only shows a warning message; e is not changed.
            ShowMessage(Captions.Npw_Finish, Captions.Npw_Title, MessageButton.OK, MessageIcon.Warning);
        }
    }
}
