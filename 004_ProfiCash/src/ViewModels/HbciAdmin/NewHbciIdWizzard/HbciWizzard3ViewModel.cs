/*
 * Wizard page for entering user ID, customer ID and PIN. All three checks run again whenever any
 * HbciParameter property changes, and Finish depends on all of them passing. OnFinish itself does
 * nothing. The PIN is checked through the native CDatabaseNative only when a new security file is
 * being created.
 */
using System.ComponentModel;

using DevExpress.Mvvm;

using ProfiCash.ViewModels.Base;
using ProfiCash.Common.Extensions;
using DatabaseNative;

namespace ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard
{
    public class HbciWizzard3ViewModel : WizardViewModelBase, ISupportWizardFinishCommand
    {
        /// <summary>
        /// All three validity flags start false until the model is attached.
        /// </summary>
        protected HbciWizzard3ViewModel()
        {

            ShowBack = true;
            AllowBack = true;
            ShowNext = false;
            AllowNext = false;
            ShowFinish = true;
            AllowFinish = false;
            ShowCancel = true;
            AllowCancel = true;


            isValidBenutzerkennung = false;
            isValidKundenId = false;
            isValidPin = false;
        }

        public static HbciWizzard3ViewModel Create()
        {
            return new HbciWizzard3ViewModel();
        }



        public string Header
        {
            get { return "Neuanlage eines HBCI-Zugangs"; }
        }

        public string Description
        {
            get { return "Wählen Sie eine beliebige Bezeichnung für Ihren HBCI-Zugang und legen die Art des Sicherheitsmediums fest"; }
        }

        private CDatabaseNative dbNat = new CDatabaseNative();


        private HbciWizzardModel hbciWizzardModel;
        #region View Model related code

        public HbciWizzardModel HbciWizzardModel
        {
            get { return hbciWizzardModel; }
            set { Set(ref hbciWizzardModel, value, "HbciWizzardModel"); }
        }

        protected override void OnModelChanged()
        {
            HbciWizzardModel = (HbciWizzardModel) Model;
            HbciWizzardModel.HbciParameter.PropertyChanged += HbciParameter_PropertyChanged;


            isValidBenutzerkennung = checkBenutzerkennung();
            isValidKundenId = checkKundenId();
            isValidPin = checkPin();
        }

        /// <summary>
        /// Any property change recomputes all three flags; CanFinish simply reads these cached
        /// values.
        /// </summary>
        private void HbciParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            isValidBenutzerkennung = checkBenutzerkennung();
            isValidKundenId = checkKundenId();
            isValidPin = checkPin();
        }

        #endregion

        #region ISupportWizardFinishCommand Members

        public bool CanFinish
        {
            // The single & evaluates both operands, giving the same result as && for these bools.
            get { return isValidBenutzerkennung && isValidKundenId & isValidPin; }
        }

        public void OnFinish(CancelEventArgs e)
        {
        }

        #endregion

        private bool isValidBenutzerkennung;
        private bool isValidKundenId;
        private bool isValidPin;

        /// <summary>
        /// The PIN is always converted by AsCString. Only a new medium with the security-file
        /// option ticked goes to validateNewMediaPin, where a nonzero result means valid. Every
        /// other case, such as imports, chip card or PIN/TAN, passes.
        /// </summary>
        private bool checkPin()
        {
            var ret = true;
            byte[] bpin = HbciWizzardModel.HbciParameter.Pin.AsCString();
            if (HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM)
            {
                if (HbciWizzardModel.HbciParameter.HbciMedium.SicherheitsdateiChecked
                    && HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM)
                {
                    ret = dbNat.validateNewMediaPin(bpin) != 0;
                }
                else
                {
                    ret = true;
                }
            }
            else
            ret = true;

            return ret;
        }

        /// <summary>
        /// Any non-empty string passes, including one made only of spaces.
        /// </summary>
        private bool checkBenutzerkennung()
        {
            return HbciWizzardModel.HbciParameter.Benutzerkennung != null && HbciWizzardModel.HbciParameter.Benutzerkennung.Length > 0;
        }

        private bool checkKundenId()
        {
            return HbciWizzardModel.HbciParameter.KundenId != null && HbciWizzardModel.HbciParameter.KundenId.Length > 0;
        }
    }
}
