/*
 * Wizard page that imports an existing security file. The user picks a .key file and confirms it;
 * Dlg119.SK_IMPORT reads the file and raises Done. The resulting entry list lets the user pick one
 * unused entry, whose data is then copied into the shared HbciParameter. The order of calls is
 * fixed: openFile enables SichDatIDOkCommand, sichDatIDOk subscribes to Done before importing, and
 * Dlg119_Done builds ChipcardEntries. Selecting a free entry sets CanImport, which CanGoForward
 * reports. OnGoForward stores the selection in the model and moves on to HbciWizzard4.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Input;
using System.Windows.Threading;

using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Common;
using ProfiCash.Common.Resources;
using ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard;
using Caliburn.Micro;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Services;
using ProfiCash.Models;

namespace ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard {


    public class HbciWizzard2bViewModel : WizardViewModelBase, ISupportWizardNextCommand
    {

        #region members

        private string filename;
        private string hbciId;
        private string sichDatID;
        private bool isFileOk;
        private bool isReadOk;
        private bool isWaring;
        private string warningText;

        private List<ChipcardEntry> chipcardEntries;
        private ChipcardEntry selectedChipcardEntry;


        /// <summary>
        /// Plain public fields, so setting them raises no change notification.
        /// </summary>
        public string Header;
        public string Description;
        private HbciWizzardModel hbciWizzardModel;

        #endregion

        public string Filename
        {
            get { return filename; }
            set { Set(ref filename, value, "Filename"); }
        }
        public string HbciId
        {
            get { return hbciId; }
            set { Set(ref hbciId, value, "HbciId"); }
        }
        public string SichDatID
        {
            get { return sichDatID; }
            set { Set(ref sichDatID, value, "SichDatID"); }
        }
        public bool IsFileOk
        {
            get { return isFileOk; }
            set { Set(ref isFileOk, value, "IsFileOk"); }
        }
        public bool IsReadOk
        {
            get { return isReadOk; }
            set { Set(ref isReadOk, value, "IsReadOk"); }
        }
        public bool IsWarning
        {
            get { return isWaring; }
            set { Set(ref isWaring, value, "IsWarning"); }
        }
        
        public string WarningText
        {
            get { return warningText; }
            set { Set(ref warningText, value, "WarningText"); }
        }

        /// <summary>
        /// Set to true only by setHbciParameter when an unused entry is chosen; it is the sole
        /// input of CanGoForward.
        /// </summary>
        private bool CanImport { get; set; }

        public List<ChipcardEntry> ChipcardEntries
        {
            get
            {
                return chipcardEntries;
            }
            set
            {
                Set(ref chipcardEntries, value, "ChipcardEntries");
            }
        }
        /// <summary>
        /// The setter always runs setHbciParameter after storing, even for null or an unchanged
        /// value, so warning text and CanImport follow every selection.
        /// </summary>
        public ChipcardEntry SelectedChipcardEntry
        {
            get
            {
                return selectedChipcardEntry;
            }
            set
            {
                Set(ref selectedChipcardEntry, value, "SelectedChipcardEntry");

                setHbciParameter(selectedChipcardEntry);
            }
        }

        #region creation & setup


        /// <summary>
        /// Next stays blocked until a file has been read and a usable entry selected.
        /// </summary>
        protected HbciWizzard2bViewModel()
        {
            ShowBack = true;
            AllowBack = true;
            ShowNext = true;
            AllowNext = false;
            ShowFinish = false;
            ShowCancel = true;
            AllowCancel = true;

            IsFileOk = false;
            IsReadOk = false;
            IsWarning = false;
            CanImport = false;

           
        }

        public static HbciWizzard2bViewModel Create()
        {
            return new HbciWizzard2bViewModel();
        }


        public HbciWizzardModel HbciWizzardModel
        {
            get { return hbciWizzardModel; }
            set { Set(ref hbciWizzardModel, value, "HbciWizzardModel"); }
        }

        /// <summary>
        /// Preselects the first cached entry through the field, not the property, so
        /// setHbciParameter does not run here and CanImport stays false.
        /// </summary>
        protected override void OnModelChanged()
        {
            HbciWizzardModel = (HbciWizzardModel)Model;

            Filename = getStartDir();
           
            ChipcardEntries = HbciWizzardModel.ChipcardEntries;
            if (ChipcardEntries?.Count > 0)
            {
                selectedChipcardEntry = ChipcardEntries[0];
            }
        }

        #endregion




        #region file selection

        #region 

        /// <summary>
        /// A new command is built on each read and can always run.
        /// </summary>
        public ICommand OpenFileCommand
        {
            get {
                return new DelegateCommand(
                    () => openFile(),
                    () => true);
            }
        }

        #endregion

        /// <summary>
        /// Resets all status flags first, so an earlier successful read does not stay valid after a
        /// new file choice.
        /// </summary>
        private void openFile()
        {
            IsWarning = false;
            IsFileOk = false;
            IsReadOk = false;

            var viewManager = IoC.Get<IMainWindowViewModel>();

            if (viewManager != null)
            {
                // open file-selection dialog
                Filename = viewManager.ShowOpenFileDialog("Sicherheitsdatei auswählen", "Profi cash Sicherheistdatei (*.key)|*.key|Alle Dateien (*.*)|*.*", filename);


                // if a file has been selected
                if (Filename?.ToLower().EndsWith(".key") ?? false)
                {
                    SichDatID = Path.GetFileNameWithoutExtension(Filename);
                    IsFileOk = true;
                    canSichDatIDOk = true;
                }
                else
                    Filename = getStartDir();
            }
        }

        #endregion

        /// <summary>
        /// Set after a valid .key choice and cleared when an import starts, so the OK command
        /// reports it cannot run again until another file is chosen.
        /// </summary>
        bool canSichDatIDOk;

        #region Password 

        public ICommand SichDatIDOkCommand
        {
            get {
                return new DelegateCommand(
                    () => sichDatIDOk(),
                    () => canSichDatIDOk
                    );
            }
        }

        #endregion



        private void sichDatIDOk()
        {
            canSichDatIDOk = false;

            // Subscribes before calling SK_IMPORT so that Done is caught even if it is raised
            // during the call; only the file name without its folder is passed, together with
            // SichDatID.
            HbciWizzardModel.Dlg119.Done += Dlg119_Done;
            // read the security file
            HbciWizzardModel.Dlg119.SK_IMPORT(
                Path.GetFileName(Filename),
                SichDatID);
        }

        /// <summary>
        /// Unsubscribes first so a later import does not run this handler twice. HbciBvbSatzListe
        /// is split on "\n", empty lines are dropped, and each remaining line becomes one
        /// ChipcardEntry. The "already read" warning is kept only when every entry already has an
        /// HBCI-ID. Example: three lines, one with an empty HbciId, leave the "select an entry"
        /// text.
        /// </summary>
        private void Dlg119_Done(object sender, EventArgs e)
        {
            HbciWizzardModel.Dlg119.Done -= Dlg119_Done;

            IsReadOk = true;
            WarningText = "Die Sicherheitsdatei ist bereits in Profi cash eingelesen worden.";
            IsWarning = false;

            var s = HbciWizzardModel.Dlg119.HbciBvbSatzListe;
            var lines = s.Split(new[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            ChipcardEntries = new List<ChipcardEntry>();
            CanImport = false;
            selectedChipcardEntry = null;
            foreach (var ss in lines)
            {
                var ce = new ChipcardEntry(ss);
                ChipcardEntries.Add(ce);

                // A null HbciId does not count as a free entry here.
                if ("".Equals(ce.HbciId))
                    WarningText = "Bitte einen Eintrag zum Einlesen auswählen.";
            }
            HbciWizzardModel.ChipcardEntries = ChipcardEntries;

            if (ChipcardEntries.Count == 0)
            {
                IsReadOk = false;
                WarningText = "Die Datei enthält keine gültigen Einträge oder der Vorgang wurde abgebrochen.";
            }

            // A single entry is set through the property so that setHbciParameter checks it and
            // may enable Next.
            if (ChipcardEntries.Count == 1)
            {
                SelectedChipcardEntry = ChipcardEntries[0];
            }


            IsWarning = true;
            // Both are raised by hand: CanImport has no notification of its own, and the selection
            // may have been changed through the field.
            RaisePropertyChanged("CanGoForward");
            RaisePropertyChanged("SelectedChipcardEntry");

        }


        



        #region ISupportWizardNextCommand Members

        public bool CanGoForward {
            get
            {
                return CanImport;
            }
        }

        /// <summary>
        /// The selection is stored in the shared model so HbciWizzard4 can save it.
        /// </summary>
        public void OnGoForward(CancelEventArgs e) {
            HbciWizzardModel.SelectedChipcardEntry = SelectedChipcardEntry;
            GoForward();

        }

        #endregion

        protected void GoForward()
        {
            var next = "HbciWizzard4";


            Navigate(next, Model);

        }


        #region chipcardEntries


        /// <summary>
        /// Handles three cases. Null only sets the warning and leaves CanImport as it was. A
        /// non-empty HbciId, and also a null one since it differs from "", counts as already used
        /// and blocks import. An empty one copies the entry's data into HbciParameter, including
        /// the empty HbciId, which the next page must fill in.
        /// </summary>
        private void setHbciParameter(ChipcardEntry chipcardEntry)
        {

            if (chipcardEntry == null)
            {
                WarningText = "Bitte einen Eintrag zum Einlesen auswählen.";
            }
            else if (chipcardEntry.HbciId != "")
            {
                WarningText = "Diese Datei wird schon unter dem " + Captions.zooHBCIID + " " + chipcardEntry.HbciId + " verwendet.";
                CanImport = false;
            }
            else
            {
                WarningText = "Die Datei jetzt einlesen.";

                HbciWizzardModel.HbciParameter.HbciId = chipcardEntry.HbciId;
                HbciWizzardModel.HbciParameter.Bankleitzahl = chipcardEntry.Bankleitzahl;
                HbciWizzardModel.HbciParameter.Benutzerkennung = chipcardEntry.Benutzerkennung;
                HbciWizzardModel.HbciParameter.KundenId = chipcardEntry.KundenId;
                HbciWizzardModel.HbciParameter.ZugangsAdresse = chipcardEntry.ZugangsAdresse;

                // int.Parse throws on a non-numeric Bankleitzahl; "12030000" becomes 12030000.
                int blz = int.Parse(HbciWizzardModel.HbciParameter.Bankleitzahl);
                var bankService = IoC.Get<IBankService>();

                var bank = (Bank)bankService.GetByPK(blz);
                // With no stored bank for that number, a new Bank carrying only the BLZ is used.
                if (bank == null)
                {
                    bank = new Bank();
                    bank.BLZ = blz;
                }
                HbciWizzardModel.HbciParameter.BankInfo = new BankInfo(bank);

                CanImport = true;
            }
            IsWarning = true;
            RaisePropertyChanged("CanGoForward");
        }

        #endregion


        #region helper

        /// <summary>
        /// Ensures a trailing separator, e.g. "C:\hsd" becomes "C:\hsd\".
        /// </summary>
        private string getStartDir()
        {
            // uses HsdPfad as initial folder to show
            var path = HbciWizzardModel.SiHsdPfadViewModel.HsdPfad;


            if (!path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                path = path + System.IO.Path.DirectorySeparatorChar;

            return path;
        }


        #endregion
    }



}
