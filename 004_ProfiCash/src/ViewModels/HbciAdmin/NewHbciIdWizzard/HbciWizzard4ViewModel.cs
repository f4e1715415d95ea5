/*
 * Wizard page that gives an imported entry or a new medium its HBCI-ID and saves it.
 * OnModelChanged picks the buttons from how many chip card entries still lack an ID and subscribes
 * to HbciId changes. checkHbciId then gates both Next and Finish. OnFinish writes the ID into
 * DLG190 and saves it through a chip import, a security-file import or DLG190.SPEICHERN, depending
 * on HbciWizzardReturn. Next is shown only when several free chip card entries exist; it saves the
 * current entry and returns to HbciWizzard2c.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm;
using ProfiCash.Common.Resources;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Common;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;
using ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard;

namespace ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard
{
    public class HbciWizzard4ViewModel : WizardViewModelBase, ISupportWizardFinishCommand, ISupportWizardNextCommand
    {
        protected HbciWizzard4ViewModel()
        {
            ShowBack = true;
            AllowBack = true;
            ShowNext = false;
            AllowNext = false;
            ShowFinish = true;
            AllowFinish = false;
            ShowCancel = true;
            AllowCancel = true;
        }

        public static HbciWizzard4ViewModel Create()
        {
            return new HbciWizzard4ViewModel();
        }

        public string Header;
        public string Description;

        private HbciWizzardModel hbciWizzardModel;
        private DLG190 dlg190;
        private bool isValidHbciId;
        private string warningText;
        private bool waringEnabled;
        private string selectedHbciId;

        public HbciWizzardModel HbciWizzardModel
        {
            get { return hbciWizzardModel; }
            set { Set(ref hbciWizzardModel, value, "HbciWizzardModel"); }
        }

        protected override void OnModelChanged()
        {
            HbciWizzardModel = (HbciWizzardModel) Model;
            // Requires Dlg119 to be set in the shared model, since DLG_190 is taken from it.
            dlg190 = HbciWizzardModel.Dlg119.DLG_190;
            if (HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_CHIPCARD)
            {
                // Counts entries with an empty HbciId. Example: IDs "", "A" and "" give 2, so Next
                // and Finish are both shown. A count of 0 keeps the constructor's settings.
                var count = 0;
                foreach (var x in HbciWizzardModel.ChipcardEntries)
                {
                    if (x.HbciId == "")
                    {
                        count++;
                    }
                }

                if (count == 1)
                {
                    ShowNext = false;
                    AllowNext = false;
                    ShowFinish = true;
                    AllowFinish = false;
                }

                if (count > 1)
                {
                    ShowNext = true;
                    AllowNext = false;
                    ShowFinish = true;
                    AllowFinish = false;
                }
            }
            else if (HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_RDHFILE)
            {
                ShowNext = false;
                AllowNext = false;
                ShowFinish = true;
                AllowFinish = false;
            }

            HbciWizzardModel.HbciParameter.PropertyChanged += HbciParameter_PropertyChanged;
            IsValidHbciId = checkHbciId();
        }


        private void HbciParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HbciId")
            {
                IsValidHbciId = checkHbciId();
            }
        }

        #region ISupportWizardNextCommand Members

        public bool CanGoForward
        {
            get { return isValidHbciId; }
        }

        public void OnGoForward(CancelEventArgs e)
        {
            // Saving before navigating stamps the ID on the entry, so it no longer counts as free
            // on the next pass.
            saveChipcardEntry();
            GoForward();
        }

        #endregion

        protected void GoForward()
        {
            var next = "HbciWizzard2c";
            Navigate(next, Model);
        }

        #region ISupportWizardFinishCommand Members

        public bool CanFinish
        {
            get { return isValidHbciId; }
        }

        /// <summary>
        /// For NEW_MEDIUM the push button value "WIZZARD" is set before SPEICHERN is called; for
        /// any other return value, only the ID is written.
        /// </summary>
        public void OnFinish(CancelEventArgs e)
        {
            dlg190.DLG_190_LISTEDIT_HBCI_ID.Value = HbciWizzardModel.HbciParameter.HbciId;

            if (HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_CHIPCARD)
            {
                saveChipcardEntry();
                return;
            }

            if (HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_RDHFILE)
            {
                saveRdhFileEntry();
                return;
            }

            if (HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.NEW_MEDIUM)
            {
                dlg190.DLG_190_PUSHBUTTON_SPEI.Value = "WIZZARD";
                dlg190.SPEICHERN();
            }
        }

        #endregion

        public bool IsValidHbciId
        {
            get { return isValidHbciId; }
            set { Set(ref isValidHbciId, value, "IsValidHbciId"); }
        }

        public string WarningText
        {
            get { return warningText; }
            set { Set(ref warningText, value, "WarningText"); }
        }

        public bool WaringEnabled
        {
            get { return waringEnabled; }
            set { Set(ref waringEnabled, value, "WaringEnabled"); }
        }

        /// <summary>
        /// Besides ListHbciId, an ID is also rejected if an entry in ChipcardEntries already
        /// carries it. Example: after "Konto1" is saved through Next, entering "Konto1" again shows
        /// the "already used" warning. Whitespace is tested with String.IsNullOrWhiteSpace.
        /// </summary>
        private bool checkHbciId()
        {
            var hbciid = HbciWizzardModel.HbciParameter.HbciId;
            if (hbciid == null)
            {
                WarningText = "Bitte ein " + Captions.zooHBCIID + " eingeben";
            }
            else if (hbciid.Length == 0)
            {
                WarningText = "Bitte ein  " + Captions.zooHBCIID + " eingeben";
            }
            else if (String.IsNullOrWhiteSpace(hbciid))
            {
                WarningText = "Bitte ein  " + Captions.zooHBCIID + " bestehend aus Buchstaben und Ziffern verwenden";
            }
            else if (HbciWizzardModel.ListHbciId.Contains(hbciid))
            {
                WarningText = "Das  " + Captions.zooHBCIID + " wird bereits verwendet";
            }
            else if (
                HbciWizzardModel.ChipcardEntries?.Count(x => x.HbciId == hbciid) > 0)
            {
                WarningText = "Das  " + Captions.zooHBCIID + " wird bereits verwendet";
            }
            else if (hbciid == "kein")
            {
                WarningText = "Ungültiges  " + Captions.zooHBCIID;
            }
            else
            {
                WarningText = null;
            }

            WaringEnabled = WarningText != null;
            return !WaringEnabled;
        }

        public string SelectedHbciId
        {
            get { return selectedHbciId; }
            // Writes straight into the shared parameter without a notification of its own;
            // revalidation relies on the handler that reacts to "HbciId" notifications.
            set
            {
                selectedHbciId = value;
                HbciWizzardModel.HbciParameter.HbciId = value;
            }
        }

        /// <summary>
        /// In a chip import, the ID is stamped on the selected entry before CHIP_IMPORT("save").
        /// The result is always true.
        /// </summary>
        private bool saveChipcardEntry()
        {
            dlg190.DLG_190_LISTEDIT_HBCI_ID.Value = HbciWizzardModel.HbciParameter.HbciId;
            if (HbciWizzardModel.HbciWizzardReturn == HbciWizzardModel.HBCIWIZZARDRETURN.IMPORT_FROM_CHIPCARD)
            {
                HbciWizzardModel.SelectedChipcardEntry.HbciId = HbciWizzardModel.HbciParameter.HbciId;
                HbciWizzardModel.Dlg119.CHIP_IMPORT("save", HbciWizzardModel.SelectedChipcardEntry);
            }

            return true;
        }


        /// <summary>
        /// Requires SelectedChipcardEntry, which HbciWizzard2b stores in its OnGoForward.
        /// </summary>
        private bool saveRdhFileEntry()
        {
            dlg190.DLG_190_LISTEDIT_HBCI_ID.Value = HbciWizzardModel.HbciParameter.HbciId;
            HbciWizzardModel.SelectedChipcardEntry.HbciId = HbciWizzardModel.HbciParameter.HbciId;
            HbciWizzardModel.Dlg119.SK_IMPORT(HbciWizzardModel.SelectedChipcardEntry);
            return true;
        }
    }
}
