/*
 * First wizard page: checks the HBCI-ID typed into the shared HbciParameter and that a security
 * medium is ticked. On Next it records in the shared model whether the chosen medium is imported
 * or newly created, then navigates to the matching second page. OnModelChanged must run first,
 * because it casts Model, runs the initial checks and subscribes to HbciId changes. CanGoForward
 * combines the cached ID result with a fresh medium check.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Xpf.CodeView;
using ProfiCash.Common.Resources;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;

namespace ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard
{
    public class HbciWizzard1ViewModel : WizardViewModelBase, ISupportWizardNextCommand
    {
        /// <summary>
        /// Being the first page, Back is hidden; AllowNext starts false, and chip card reading and
        /// a new security file are the preselected options.
        /// </summary>
        protected HbciWizzard1ViewModel()
        {
            ShowBack = false;
            AllowBack = false;
            ShowNext = true;
            AllowNext = false;
            ShowFinish = false;
            ShowCancel = true;
            AllowCancel = true;
            WarningText = null;
            IsRdhFileNew = true;
            IsChipcardRead = true;
        }

        public static HbciWizzard1ViewModel Create()
        {
            return new HbciWizzard1ViewModel();
        }

        private bool isValidSecurity;
        private bool isValidHbciId;

        public bool IsValidHbciId
        {
            get { return isValidHbciId; }
            set { Set(ref isValidHbciId, value, "IsValidHbciId"); }
        }

        private bool ísRdhFileNew;

        public bool IsRdhFileNew
        {
            get { return ísRdhFileNew; }
            set { Set(ref ísRdhFileNew, value, "IsRdhFileNew"); }
        }

        private bool isRdhFileRead;

        public bool IsRdhFileRead
        {
            get { return isRdhFileRead; }
            set { Set(ref isRdhFileRead, value, "IsRdhFileRead"); }
        }

        private bool isChipcardRead;

        public bool IsChipcardRead
        {
            get { return isChipcardRead; }
            set { Set(ref isChipcardRead, value, "IsChipcardRead"); }
        }


        private bool isChipcardWrite;

        public bool IsChipcardWrite
        {
            get { return isChipcardWrite; }
            set { Set(ref isChipcardWrite, value, "IsChipcardWrite"); }
        }


        public string Header
        {
            get { return "Neuanlage eines HBCI-Zugangs"; }
        }

        public string Description
        {
            get { return "Wählen Sie eine beliebige Bezeichnung für Ihren HBCI-Zugang und legen die Art des Sicherheitsmediums fest"; }
        }

        private string warningText;

        public string WarningText
        {
            get { return warningText; }
            set { Set(ref warningText, value, "WarningText"); }
        }


        private DLG190 dlg190;

        public DLG190 DLG190
        {
            get { return dlg190; }
            set { Set(ref dlg190, value, "DLG190"); }
        }

        private HbciWizzardModel hbciWizzardModel;

        public HbciWizzardModel HbciWizzardModel
        {
            get { return hbciWizzardModel; }
            set { Set(ref hbciWizzardModel, value, "HbciWizzardModel"); }
        }

        /// <summary>
        /// Requires Model to be a HbciWizzardModel with a HbciParameter, since both are
        /// dereferenced right away.
        /// </summary>
        protected override void OnModelChanged()
        {
            HbciWizzardModel = (HbciWizzardModel) Model;

            IsValidHbciId = checkHbciId();
            isValidSecurity = checkSecurity();

            // Only HbciId notifications re-run the ID check, so the warning tracks typing in the
            // ID field.
            HbciWizzardModel.HbciParameter.PropertyChanged += HbciParameter_PropertyChanged;
        }

        private void HbciParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HbciId")
            {
                IsValidHbciId = checkHbciId();
            }
        }

        /// <summary>
        /// The order matters: null is tested first so the later tests can call members on id. The
        /// result is reported twice, as WarningText/WaringEnabled for the view and as the return
        /// value, which is true only when no warning was set. Example: "Konto1" not in ListHbciId
        /// gives WarningText null, WaringEnabled false, result true. An ID already in ListHbciId
        /// gets the "already used" text even before the emptiness checks.
        /// </summary>
        private bool checkHbciId()
        {
            var id = HbciWizzardModel.HbciParameter.HbciId;
            if (id == null)
            {
                WarningText = "Bitte ein " + Captions.zooHBCIID + " eingeben";
            }
            else if (HbciWizzardModel.ListHbciId.Contains(id))
            {
                WarningText = "Das " + Captions.zooHBCIID + " wird bereits verwendet";
            }
            else if (id.Length == 0)
            {
                WarningText = "Bitte ein " + Captions.zooHBCIID + " eingeben";
            }
            else if (id.IsWhitespace())
            {
                WarningText = "Bitte ein " + Captions.zooHBCIID + " bestehend aus Buchstaben und Ziffern verwenden";
            }
            else if (id == "kein")
            {
                WarningText = "Ungültiges " + Captions.zooHBCIID;
            }
            else
            {
                WarningText = null;
            }

            WaringEnabled = WarningText != null;
            return !WaringEnabled;
        }

        /// <summary>
        /// True when at least one of the three medium options is ticked.
        /// </summary>
        private bool checkSecurity()
        {
            return HbciWizzardModel.HbciParameter.HbciMedium.ChipkarteChecked
                   || HbciWizzardModel.HbciParameter.HbciMedium.SicherheitsdateiChecked
                   || HbciWizzardModel.HbciParameter.HbciMedium.PinTanChecked;
        }

        private bool waringEnabled;

        public bool WaringEnabled
        {
            get { return waringEnabled; }
            set { Set(ref waringEnabled, value, "WaringEnabled"); }
        }


        #region ISupportWizardNextCommand Members

        /// <summary>
        /// The ID part is the value cached by the change handler, while the medium part is
        /// recomputed on every read.
        /// </summary>
        public bool CanGoForward
        {
            get { return isValidHbciId && checkSecurity(); }
        }

        public void OnGoForward(CancelEventArgs e)
        {
            GoForward();
        }

        #endregion

        /// <summary>
        /// Copies the ID into the Dlg119 list selection before choosing a page, so that selection
        /// is set even when the default case returns without navigating.
        /// </summary>
        protected void GoForward()
        {
            HbciWizzardModel.Dlg119.DLG_119_LISTBUTTON_HBCI_ID.SelectedItem = HbciWizzardModel.HbciParameter.HbciId;
            var next = "";

            switch (HbciWizzardModel.HbciParameter.HbciMedium.Medium)
            {
                // Example: chip card with IsChipcardRead true gives IMPORT_FROM_CHIPCARD and page
                // HbciWizzard2c; with it false, NEW_MEDIUM and HbciWizzard2a.
                case HbciMedium.MEDIUM.Chipkarte:
                    HbciWizzardModel.HbciWizzardReturn = IsChipcardRead ? HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_CHIPCARD : HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM;
                    next = IsChipcardRead ? "HbciWizzard2c" : "HbciWizzard2a";
                    break;
                // Here IsRdhFileRead decides: true imports an existing file via HbciWizzard2b,
                // false creates a new medium via HbciWizzard2a.
                case HbciMedium.MEDIUM.Sicherheitsdatei:
                    HbciWizzardModel.HbciWizzardReturn = IsRdhFileRead ? HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_RDHFILE : HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM;
                    next = IsRdhFileRead ? "HbciWizzard2b" : "HbciWizzard2a";
                    break;
                // PIN/TAN has no import path, so it always counts as a new medium.
                case HbciMedium.MEDIUM.PinTan:
                    HbciWizzardModel.HbciWizzardReturn = HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM;
                    next = "HbciWizzard2a";
                    break;
                default:
                    return;
            }

            // Passes the same Model so the next page works on the shared wizard state.
            Navigate(next, Model);
        }
    }
}
