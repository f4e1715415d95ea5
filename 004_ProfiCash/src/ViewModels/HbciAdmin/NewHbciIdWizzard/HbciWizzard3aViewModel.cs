/*
 * Runs the wizard page where the user enters the user ID, customer ID and PIN for a new HBCI
 * access. OnModelChanged copies the field labels and the customer-ID enablement from the DLG190
 * dialog into HbciParameter and starts listening to it. Every parameter change revalidates the
 * three inputs and mirrors them into DLG190's edit fields. Next is allowed only when all three
 * checks pass, and OnGoForward writes the values into DLG190 once more before moving to
 * HbciWizzard4.
 */
using DevExpress.Mvvm;
using ProfiCash.Common.Extensions;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;
using System.ComponentModel;

namespace ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard
{
    public class HbciWizzard3aViewModel : WizardViewModelBase, ISupportWizardNextCommand
    {
        /// <summary>
        /// Validation results, recomputed together on load and on every parameter change;
        /// CanGoForward requires all three.
        /// </summary>
        private bool isValidBenutzerkennung;
        private bool isValidKundenId;
        private bool isValidPin;

        protected HbciWizzard3aViewModel()
            : base()
        {
            ShowBack = true;
            AllowBack = true;
            ShowNext = true;
            AllowNext = true;
            ShowFinish = false;
            AllowFinish = false;
            ShowCancel = true;
            AllowCancel = true;

            isValidBenutzerkennung = false;
            isValidKundenId = false;
            isValidPin = false;
        }

        public static HbciWizzard3aViewModel Create()
        {
            return new HbciWizzard3aViewModel();
        }

        public string Header { get => "Neuanlage eines HBCI-Zugangs"; }
        public string Description { get => "Wählen Sie eine beliebige Bezeichnung für Ihren HBCI-Zugang und legen die Art des Sicherheitsmediums fest"; }

        private HbciWizzardModel hbciWizzardModel;
        private DLG190 dlg190;
        /// <summary>
        /// Native helper, used only by checkPin to validate a PIN for a new security file.
        /// </summary>
        private DatabaseNative.CDatabaseNative dbNat = new DatabaseNative.CDatabaseNative();

        public HbciWizzardModel HbciWizzardModel { get => hbciWizzardModel; set => Set(ref hbciWizzardModel, value); }

        protected override void OnModelChanged()
        {
            HbciWizzardModel = (HbciWizzardModel)Model;
            DLG119 dlg119 = HbciWizzardModel.Dlg119;
            dlg190 = HbciWizzardModel.Dlg119.DLG_190;

            HbciWizzardModel.HbciParameter.TextBenutzerkennung = dlg190.DLG_190_TEXT_BENUTZER_ID.Value;
            HbciWizzardModel.HbciParameter.TextKundenId = dlg190.DLG_190_TEXT_KUNDEN_ID.Value;
            HbciWizzardModel.HbciParameter.TextPin = dlg190.DLG_190_TEXT_PIN.Value;
            HbciWizzardModel.HbciParameter.AllowKundenId = dlg190.DLG_190_TEXT_KUNDEN_ID.Enabled;

            // When a customer ID is allowed but empty, it is prefilled with the user ID from
            // DLG190's edit field, both in the dialog and in the parameter.
            if (HbciWizzardModel.HbciParameter.AllowKundenId && string.IsNullOrEmpty(HbciWizzardModel.HbciParameter.KundenId))
            {
                dlg190.DLG_190_EDIT_KUNDEN_ID.Value = dlg190.DLG_190_EDIT_BENUTZER_ID.Value;
                HbciWizzardModel.HbciParameter.KundenId = dlg190.DLG_190_EDIT_KUNDEN_ID.Value;
            }

            HbciWizzardModel.HbciParameter.PropertyChanged += HbciParameter_PropertyChanged;

            isValidBenutzerkennung = checkBenutzerkennung();
            isValidKundenId = checkKundenId();
            isValidPin = checkPin();
        }

        /// <summary>
        /// Reacts to any property name, so each edit revalidates all three inputs and rewrites the
        /// user ID, customer ID, PIN and address into DLG190.
        /// </summary>
        private void HbciParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            isValidBenutzerkennung = checkBenutzerkennung();
            isValidKundenId = checkKundenId();
            isValidPin = checkPin();

            dlg190.DLG_190_EDIT_BENUTZER_ID.Value = HbciWizzardModel.HbciParameter.Benutzerkennung;
            dlg190.DLG_190_EDIT_KUNDEN_ID.Value = HbciWizzardModel.HbciParameter.KundenId;
            dlg190.DLG_190_EDIT_PIN.Value = HbciWizzardModel.HbciParameter.Pin;
            dlg190.DLG_190_EDIT_ADRESSE_TCP.Value = HbciWizzardModel.HbciParameter.ZugangsAdresse;
        }

        public bool CanGoForward => isValidBenutzerkennung && isValidKundenId && isValidPin;
        public void OnGoForward(CancelEventArgs e)
        {
            // Writes only the user ID, customer ID and PIN, not the address, which the change
            // handler already mirrors.
            dlg190.DLG_190_EDIT_BENUTZER_ID.Value = HbciWizzardModel.HbciParameter.Benutzerkennung;
            dlg190.DLG_190_EDIT_KUNDEN_ID.Value = HbciWizzardModel.HbciParameter.KundenId;
            dlg190.DLG_190_EDIT_PIN.Value = HbciWizzardModel.HbciParameter.Pin;

            GoForward();
        }

        protected void GoForward()
        {
            string nextViewModelTypeName = "HbciWizzard4";

            Navigate(nextViewModelTypeName, Model);

        }


        /// <summary>
        /// Only a new medium on a security file is checked natively: the PIN is converted with
        /// AsCString, and validateNewMediaPin must return nonzero. All other cases pass, such as
        /// chip card, PIN/TAN or an import.
        /// </summary>
        private bool checkPin()
        {
            bool b = true;
            byte[] pin = HbciWizzardModel.HbciParameter.Pin.AsCString(0);

            if (HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM)
            {
                b = (HbciWizzardModel.HbciParameter.HbciMedium.SicherheitsdateiChecked  
                     && HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM) 
                     ? dbNat.validateNewMediaPin(pin) != 0 : true;
            }
            else
            {
                b = true;
            }
            return b;
        }

        private bool checkBenutzerkennung()
        {
            return HbciWizzardModel.HbciParameter.Benutzerkennung != null && HbciWizzardModel.HbciParameter.Benutzerkennung.Length > 0;

        }

        private bool checkKundenId()
        {
            // If the customer-ID field is disabled, the check passes whatever the value; for
            // example AllowKundenId false with KundenId null gives true, while AllowKundenId true
            // needs at least one character.
            return !HbciWizzardModel.HbciParameter.AllowKundenId || (HbciWizzardModel.HbciParameter.KundenId != null && HbciWizzardModel.HbciParameter.KundenId.Length > 0);
        }
    }
}
