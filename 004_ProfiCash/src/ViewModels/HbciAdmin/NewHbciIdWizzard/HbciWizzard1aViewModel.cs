/*
 * Runs the first page of the new-HBCI-access wizard, where the user picks a security medium (chip
 * card, security file or PIN/TAN) and whether an existing medium is read or a new one is created.
 * OnModelChanged takes the shared HbciWizzardModel, copies the three medium flags out of its
 * HbciParameter into local properties and listens for parameter changes. CanGoForward enables Next
 * through checkSecurity. OnGoForward writes the flags back, records in HbciWizzardReturn whether
 * the medium is imported or new, and prepares DLG119 for new or file-based media. GoForward then
 * moves to page 2a, 2b or 2c.
 */
using DevExpress.Mvvm;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Common;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;
using System.ComponentModel;

namespace ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard
{
    public class HbciWizzard1aViewModel : WizardViewModelBase, ISupportWizardNextCommand
    {
        /// <summary>
        /// Cached result of checkSecurity, refreshed when the model is loaded and on every
        /// "Checked" change of the parameter; CanGoForward calls checkSecurity anew instead of
        /// reading this field.
        /// </summary>
        private bool isValidSecurity;
        /// <summary>
        /// Mode flags bound to the page: new versus read for a security file, read versus write for
        /// a chip card. OnGoForward and GoForward consult only IsRdhFileRead and IsChipcardRead.
        /// </summary>
        private bool ísRdhFileNew;
        private bool isRdhFileRead;
        private bool isChipcardRead;
        private bool isChipcardWrite;


        public string Header = "1. Wählen Sie ein Sicherheitsmedium aus!";
        public string Description = "Legen Sie fest, ob eine neue Sicherheitsdatei, der Import einer bestehenden Datei oder eine Signaturkarte verwendet werden soll.\n(Nur für FINTS3 wird neben der Chipkarte auch PIN/TAN unterstützt.)";

        private HbciWizzardModel hbciWizzardModel;

        /// <summary>
        /// Protected, so pages are built through Create. Back is hidden because this is the first
        /// page, and Next starts disabled. The defaults select a new security file and reading from
        /// the chip card, so choosing a chip card with no further input leads to an import and to
        /// page 2c.
        /// </summary>
        protected HbciWizzard1aViewModel()
            : base()
        {
            ShowBack = false;
            AllowBack = false;
            ShowNext = true;
            AllowNext = false;
            ShowFinish = false;
            ShowCancel = true;
            AllowCancel = true;

            IsRdhFileNew = true;
            IsChipcardRead = true;
        }

        public static HbciWizzard1aViewModel Create()
        {
            return new HbciWizzard1aViewModel();
        }

        public bool IsRdhFileNew
        {
            get => ísRdhFileNew;
            set => Set(ref ísRdhFileNew, value);
        }

        public bool IsRdhFileRead
        {
            get => isRdhFileRead;
            set => Set(ref isRdhFileRead, value);
        }

        public bool IsChipcardRead
        {
            get => isChipcardRead;
            set => Set(ref isChipcardRead, value);
        }

        public bool IsChipcardWrite
        {
            get => isChipcardWrite;
            set => Set(ref isChipcardWrite, value);
        }

        public HbciWizzardModel HbciWizzardModel
        {
            get => hbciWizzardModel;
            set => Set(ref hbciWizzardModel, value);
        }

        /// <summary>
        /// Local copies of the three medium checkboxes; they are written back to
        /// HbciParameter.HbciMedium only in OnGoForward, so until then the model keeps its earlier
        /// values.
        /// </summary>
        private bool chipkarteChecked;
        private bool sicherheitsdateiChecked;
        private bool pintanChecked;
        private bool showHspPfadDialog;
        private SiHsdPfadViewModel siHsdPfadDialog;

        public bool ChipkarteChecked
        {
            get => chipkarteChecked;
            set
            {
                Set(ref chipkarteChecked, value);
            }
        }

        public bool SicherheitsdateiChecked
        {
            get => sicherheitsdateiChecked;
            set
            {
                Set(ref sicherheitsdateiChecked, value);
            }
        }

        public bool PinTanChecked
        {
            get => pintanChecked;
            set
            {
                Set(ref pintanChecked, value);
            }
        }

        public bool ShowHspPfadDialog
        {
            get => showHspPfadDialog; set => Set(ref showHspPfadDialog, value);
        }

        public SiHsdPfadViewModel SiHsdPfadDialog
        { 
            get => siHsdPfadDialog; 
            set => Set(ref siHsdPfadDialog, value); 
        }

