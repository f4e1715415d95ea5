/*
 * Final wizard page for entering the IBAN of a new account. Each IBAN edit is written into the
 * shared wizard model and marks the account as new. Finish is enabled only when the IBAN passes
 * the check; Next stays hidden and disabled.
 */
using System;
using DevExpress.Mvvm;
using ProfiCash.ViewModels.Base;
using ProfiCash.Common;
using System.ComponentModel;
using ProfiCash.Common.Resources;

namespace ProfiCash.ViewModels.NewPositionWizard
{
    public class AddAccountPageViewModel : WizardViewModelBase, ISupportWizardFinishCommand
    {
        #region Fields
        /// <summary>
        /// Raw IBAN as entered; the Iban property returns it upper-cased, while IsIbanValid reads
        /// this field directly.
        /// </summary>
        string iban;
        #endregion

        #region Create & Destroy
        static public AddAccountPageViewModel Create()
        {
            return new AddAccountPageViewModel();
        }

        /// <summary>
        /// Finish starts disabled and only OnIbanChanged enables it, once a valid IBAN is present.
        /// </summary>
        protected AddAccountPageViewModel()
        {
            ShowBack = true;
            AllowBack = true;
            ShowNext = false;
            AllowNext = false;
            ShowCancel = true;
            AllowCancel = true;
            ShowFinish = true;
            AllowFinish = false;
        }
        #endregion

        public string Header { get { return Captions.Npw_AddAcc_Header; } }
        public string Description { get { return Captions.Npw_AddAcc_Description; } }

        /// <summary>
        /// An IBAN is valid when SepaTools.CheckIban returns zero and it has a DE or AT prefix,
        /// compared upper-case, so "at..." also passes the prefix test; null or empty is rejected
        /// before the check runs.
        /// </summary>
        bool IsIbanValid()
        {
            if (string.IsNullOrEmpty(iban))
                return false;

            return SepaTools.Instance.CheckIban(iban) == 0 && (iban.ToUpper().StartsWith("DE") || iban.ToUpper().StartsWith("AT"));
        }

        /// <summary>
        /// Non-empty values come back upper-cased, so the model receives "DE..." even if "de..."
        /// was typed; null and empty pass through unchanged.
        /// </summary>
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
        /// <summary>
        /// Mirrors AllowFinish, so Finish follows the latest IBAN validation result.
        /// </summary>
        public bool CanFinish { get { return AllowFinish; } }

        /// <summary>
        /// Iban is reset through the property rather than the field, so OnIbanChanged runs, clears
        /// model.Iban and disables Finish.
        /// </summary>
        protected override void OnModelChanged()
        {
            MyModel model = Model as MyModel;
            if (model != null)
            {
                Iban = null;
            }
        }

        protected virtual void OnIbanChanged()
        {
            MyModel model = Model as MyModel;
            if (model != null)
            {
                model.Iban = Iban;
                model.IsNewAccount = true;

                // AllowNext is kept equal to AllowFinish even though Next is hidden on this page.
                AllowFinish = AllowNext = IsIbanValid();
            }
        }

        /// <summary>
        /// Only shows a warning message; e is left untouched, so nothing here cancels the finish.
        /// </summary>
        public void OnFinish(CancelEventArgs e)
        {
            ShowMessage(Captions.Npw_Finish, Captions.Npw_Title, MessageButton.OK, MessageIcon.Warning);
        }
    }
}
