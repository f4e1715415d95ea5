/*
 * Runs the wizard page that imports an existing entry from a chip card. OnModelChanged picks up
 * the shared model and its DLG119 dialog, fills the card-reader list and preselects the first card
 * entry not yet used for an HBCI ID. ReadCommand starts a read through DLG119, and Dlg119_Done
 * parses the returned entry list and sets the warnings. Selecting an entry runs setHbciParameter,
 * which copies the entry into HbciParameter and sets CanImport, the only gate for Next.
 * OnGoForward fills a missing customer ID, stores the selection in the model and moves on to
 * HbciWizzard4.
 */
using Caliburn.Micro;
using DevExpress.Mvvm;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.Models;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Common;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard
{
    public class HbciWizzard2cViewModel : WizardViewModelBase, ISupportWizardNextCommand
    {
        private string filename;
        private string hbciId;
        private string sichDatID;
        private bool isFileOk;
        private bool isReadOk;
        private bool isWaring;
        private string warningText;
        /// <summary>
        /// Entries parsed from the card, also stored in HbciWizzardModel.ChipcardEntries so a later
        /// OnModelChanged can restore them.
        /// </summary>
        private List<ChipcardEntry> chipcardEntries;
        private ChipcardEntry selectedChipcardEntry;
        private DLG119 dlg119;

        public string Filename { get => filename; set => Set(ref filename, value); }
        public string HbciId { get => hbciId; set => Set(ref hbciId, value); }
        public string SichDatID { get => sichDatID; set => Set(ref sichDatID, value); }

        public bool IsFileOk { get => isFileOk; set => Set(ref isFileOk, value); }
        public bool IsReadOk { get => isReadOk; set => Set(ref isReadOk, value); }
        public bool IsWarning { get => isWaring; set => Set(ref isWaring, value); }
        public string WarningText { get => warningText; set => Set(ref warningText, value); }
        /// <summary>
        /// Set by setHbciParameter and cleared by a new read. CanGoForward returns it, and since
        /// this property raises no notification, each change is followed by
        /// RaisePropertyChanged("CanGoForward").
        /// </summary>
        Boolean CanImport { get; set; }

        public List<ChipcardEntry> ChipcardEntries
        {
            get => chipcardEntries;
            set => Set(ref chipcardEntries, value);
        }

        /// <summary>
        /// The setter runs setHbciParameter after storing the value, even for null, so every
        /// selection refreshes the warning text and the import permission.
        /// </summary>
        public ChipcardEntry SelectedChipcardEntry
        {
            get => selectedChipcardEntry;
            set
            {
                Set(ref selectedChipcardEntry, value);
                setHbciParameter(selectedChipcardEntry);
            }
        }

        /// <summary>
        /// Next starts disabled, and CanImport stays false until a usable entry is selected.
        /// </summary>
        protected HbciWizzard2cViewModel()
            : base()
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

        public static HbciWizzard2cViewModel Create()
        {
            return new HbciWizzard2cViewModel();
        }


        public string Header { get => "2c Header"; }
        public string Description { get => "2c Description"; }

        private HbciWizzardModel hbciWizzardModel;

        public HbciWizzardModel HbciWizzardModel { get => hbciWizzardModel; set => Set(ref hbciWizzardModel, value); }

        /// <summary>
        /// FirstOrDefault picks the first entry whose HbciId is empty, meaning not yet in use. If
        /// every entry is in use, the selection becomes null and setHbciParameter shows the "please
        /// select" warning.
        /// </summary>
        protected override void OnModelChanged()
        {
            HbciWizzardModel = (HbciWizzardModel)Model;
            dlg119 = HbciWizzardModel.Dlg119;
            InitKartenleser(dlg119);
            ChipcardEntries = HbciWizzardModel.ChipcardEntries;
            if (ChipcardEntries?.Count>0)
            {
                SelectedChipcardEntry = ChipcardEntries.FirstOrDefault(x => x.HbciId.Equals(""));
            }

        }

        public ICommand ReadCommand => new DelegateCommand(readChipcard, () => { return true; });

        /// <summary>
        /// Clears the previous result and subscribes to Done before starting CHIP_IMPORT.
        /// Dlg119_Done detaches again, so each read handles a single Done.
        /// </summary>
        private void readChipcard()
        {
            IsReadOk = false;
            WarningText = "";
            IsWarning = false;

            HbciWizzardModel.Dlg119.Done += Dlg119_Done;
            HbciWizzardModel.Dlg119.CHIP_IMPORT("read", null);
        }

        private void Dlg119_Done(object sender, EventArgs e)
        {
            HbciWizzardModel.Dlg119.Done -= Dlg119_Done;

            // The defaults assume every entry is already in use, and the checks below override the
            // text. Any unused entry asks for a selection. Zero entries report an empty or
            // cancelled read and clear IsReadOk.
            IsReadOk = true;
            WarningText = "Alle Einträge der Chipkarte sind bereits in Profi cash eingelesen worden.";
            IsWarning = false;

            string HbciParameterList = HbciWizzardModel.Dlg119.HbciBvbSatzListe;

            // Each non-empty line of HbciBvbSatzListe becomes one entry; for example "A\n\nB\n"
            // yields two entries because empty lines are dropped.
            string[] chipParameter = HbciParameterList.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            ChipcardEntries = new List<ChipcardEntry>();
            CanImport = false;
            // The backing field is cleared directly, bypassing the setter, so no warning is
            // computed for the old selection.
            selectedChipcardEntry = null;
            foreach (string s in chipParameter)
            {
                ChipcardEntry cEntry = new ChipcardEntry(s);
                ChipcardEntries.Add(cEntry);
                if ("".Equals(cEntry.HbciId))
                {
                    WarningText = "Bitte einen Eintrag zum Einlesen auswählen.";
                }
            }
            HbciWizzardModel.ChipcardEntries = ChipcardEntries;
            if (ChipcardEntries.Count == 0)
            {
                IsReadOk = false;
                WarningText = "Auf der Chipkarte sind keine Einträge vorhanden oder der Vorgang wurde abgebrochen.";
            }
            // A single entry is selected automatically, and the setter's setHbciParameter then
            // replaces the warning text with its own.
            if (ChipcardEntries.Count == 1)
            {
                SelectedChipcardEntry = ChipcardEntries[0];
            }
            // IsWarning is set after all text changes, so the message is shown for every outcome.
            IsWarning = true;
            RaisePropertyChanged("CanGoForward");
        }


        public bool CanGoForward => CanImport;

        public void OnGoForward(CancelEventArgs e)
        {
            // Falls back to the user ID when no customer ID was given, writing it both to the
            // wizard's parameter and to the one held by DLG_190.
            if (string.IsNullOrEmpty(HbciWizzardModel.HbciParameter.KundenId))
            {
                HbciWizzardModel.HbciParameter.KundenId = HbciWizzardModel.HbciParameter.Benutzerkennung;
                HbciWizzardModel.Dlg119.DLG_190.HbciParameter.KundenId = HbciWizzardModel.HbciParameter.Benutzerkennung;
            }

            HbciWizzardModel.SelectedChipcardEntry = SelectedChipcardEntry;
            GoForward();
        }

        protected void GoForward()
        {
            string nextViewModelTypeName = "HbciWizzard4";

            Navigate(nextViewModelTypeName, Model);

        }


        private IEnumerable<string> cardReaderList;
        private string selectedCardReader;

        public IEnumerable<string> CardReaderList
        {
            get => cardReaderList;
            set => Set(ref cardReaderList, value);
        }
        public string SelectedCardReader
        {
            get => selectedCardReader;
            set => Set(ref selectedCardReader, value);
        }

        private Func<int> speichern;

        /// <summary>
        /// Keeps DLG119's KartenleserSpeichern for Ok and loads the reader list. The list is
        /// reloaded whenever either interface radio button (PC/SC or CT-API) reports a change that
        /// DLG119.RADIOBUTTON accepts. Both commands start disabled.
        /// </summary>
        private void InitKartenleser(DLG119 dlg119)
        {
            speichern = dlg119.KartenleserSpeichern;

            CardReaderList = dlg119.DLG_119_LISTBUTTON_READER.AsEnumerable;
            Update();

            dlg119.DLG_119_RADIOBUTTON_PCSC.PropertyChanged += RADIOBUTTON_PropertyChanged;
            dlg119.DLG_119_RADIOBUTTON_CTAPI.PropertyChanged += RADIOBUTTON_PropertyChanged;

            canCancelCommand = false;
            canOkCommand = false;
        }

        private void RADIOBUTTON_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (dlg119.RADIOBUTTON(sender, e))
            {
                Update();
            }
        }

        /// <summary>
        /// Replaces the list from DLG119 and selects its first reader, or null if the list is
        /// empty.
        /// </summary>
        public void Update()
        {
            CardReaderList = dlg119.DLG_119_LISTBUTTON_READER.AsEnumerable;
            SelectedCardReader = CardReaderList.FirstOrDefault();
        }


        private bool canOkCommand { get; set; }

        public ICommand OkCommand
        {
            get
            {
                return new DelegateCommand(Ok, () => { return canOkCommand; });
            }
        }
        /// <summary>
        /// Disables both commands before invoking the save delegate stored by InitKartenleser.
        /// </summary>
        private void Ok()
        {
            canCancelCommand = false; canOkCommand = false;
            speichern.Invoke();
        }


        private bool canCancelCommand { get; set; }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(Cancel, () => { return canCancelCommand; });
            }
        }
        private void Cancel()
        {
            canCancelCommand = false; canOkCommand = false;
        }

        /// <summary>
        /// Handles three outcomes. No entry blocks the import. An entry whose HbciId is not empty
        /// is already used under that HBCI ID and also blocks it. Otherwise the entry's data is
        /// copied into HbciParameter and the import is allowed; the copied HbciId is then always
        /// empty, since that is the branch condition.
        /// </summary>
        private void setHbciParameter(ChipcardEntry chipcardEntry)
        {
            if (chipcardEntry == null)
            {
                WarningText = "Bitte einen Eintrag zum Einlesen auswählen.";
                CanImport = false;
            }
            else if (chipcardEntry.HbciId != "")
            {
                WarningText = "Dieser Chipkarten-Eintrag wird schon unter dem  " + Captions.zooHBCIID + " " + chipcardEntry.HbciId + " verwendet.";
                CanImport = false;
            }
            else
            {
                WarningText = "Den gewählten Chipkarten-Eintrag jetzt einlesen.";
                HbciWizzardModel.HbciParameter.HbciId = chipcardEntry.HbciId;
                HbciWizzardModel.HbciParameter.Bankleitzahl = chipcardEntry.Bankleitzahl;
                HbciWizzardModel.HbciParameter.Benutzerkennung = chipcardEntry.Benutzerkennung;
                HbciWizzardModel.HbciParameter.KundenId = chipcardEntry.KundenId;
                HbciWizzardModel.HbciParameter.ZugangsAdresse = chipcardEntry.ZugangsAdresse;

                // int.Parse needs the Bankleitzahl as a plain number string and throws otherwise;
                // for example "12345678" looks up bank 12345678. If the bank service knows no such
                // bank, a new Bank with only BLZ set is used, so BankInfo is always built.
                int iBLZ = int.Parse(HbciWizzardModel.HbciParameter.Bankleitzahl);
                IBankService bankService = IoC.Get<IBankService>();
                ProfiCash.Models.Bank bank = (ProfiCash.Models.Bank)bankService.GetByPK(iBLZ);
                if (bank == null)
                {
                    bank = new ProfiCash.Models.Bank();
                    bank.BLZ = iBLZ;
                }
                HbciWizzardModel.HbciParameter.BankInfo = new BankInfo(bank);

                CanImport = true;
            }
            IsWarning = true;
            RaisePropertyChanged("CanGoForward");

        }
    }

}