        /// <summary>
        /// Called when the wizard hands this page its model. A missing HbciParameter is created
        /// with new HbciParameter(2) before anything reads it. The handler attached here is
        /// detached at the start of OnGoForward.
        /// </summary>
        protected override void OnModelChanged()
        {
            HbciWizzardModel = (HbciWizzardModel)Model;
            HbciWizzardModel.HbciParameter = HbciWizzardModel.HbciParameter ?? new HbciParameter(2);
            PinTanChecked = HbciWizzardModel.HbciParameter.HbciMedium.PinTanChecked;
            SicherheitsdateiChecked = HbciWizzardModel.HbciParameter.HbciMedium.SicherheitsdateiChecked;
            ChipkarteChecked = HbciWizzardModel.HbciParameter.HbciMedium.ChipkarteChecked;

            HbciWizzardModel.HbciParameter.PropertyChanged += HbciParameter_PropertyChanged;

            ShowHspPfadDialog = true;

            // The path dialog comes from the model; checkSecurity reads its IsOkSiHsdPfad.
            SiHsdPfadDialog = HbciWizzardModel.SiHsdPfadViewModel;
            isValidSecurity = checkSecurity();
        }

        private void HbciParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        { 
            // Only a property named "Checked" triggers revalidation; other parameter changes are
            // ignored.
            if(e.PropertyName== "Checked")
            {
                isValidSecurity = checkSecurity();
            }
        }

        /// <summary>
        /// PIN/TAN or chip card alone is enough. A security file also needs the path dialog to
        /// report an acceptable path, and with no dialog set the ?? true counts it as valid.
        /// Example: only Sicherheitsdatei checked and IsOkSiHsdPfad false gives false, so Next
        /// stays disabled.
        /// </summary>
        private bool checkSecurity()
        {
            if(PinTanChecked || ChipkarteChecked )
            {
                return true;
            }
            if (SicherheitsdateiChecked )
            {
                if (SiHsdPfadDialog?.IsOkSiHsdPfad ?? true)
                {
                    return true;
                }
            }

            return false;
        }

        public bool CanGoForward => checkSecurity();
        /// <summary>
        /// The flags are written back before the switch reads HbciMedium.Medium, and GoForward
        /// reads that same Medium again to choose the next page.
        /// </summary>
        public void OnGoForward(CancelEventArgs e)
        {
            HbciWizzardModel.HbciParameter.PropertyChanged -= HbciParameter_PropertyChanged;

            HbciWizzardModel.HbciParameter.HbciMedium.PinTanChecked = PinTanChecked;
            HbciWizzardModel.HbciParameter.HbciMedium.SicherheitsdateiChecked = SicherheitsdateiChecked;
            HbciWizzardModel.HbciParameter.HbciMedium.ChipkarteChecked = ChipkarteChecked;

            // Chip card imports when IsChipcardRead is set, otherwise it is a new medium. Security
            // file imports when IsRdhFileRead is set, otherwise it is new. PIN/TAN is always new.
            // TextPin sets the label for the secret: "Passwort" for files, "PIN" otherwise. Any
            // other Medium returns without navigating.
            switch (HbciWizzardModel.HbciParameter.HbciMedium.Medium)
            {
                case HbciMedium.MEDIUM.Chipkarte:
                    HbciWizzardModel.HbciWizzardReturn = IsChipcardRead ? HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_CHIPCARD : HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM;
                    HbciWizzardModel.HbciParameter.TextPin = "PIN";
                    break;

                case HbciMedium.MEDIUM.Sicherheitsdatei:
                    HbciWizzardModel.HbciWizzardReturn = IsRdhFileRead ? HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_RDHFILE : HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM;
                    HbciWizzardModel.HbciParameter.TextPin = "Passwort";
                    break;

                case HbciMedium.MEDIUM.PinTan:
                    HbciWizzardModel.HbciWizzardReturn = HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM;
                    HbciWizzardModel.HbciParameter.TextPin = "PIN";
                    break;

                default:
                    return;
            }
            // Chip-card import skips this block. For new media and security-file import, DLG119 is
            // initialised from the parameter with HbciNeu, and the key directory is saved through
            // the path dialog using DLG119's HsdPfadSpeichern.
            if (HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM
                || HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_RDHFILE)
            {
                DLG119 dlg119 = HbciWizzardModel.Dlg119;
                dlg119.HbciNeu(HbciWizzardModel.HbciParameter);
                var res = SiHsdPfadDialog.SaveKeyDir119(dlg119.HsdPfadSpeichern);
            }
            GoForward();
        }

        /// <summary>
        /// A chip card being read goes to HbciWizzard2c, a security file being read goes to
        /// HbciWizzard2b, and every other known medium goes to HbciWizzard2a. The same Model is
        /// passed on, so later pages see the parameter set here.
        /// </summary>
        protected void GoForward()
        {
            string nextViewModelTypeName = "";

            switch (HbciWizzardModel.HbciParameter.HbciMedium.Medium)
            {
                case HbciMedium.MEDIUM.Chipkarte:
                    nextViewModelTypeName = IsChipcardRead ? "HbciWizzard2c" : "HbciWizzard2a";
                    break;

                case HbciMedium.MEDIUM.Sicherheitsdatei:
                    nextViewModelTypeName = IsRdhFileRead ? "HbciWizzard2b" : "HbciWizzard2a";
                    break;

                case HbciMedium.MEDIUM.PinTan:
                    nextViewModelTypeName = "HbciWizzard2a";
                    break;

                default:
                    return;
            }

            Navigate(nextViewModelTypeName, Model);

        }
    }
}
