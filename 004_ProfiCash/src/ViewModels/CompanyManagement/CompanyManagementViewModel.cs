using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Models;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.CompanyManagement.Dialoge;
using ProfiCash.ViewModels.RemitteeAndPayerAdmin;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;


namespace ProfiCash.ViewModels.CompanyManagement
{
    /// <summary>
    /// DialogNo 117 - Firmenverwaltung
    /// </summary>
    [IoCRegistration(typeof(ICompanyManagementViewModel), IoCInstantiationType.PerContainer)]
    public class CompanyManagementViewModel : BackendViewModel, ICompanyManagementViewModel
    {
        



        private TextSchluessel selectedTextSchluessel = null;
        public TextSchluessel SelectedTextSchluessel
        {
            get
            {
                return selectedTextSchluessel;
            }
            set
            {
                Set(ref selectedTextSchluessel, value);
                // Keeps the backend list button in step with the chosen entry. A null selection
                // also sets the list button's selection to null.
                DLG_117_LISTBUTTON_TXTSCHL.SelectedItem = value?.LangForm;
            }
        }


        /// <summary>
        /// Liste mit den vorhandenen Vorlagen
        /// </summary>
        private ObservableRangeCollection<string> settingslist = new ObservableRangeCollection<string>();
        public ObservableRangeCollection<string> Settingslist { get => settingslist; set => Set(ref settingslist, value); }


        /// <summary>
        /// ausgewählter Name, der zuletzt in der Listbox des Headereligemente selektiert wurde
        /// </summary>
        private string selectedSetting;
        public string SelectedSetting
        {
            get { return selectedSetting; }
            set
            {
                Set(ref selectedSetting, value);
                if (!String.IsNullOrEmpty(SelectedSetting))
                {
                    saveSettings();
                }
            }
        }


        /// <summary>
        /// Einstellungen (Vorlage) für eine Firma vom Server holen, sie (sofort) wirksam machen und verfügbar machen als 'master'
        /// </summary>
        private async void saveSettings()
        {
            // Yields once so the rest runs after the SelectedSetting setter has returned, which
            // puts the prompt and the reload outside the property assignment.
            await Task.Delay(1);
            string message = "Wollen Sie die Einstellungsvorlage " + selectedSetting + " dem 'master' zuordnen?\nDie Vorlage wird sofort aktiv.";

            var mwvm = IoC.Get<IMainWindowViewModel>();
            if (mwvm.ShowMessageBox(message, "Firmenkonfiguration", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
            {
                string targetpath = "";
                // targetpath is filled by the provider and then shown to the user as the place
                // where the template was saved.
                UserSettingsProvider.SaveTemplateAsUserConfig("master", SelectedSetting, ref targetpath);
                message = "Die Einstellungsvorlage " + selectedSetting + " wurde als\n" + targetpath + "\ngespeichert.";
                mwvm.ShowMessageBox(message, "Firmenkonfiguration", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);

                var us = IoC.Get<IUserService>();
                IUser u = us.GetCurrentUser();
                // A fresh main window view model is built and bound as the DataContext, so the
                // chosen template takes effect without a restart. The current user is fetched
                // first so the new desktop loads for the same user.
                IMainWindowViewModel newApp = IoC.Get<IMainWindowViewModel>();
                newApp.Init();
                Application.Current.MainWindow.DataContext = newApp;
                await newApp.LoadDesktopForUser(u);
                newApp.LoadingDecoratorVisible = false;
                newApp.ShowCompanyManagmentView();
            }
            else
            {
                // Resetting to null does not prompt again, because the setter calls saveSettings
                // only for a non-empty name.
                SelectedSetting = null;
            }
        }


        /// <summary>
        /// Dialog-Element 207: DLG_207_EDIT_REFERENZ
        /// </summary>
        private string dlg_207_EDIT_REFERENZ;
        public string DLG_207_EDIT_REFERENZ { get => dlg_207_EDIT_REFERENZ; set => Set(ref dlg_207_EDIT_REFERENZ, value); }

        /// <summary>
        /// Dialog-Element 207: DLG_207_EDIT_REFERENZ_FEST
        /// </summary>
        private string dlg_207_EDIT_REFERENZ_FEST;
        public string DLG_207_EDIT_REFERENZ_FEST
        {
            get { return dlg_207_EDIT_REFERENZ_FEST; }
            set
            {
                Set(ref dlg_207_EDIT_REFERENZ_FEST, value);
                // Each of the three inputs recalculates the reference, so DLG_207_EDIT_REFERENZ
                // always follows the last change.
                ReferenzBerechnen();
            }
        }

        /// <summary>
        /// Dialog-Element 207: DLG_207_EDIT_REFERENZ_VAR
        /// </summary>
        private string dlg_207_EDIT_REFERENZ_VAR;
        public string DLG_207_EDIT_REFERENZ_VAR
        {
            get { return dlg_207_EDIT_REFERENZ_VAR; }
            set
            {
                Set(ref dlg_207_EDIT_REFERENZ_VAR, value);
                ReferenzBerechnen();
            }
        }

        /// <summary>
        /// Builds the mandate reference from the fixed part followed by the variable part. With
        /// zero padding on, the variable part is left-padded to 6 digits. Example: fixed "ABC" and
        /// variable "42" give "ABC000042". A variable part longer than 6 characters is kept whole.
        /// With padding off, a null variable part adds nothing to the result.
        /// </summary>
        private void ReferenzBerechnen()
        {
            string varRef;
            if (DLG_207_CHECKBOX_NULL)
            {
                varRef = (DLG_207_EDIT_REFERENZ_VAR ?? "").PadLeft(6, '0');
            }
            else
            {
                varRef = DLG_207_EDIT_REFERENZ_VAR;
            }

            string referenz = DLG_207_EDIT_REFERENZ_FEST + varRef;
            DLG_207_EDIT_REFERENZ = referenz;
        }

        /// <summary>
        /// Dialog-Element 207: DLG_207_CHECKBOX_NULL
        /// </summary>
        private bool dlg_207_CHECKBOX_NULL;
        public bool DLG_207_CHECKBOX_NULL
        {
            get { return dlg_207_CHECKBOX_NULL; }
            set
            {
                Set(ref dlg_207_CHECKBOX_NULL, value);
                ReferenzBerechnen();
            }
        }

        /// <summary>
        /// Dialog-Element 207: DLG_207_CHECKBOX_MAN_ERF
        /// </summary>
        private bool dlg_207_CHECKBOX_MAN_ERF;
        public bool DLG_207_CHECKBOX_MAN_ERF { get => dlg_207_CHECKBOX_MAN_ERF; set => Set(ref dlg_207_CHECKBOX_MAN_ERF, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_CHECKBOX_2
        /// </summary>
        private bool dlg_178_CHECKBOX_2;
        public bool DLG_178_CHECKBOX_2 { get => dlg_178_CHECKBOX_2; set => Set(ref dlg_178_CHECKBOX_2, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_SKONTOERTRAGKTO
        /// </summary>
        private string dlg_178_EDIT_SKONTOERTRAGKTO;
        public string DLG_178_EDIT_SKONTOERTRAGKTO { get => dlg_178_EDIT_SKONTOERTRAGKTO; set => Set(ref dlg_178_EDIT_SKONTOERTRAGKTO, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_SKONTOAUFWANDKTO
        /// </summary>
        private string dlg_178_EDIT_SKONTOAUFWANDKTO;
        public string DLG_178_EDIT_SKONTOAUFWANDKTO { get => dlg_178_EDIT_SKONTOAUFWANDKTO; set => Set(ref dlg_178_EDIT_SKONTOAUFWANDKTO, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_STEUERSATZ1
        /// </summary>
        private string dlg_178_EDIT_STEUERSATZ1;
        public string DLG_178_EDIT_STEUERSATZ1 { get => dlg_178_EDIT_STEUERSATZ1; set => Set(ref dlg_178_EDIT_STEUERSATZ1, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_VSTKONTO1
        /// </summary>
        private string dlg_178_EDIT_VSTKONTO1;
        public string DLG_178_EDIT_VSTKONTO1 { get => dlg_178_EDIT_VSTKONTO1; set => Set(ref dlg_178_EDIT_VSTKONTO1, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_USTKONTO1
        /// </summary>
        private string dlg_178_EDIT_USTKONTO1;
        public string DLG_178_EDIT_USTKONTO1 { get => dlg_178_EDIT_USTKONTO1; set => Set(ref dlg_178_EDIT_USTKONTO1, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_STEUERSATZ2
        /// </summary>
        private string dlg_178_EDIT_STEUERSATZ2;
        public string DLG_178_EDIT_STEUERSATZ2 { get => dlg_178_EDIT_STEUERSATZ2; set => Set(ref dlg_178_EDIT_STEUERSATZ2, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_VSTKONTO2
        /// </summary>
        private string dlg_178_EDIT_VSTKONTO2;
        public string DLG_178_EDIT_VSTKONTO2 { get => dlg_178_EDIT_VSTKONTO2; set => Set(ref dlg_178_EDIT_VSTKONTO2, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_USTKONTO2
        /// </summary>
        private string dlg_178_EDIT_USTKONTO2;
        public string DLG_178_EDIT_USTKONTO2 { get => dlg_178_EDIT_USTKONTO2; set => Set(ref dlg_178_EDIT_USTKONTO2, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_STEUERSATZ3
        /// </summary>
        private string dlg_178_EDIT_STEUERSATZ3;
        public string DLG_178_EDIT_STEUERSATZ3 { get => dlg_178_EDIT_STEUERSATZ3; set => Set(ref dlg_178_EDIT_STEUERSATZ3, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_VSTKONTO3
        /// </summary>
        private string dlg_178_EDIT_VSTKONTO3;
        public string DLG_178_EDIT_VSTKONTO3 { get => dlg_178_EDIT_VSTKONTO3; set => Set(ref dlg_178_EDIT_VSTKONTO3, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_USTKONTO3
        /// </summary>
        private string dlg_178_EDIT_USTKONTO3;
        public string DLG_178_EDIT_USTKONTO3 { get => dlg_178_EDIT_USTKONTO3; set => Set(ref dlg_178_EDIT_USTKONTO3, value); }

        /// <summary>
        /// Dialog-Element 178: DLG_178_EDIT_RECHNUNGSNUMMER
        /// </summary>
        private string dlg_178_EDIT_RECHNUNGSNUMMER;
        public string DLG_178_EDIT_RECHNUNGSNUMMER { get => dlg_178_EDIT_RECHNUNGSNUMMER; set => Set(ref dlg_178_EDIT_RECHNUNGSNUMMER, value); }


        /// <summary>
        /// Dialog-Element 148: DLG_148_CHECKBOX_CAMT
        /// </summary>
        private bool dlg_148_CHECKBOX_CAMT;
        public bool DLG_148_CHECKBOX_CAMT { get => dlg_148_CHECKBOX_CAMT; set => Set(ref dlg_148_CHECKBOX_CAMT, value); }

        /// <summary>
        /// Dialog-Element 148: DLG_148_EDIT_CAMT_PFAD
        /// </summary>
        private string dlg_148_EDIT_CAMT_PFAD;
        public string DLG_148_EDIT_CAMT_PFAD { get => dlg_148_EDIT_CAMT_PFAD; set => Set(ref dlg_148_EDIT_CAMT_PFAD, value); }

        /// <summary>
        /// Dialog-Element 148: DLG_148_CHECKBOX_DATEVMT940
        /// </summary>
        private bool dlg_148_CHECKBOX_DATEVMT940;
        public bool DLG_148_CHECKBOX_DATEVMT940 { get => dlg_148_CHECKBOX_DATEVMT940; set => Set(ref dlg_148_CHECKBOX_DATEVMT940, value); }

        /// <summary>
        /// Dialog-Element 148: DLG_148_EDIT_TORDEREL_PFAD
        /// </summary>
        private string dlg_148_EDIT_TORDEREL_PFAD;
        public string DLG_148_EDIT_TORDEREL_PFAD { get => dlg_148_EDIT_TORDEREL_PFAD; set => Set(ref dlg_148_EDIT_TORDEREL_PFAD, value); }

        /// <summary>
        /// Dialog-Element 148: DLG_148_EDIT_SALDENAGVZS
        /// </summary>
        private string dlg_148_EDIT_SALDENAGVZS;
        public string DLG_148_EDIT_SALDENAGVZS { get => dlg_148_EDIT_SALDENAGVZS; set => Set(ref dlg_148_EDIT_SALDENAGVZS, value); }

        /// <summary>
        /// Dialog-Element 148: DLG_148_EDIT_SALDENAUSGABEDATEI
        /// </summary>
        private string dlg_148_EDIT_SALDENAUSGABEDATEI;
        public string DLG_148_EDIT_SALDENAUSGABEDATEI { get => dlg_148_EDIT_SALDENAUSGABEDATEI; set => Set(ref dlg_148_EDIT_SALDENAUSGABEDATEI, value); }

        /// <summary>
        /// Dialog-Element 148: DLG_148_EDIT_SATZBESCHREIBUNG
        /// </summary>
        private SelectableCollection<string> dlg_148_EDIT_SATZBESCHREIBUNG;
        public SelectableCollection<string> DLG_148_EDIT_SATZBESCHREIBUNG { get => dlg_148_EDIT_SATZBESCHREIBUNG; set => Set(ref dlg_148_EDIT_SATZBESCHREIBUNG, value); }

        /// <summary>
        /// Dialog-Element 148: DLG_148_RADIOBUTTON_TORDEREL_N
        /// </summary>
        private bool dlg_148_RADIOBUTTON_TORDEREL_N;
        public bool DLG_148_RADIOBUTTON_TORDEREL_N { get => dlg_148_RADIOBUTTON_TORDEREL_N; set => Set(ref dlg_148_RADIOBUTTON_TORDEREL_N, value); }

        /// <summary>
        /// Dialog-Element 148: DLG_148_RADIOBUTTON_TORDEREL_1
        /// </summary>
        private bool dlg_148_RADIOBUTTON_TORDEREL_1;
        public bool DLG_148_RADIOBUTTON_TORDEREL_1 { get => dlg_148_RADIOBUTTON_TORDEREL_1; set => Set(ref dlg_148_RADIOBUTTON_TORDEREL_1, value); }

        /// <summary>
        /// Dialog-Element 148: DLG_148_EDIT_TORDEREL_EXT
        /// </summary>
        private string dlg_148_EDIT_TORDEREL_EXT;
        public string DLG_148_EDIT_TORDEREL_EXT { get => dlg_148_EDIT_TORDEREL_EXT; set => Set(ref dlg_148_EDIT_TORDEREL_EXT, value); }
        /// <summary>
        /// Dialog-Element 148: DLG_148_EDIT_TORDEREL_DATEI
        /// </summary>
        private string dlg_148_EDIT_TORDEREL_DATEI;
        public string DLG_148_EDIT_TORDEREL_DATEI { get => dlg_148_EDIT_TORDEREL_DATEI; set => Set(ref dlg_148_EDIT_TORDEREL_DATEI, value); }

        /// <summary>
        /// Dialog-Element 148: DLG_148_CHECKBOX_SALDENAUSGABE
        /// </summary>
        private bool dlg_148_CHECKBOX_SALDENAUSGABE;
        public bool DLG_148_CHECKBOX_SALDENAUSGABE { get => dlg_148_CHECKBOX_SALDENAUSGABE; set => Set(ref dlg_148_CHECKBOX_SALDENAUSGABE, value); }


        private ICommand speichernCommand;
        public ICommand SpeichernCommand
        {
            get
            {
                if (speichernCommand == null)
                    speichernCommand = new DelegateCommand(new Action(SaveCompany), new Func<bool>(CanSaveCompany));
                return speichernCommand;
            }
        }
        private ICommand closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new DelegateCommand(() => { Close(); });
                }
                return closeCommand;
            }
        }

        private ICommand openSepaXmlFileCommand;
        public ICommand OpenSepaXmlFileCommand
        {
            get
            {
                if (openSepaXmlFileCommand == null)
                {
                    openSepaXmlFileCommand = new DelegateCommand(ShowSepaFolderDialog);
                }
                return openSepaXmlFileCommand;
            }
        }
        private ICommand camtFolderCommand;
        public ICommand CamtFolderCommand
        {
            get
            {
                if(camtFolderCommand == null)
                {
                    camtFolderCommand = new DelegateCommand(ShowCamtFolderDialog);
                }
                return camtFolderCommand;
            }
        }
        private ICommand mT940FolderCommand;
        public ICommand MT940FolderCommand
        {
            get
            {
                if(mT940FolderCommand == null)
                {
                    mT940FolderCommand = new DelegateCommand(ShowMT940FolderDialog);
                }
                return mT940FolderCommand;
            }
        }
        private ICommand saldenAusgabeFolderCommand;
        public ICommand SaldenAusgabeFolderCommand
        {
            get
            {
                if(saldenAusgabeFolderCommand == null)
                {
                    saldenAusgabeFolderCommand = new DelegateCommand(ShowAusgabeFolderDialog);
                }
                return saldenAusgabeFolderCommand;
            }
        }

        private ICommand openSecurityFolderCommand;
        public ICommand OpenSecurityFolderCommand
        {
            get
            {
                if (openSecurityFolderCommand == null)
                {
                    openSecurityFolderCommand = new DelegateCommand(ShowSecurityFolderDialog);
                }
                return openSecurityFolderCommand;
            }
        }

        /// <summary>
        /// WPC_INI bearbeiten
        /// </summary>
        private ICommand wpcIniBearbeitenCommand;
        public ICommand WpcIniBearbeitenCommand
        {
            get
            {
                if (wpcIniBearbeitenCommand == null)
                {
                    wpcIniBearbeitenCommand = new DelegateCommand(WpcIniBearbeiten);
                }
                return wpcIniBearbeitenCommand;
            }
        }

        /// <summary>
        /// Verwendungsschlüssel Konfigurieren
        /// </summary>
        private ICommand verwendungsSchluesselKonfigurierenCommand;
        public ICommand VerwendungsSchluesselKonfigurierenCommand
        {
            get
            {
                if (verwendungsSchluesselKonfigurierenCommand == null)
                {
                    verwendungsSchluesselKonfigurierenCommand = new DelegateCommand(verwendungsSchluesselKonfigurieren);
                }
                return verwendungsSchluesselKonfigurierenCommand;
            }
        }

        //
        // Hilfsvariable zur Haelterung der Returncodes der Ruecksprunge.
        //
        public int DLG_148_SAVE_RC { get; set; }
        public int DLG_178_SAVE_RC { get; set; }
        public int DLG_207_SAVE_RC { get; set; }

        // /////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // // DIALOG-KONSTANTEN
        // /////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

        const int DIALOG_NUMBER = 117; // Firmenverwaltung


        public enum Modus
        {
            LESEN = 0,
            SPEICHERN = 1
        }

        private Modus modus;

        private bool noOtherViews;

        public bool NoOtherViews
        {
            get { return noOtherViews; }
            set { Set(ref noOtherViews, value); }
        }


        /// ////////////////////////////////////////////////////////////////////////////////////
        // / CONSTRUCTOR
        // /////////////////////////////////////////////////////////////////////////////////////
        public CompanyManagementViewModel() : base(ProfiCash.Common.Resources.Captions.RibbonButton_CompanyManagement)
        {
            DLG_117_CHECKBOX_FIBU.PropertyChanged += DLG_117_CHECKBOX_FIBU_PropertyChanged;

            ///Erstellt die Liste für die Radiobuttons
            EingeleseneDateienLoeschenAuswahlList.Add(Captions.FK_NachRückfrage);
            EingeleseneDateienLoeschenAuswahlList.Add(Captions.FK_Immer);
            EingeleseneDateienLoeschenAuswahlList.Add(Captions.FK_Nie);

            DLG_117_RADIOBUTTON_LOESCHEN_FRAGE.RelatedList = EingeleseneDateienLoeschenAuswahlList;
            DLG_117_RADIOBUTTON_LOESCHEN_IMMER.RelatedList = EingeleseneDateienLoeschenAuswahlList;
            DLG_117_RADIOBUTTON_LOESCHEN_NIE.RelatedList = EingeleseneDateienLoeschenAuswahlList;

            ///Headerelement mit den vorhandenen Auswahlmöglichkeiten (Templates) versorgen
            Settingslist = new ObservableRangeCollection<string>();
            Settingslist.AddRange(UserSettingsProvider.GetTemplatesNameList(""));
            // Assigning a non-empty name here goes through the setter and starts saveSettings, so
            // the prompt appears while the view model is being built. GetTemplatesNameList must
            // return at least one entry, or indexing [0] throws.
            this.SelectedSetting = Settingslist[0];
        }
        
        /// ////////////////////////////////////////////////////////////////////////////////////
        // / DIALOG-KNOTEN
        // /////////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// DIALOG-KNOTEN 117 -  Firmenverwaltung - enthält Textbausteine optisch nicht sichtbar für die Texte der Hauptmaske
        /// </summary>
        public CaptionMember DLG_117_PUSHBUTTON_SPEI { get; } = new CaptionMember { Id = 1, Default = Captions.SaveCaption };

        /// <summary>
        /// DIALOG-KNOTEN 3 - Hauptmaske - für Mandanten-Nummer
        /// </summary>
        public StringMember DLG_117_TEXT_7 { get; } = new StringMember() { Id = 3 };

        /// <summary>
        /// DIALOG-KNOTEN 4 - Hauptmaske - für Mandanten-Nummer
        /// </summary>
        public StringMember DLG_117_EDIT_FRM_NR { get; } = new StringMember { Id = 4, Enabled = false };

        /// <summary>
        /// DIALOG-KNOTEN 5 - Hauptmaske - für Name
        /// </summary>
        public StringMember DLG_117_TEXT_18 { get; } = new StringMember { Id = 5 };

        /// <summary>
        /// DIALOG-KNOTEN 6 - Hauptmaske - für Name
        /// </summary>
        public StringMember DLG_117_EDIT_FRM_NAME { get; } = new StringMember { Id = 6 };

        public CaptionMember DLG_117_GROUPBOX_28 { get; } = new CaptionMember { Id = 7, Default = "" };

        /// <summary>
        /// DIALOG-KNOTEN 8 - Hauptmaske - für  SEPA XML-Dateien
        /// </summary>
        public StringMember DLG_117_TEXT_21 { get; } = new StringMember { Id = 8 };

        /// <summary>
        /// DIALOG-KNOTEN 9 - Hauptmaske - für Folder auswaehlen-Button von DISKETTE
        /// </summary>
        public CaptionMember DLG_117_PUSHBUTTON_DISKLW { get; } = new CaptionMember { Id = 9, Default = "" };
        /// <summary>
        /// DIALOG-KNOTEN 10 - Hauptmaske - für Diskette
        /// </summary>
        public StringMember DLG_117_EDIT_DISKLW { get; } = new StringMember { Id = 10 };

        /// <summary>
        /// DIALOG-KNOTEN 11 - Hauptmaske - für Diskettenname 
        /// </summary>
        public StringMember DLG_117_TEXT_77 { get; } = new StringMember { Id = 11 };

        /// <summary>
        /// DIALOG-KNOTEN 12 - Hauptmaske - für Diskettenname 
        /// </summary>
        public StringMember DLG_117_EDIT_DISKNAME { get; } = new StringMember { Id = 12 };

        /// <summary>
        /// DIALOG-KNOTEN 13 - Hauptmaske - für Anzeigenbelegungszeilen
        /// </summary>
        public StringMember DLG_117_TEXT_22 { get; } = new StringMember { Id = 13 };


        public SListMember DLG_117_LISTBUTTON_ANZBEGLZ { get; } = new SListMember { Id = 14 };

        /// <summary>
        /// DIALOG-KNOTEN 15 - Hauptmaske - gibt den wert von $CHECKBOX_KURZPROT für die Kurzprotokolldrucker an
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_KURZPROT { get; } = new CheckbuttonMember { Id = 15 };

        /// <summary>
        ///  DIALOG-KNOTEN 16 - Hauptmaske - für Druckereinstellungen

        /// </summary>
        public StringMember DLG_117_TEXT_84 { get; } = new StringMember { Id = 16 };

        /// <summary>
        /// DIALOG-KNOTEN 17 - Hauptmaske - für KeysDirectory-Button
        /// </summary>
        public CaptionMember DLG_117_PUSHBUTTON_KEYDIR { get; } = new CaptionMember { Id = 17, Default = "" };
        /// <summary>
        /// DIALOG-KNOTEN 18 - Hauptmaske - für Keys
        /// </summary>
        public StringMember DLG_117_EDIT_KEYDIR { get; } = new StringMember { Id = 18 };

        /// <summary>
        /// DIALOG-KNOTEN 19 - Hauptmaske - für Keys
        /// </summary>
        public StringMember DLG_117_TEXT_49 { get; } = new StringMember { Id = 19 };

        /// <summary>
        /// DIALOG-KNOTEN 20 - Hauptmaske - für den Listbutton einer Vorbelegung.
        /// </summary>
        public SListMember DLG_117_LISTBUTTON_VORBELEGUNG { get; } = new SListMember { Id = 20 };

        /// <summary>
        /// DIALOG-KNOTEN  21 - Hauptmaske - für den Text
        /// </summary>
        public StringMember DLG_117_TEXT_118 { get; } = new StringMember { Id = 21 };

        /// <summary>
        /// DIALOG-KNOTEN 22 - Hauptmaske - für den Listenbutton 
        /// </summary>
        public SListMember DLG_117_LISTBUTTON_VORBELEGUNG_AZV { get; } = new SListMember { Id = 22 };

        /// <summary>
        /// DIALOG-KNOTEN 23 - Hauptmaske - für den Result-Text
        /// </summary>
        public StringMember DLG_117_TEXT_50 { get; } = new StringMember { Id = 23 };


        public SListMember DLG_117_LISTBUTTON_LISTE { get; } = new SListMember { Id = 24 };

        /// <summary>
        ///  DIALOG-KNOTEN 25 - Hauptmaske - für Textschlüsselliste
        /// </summary>
        public StringMember DLG_117_TEXT_92 { get; } = new StringMember { Id = 25 };

        /// <summary>
        /// DIALOG-KNOTEN 26 - Hauptmaske - für Textschlüsselliste
        /// </summary>
        public SListMember DLG_117_LISTBUTTON_TXTSCHL { get; } = new SListMember { Id = 26 };

        /// <summary>
        /// DIALOG-KNOTEN 27 - Hauptmaske - für    Standard-Löschen-Eingabefeld: 
        /// </summary>
        public StringMember DLG_117_TEXT_53 { get; } = new StringMember { Id = 27 };

        /// <summary>
        /// DIALOG-KNOTEN 28 - Hauptmaske - für    Standard-Löschen-Eingabefeld: 
        /// </summary>
        public FormattedIntMember DLG_117_EDIT_PTK_LOESCHEN { get; } = new FormattedIntMember { Id = 28 };

        /// <summary>
        /// DIALOG-KNOTEN 29 - Hauptmaske - für   HIS Datei löschen nach (Tagen):
        /// </summary>
        public StringMember DLG_117_TEXT_56 { get; } = new StringMember { Id = 29 };

        /// <summary>
        /// DIALOG-KNOTEN 30 - Hauptmaske - für   HIS Datei löschen nach (Tagen):
        /// </summary>
        public FormattedIntMember DLG_117_EDIT_HIS_LOESCHEN { get; } = new FormattedIntMember { Id = 30 };

        /// <summary>
        /// DIALOG-KNOTEN 31 - Hauptmaske - für   ASCII : Umsatz-/Saldendatei:
        /// </summary>
        public StringMember DLG_117_TEXT_57 { get; } = new StringMember { Id = 31 };

        /// <summary>
        /// DIALOG-KNOTEN 32 für   ASCII : Umsatz-/Saldendatei:
        /// </summary>
        public FormattedIntMember DLG_117_EDIT_UMS_LOESCHEN { get; } = new FormattedIntMember { Id = 32 };

        /// <summary>
        /// DIALOG-KNOTEN 33 für   ASCII-Datei löschen nach (Tagen):
        /// </summary>
        public StringMember DLG_117_TEXT_64 { get; } = new StringMember { Id = 33 };
        /// <summary>
        /// DIALOG-KNOTEN 34 für   ASCII-Datei löschen nach (Tagen):
        /// </summary>
        public FormattedIntMember DLG_117_EDIT_VMK_LOESCHEN { get; } = new FormattedIntMember { Id = 34 };

        /// <summary>
        /// DIALOG-KNOTEN 35 - Hauptmaske - für Schalter wenn VMK2UMS verwendet werden soll
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_VMK2UMS { get; } = new CheckbuttonMember { Id = 35 };

        /// <summary>
        /// DIALOG-KNOTEN 36 - Hauptmaske - was ist der Wert für GROUPBOX_109
        /// </summary>
        public StringMember DLG_117_TEXT_119 { get; } = new StringMember { Id = 36 };


        ///<summary>
        /// DIALOG-KNOTEN 37 - Hauptmaske - pruefung für Kursinformationen der letzten "x"-Tage
        /// </summary>
        public StringMember DLG_117_EDIT_KURS_TAGE { get; } = new StringMember { Id = 37 };

        /// <summary>
        /// DIALOG-KNOTEN 38 - Hauptmaske - pruefung für Kursinformationen der letzten "x"-Tage
        /// </summary>
        public StringMember DLG_117_TEXT_72 { get; } = new StringMember { Id = 38 };

        /// <summary>
        /// DIALOG-KNOTEN 39 - Hauptmaske - pruefung für  Nur DSGVO-Abfrage der letzten "x"-Tage[0-365]
        /// </summary>
        public StringMember DLG_117_EDIT_DSICHABFR_TAGE { get; } = new StringMember { Id = 39 };

        /// <summary>
        /// DIALOG-KNOTEN 40 - Hauptmaske - pruefung für Nur DSGVO-Abfrage der letzten "x"-Tage[0-365]
        /// </summary>
        public StringMember DLG_117_TEXT_101 { get; } = new StringMember { Id = 40 };



        /// <summary>
        /// DIALOG-KNOTEN 41 - Hauptmaske - für Zahlungseingang SEPA-Lastschrift (erst nach Lastschriftbuchung)
        /// </summary>
        public SListMember DLG_117_LISTBUTTON_ZE_SEPA_LS { get; } = new SListMember { Id = 41 };

        /// <summary>
        /// DIALOG-KNOTEN 42 - Hauptmaske - für Indentifikation-Json-Datei
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_ID { get; } = new CheckbuttonMember { Id = 42 };

        /// <summary>
        /// DIALOG-KNOTEN 43 - Hauptmaske - für Body mit Kategorie an Remote-Server senden
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_KAT { get; } = new CheckbuttonMember { Id = 43 };

        /// <summary>
        /// DIALOG-KNOTEN 44 - Hauptmaske - für Skontoprozentsatz an Remote-Server senden
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_SKONTO { get; } = new CheckbuttonMember { Id = 44 };

        /// <summary>
        /// DIALOG-KNOTEN 45 - Hauptmaske - für Gruppierkriterium an Remote-Server senden
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_GRP { get; } = new CheckbuttonMember { Id = 45 };

        /// <summary>
        /// DIALOG-KNOTEN 46 - Hauptmaske - für nachfragen, ob Sicherungskopie
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_SICH_FRAGE { get; } = new CheckbuttonMember { Id = 46 };

        /// <summary>
        /// DIALOG-KNOTEN 47 - Hauptmaske -für Belegnummer automatisch vergeben?
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_BELEGNUMMER { get; } = new CheckbuttonMember { Id = 47 };

        /// <summary>
        /// DIALOG-KNOTEN 48 - Hauptmaske - für nachfragen, ob Sicherungskopie
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_MEDA { get; } = new CheckbuttonMember { Id = 48 };

        /// <summary>
        /// DIALOG-KNOTEN 49 - Hauptmaske - für Zahlungsverkehr-Json-Datei
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_ID_AZV { get; } = new CheckbuttonMember { Id = 49 };

        /// <summary>
        /// DIALOG-KNOTEN 50 - Hauptmaske - für Zahlungsverkehr-Json-Datei
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_ASSISTENT { get; } = new CheckbuttonMember { Id = 50 };

        /// <summary>
        /// DIALOG-KNOTEN 75  - Hauptmaske
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_PRINTTEXT { get; } = new CheckbuttonMember { Id = 75 };

        /// <summary>
        /// DIALOG-KNOTEN 51  - Hauptmaske - für Firmenstammdaten, Buchhaltung (FiBu), Belegbuchung (OP)
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_FIBU { get; } = new CheckbuttonMember { Id = 51 };

        /// <summary>
        /// DIALOG-KNOTEN 52  - Hauptmaske - für Steuern, Torderel
        /// </summary>
        public CaptionMember DLG_117_PUSHBUTTON_FIBU { get; } = new CaptionMember { Id = 52, Default = "" };

        /// <summary>
        /// DIALOG-KNOTEN 53 - Hauptmaske - für: FAELL:100 ()
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_VDO { get; } = new CheckbuttonMember { Id = 53 };

        /// <summary>
        /// DIALOG-KNOTEN 54 - Hauptmaske - für   ULTIMA-Kontennummern synchronisieren
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_ULTIMATES { get; } = new CheckbuttonMember { Id = 54 };

        /// <summary>
        /// DIALOG-KNOTEN 55 - Hauptmaske - für DTA-Dateien verschluesseln
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_CRYPT_DTA { get; } = new CheckbuttonMember { Id = 55 };

        /// <summary>
        /// DIALOG-KNOTEN 56 - Hauptmaske - für   Dateisicherungsdialog für alle anzeigen
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_DATSICH_ALLE { get; } = new CheckbuttonMember { Id = 56 };

        /// <summary>
        /// DIALOG-KNOTEN 57 - Hauptmaske - für   Fälligkeitsübersicht: Altes Intervall
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_FAELL_UEB { get; } = new CheckbuttonMember { Id = 57 };

        /// <summary>
        /// DIALOG-KNOTEN 58 - Hauptmaske - für 
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_TRACES { get; } = new CheckbuttonMember { Id = 58 };

        /// <summary>
        /// DIALOG-KNOTEN 59 - Hauptmaske - für Current SEPA Files in displayed Directories
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_SEPA_ANZEIGEN { get; } = new CheckbuttonMember { Id = 59 };


        /// <summary>
        /// DIALOG-KNOTEN 60 - Hauptmaske - für Dateien löschen
        /// </summary>
        public CaptionMember DLG_117_GROUPBOX_113 { get; } = new CaptionMember { Id = 60, Default = "" };
        /// <summary>
        /// DIALOG-KNOTEN 61 - Hauptmaske - für nachfragen (gelesene Dateien löschen)
        /// </summary>
        public CheckbuttonAsListEntryMember<string> DLG_117_RADIOBUTTON_LOESCHEN_FRAGE { get; }
            = new CheckbuttonAsListEntryMember<string> { Id = 61, ListIndex = 0 };

        /// <summary>
        /// DIALOG-KNOTEN 62 - Hauptmaske - für immer (gelesene Dateien löschen)
        /// </summary>
        public CheckbuttonAsListEntryMember<string> DLG_117_RADIOBUTTON_LOESCHEN_IMMER { get; }
            = new CheckbuttonAsListEntryMember<string> { Id = 62, ListIndex = 1 };

        /// <summary>
        /// DIALOG-KNOTEN 63 - Hauptmaske - für nie (gelesene Dateien löschen)
        /// </summary>
        public CheckbuttonAsListEntryMember<string> DLG_117_RADIOBUTTON_LOESCHEN_NIE { get; }
            = new CheckbuttonAsListEntryMember<string> { Id = 63, ListIndex = 2 };

        /// <summary>
        /// DIALOG-KNOTEN 64 - Hauptmaske - für Minitanvorbelegung
        /// </summary>
        public CaptionMember DLG_117_PUSHBUTTON_MND_VORBELEG { get; } = new CaptionMember { Id = 64, Default = "" };
        /// <summary>
        /// DIALOG-KNOTEN 65 - Hauptmaske - öffnet die Verwendungsschlüsselkonfiguration
        /// </summary>
        public CaptionMember DLG_117_PUSHBUTTON_VWS { get; } = new CaptionMember { Id = 65, Default = "" };
        /// <summary>
        /// DIALOG-KNOTEN 66 - Hauptmaske - für TORDEREL-Konfiguration
        /// </summary>
        public CaptionMember DLG_117_PUSHBUTTON_TORDEREL { get; } = new CaptionMember { Id = 66, Default = "" };

        /// <summary>
        /// DIALOG-KNOTEN 67 - Hauptmaske - WPC.INI-Datei
        /// </summary>
        public CaptionMember DLG_117_PUSHBUTTON_INIDATEI { get; } = new CaptionMember { Id = 67, Default = "" };
        /// <summary>
        /// DIALOG-KNOTEN 68 - Hauptmaske - für Text: Sollen die Torderel-Dateien (CAMT/MT940) hier aufgelistet werden?
        /// </summary>
        public StringMember DLG_117_TEXT_55 { get; } = new StringMember { Id = 68 };

        /// <summary>
        /// DIALOG-KNOTEN 69 - Hauptmaske - für Text: Neue Torderel-Dateien anzeigen ab Erstelldatum:
        /// </summary>
        public StringMember DLG_117_TEXT_60 { get; } = new StringMember { Id = 69 };
        /// <summary>
        /// DIALOG-KNOTEN 70 - Hauptmaske - für Satzbeschreibung für Salden-Ausgabedatei
        /// </summary>
        public StringMember DLG_117_TEXT_61 { get; } = new StringMember { Id = 70 };

        /// <summary>
        /// DIALOG-KNOTEN 71 - Hauptmaske - für Folderauswahlbutton MT940
        /// </summary>
        public StringMember DLG_117_TEXT_66 { get; } = new StringMember { Id = 71 };

        /// <summary>
        /// DIALOG-KNOTEN 72 - Hauptmaske - für das Textfeld Zeichensatz
        /// </summary>
        public StringMember DLG_117_TEXT_74 { get; } = new StringMember { Id = 72 };

        /// <summary>
        /// DIALOG-KNOTEN 73 - Hauptmaske - für TExttext "SEPA-CAMT.053"
        /// </summary>
        public StringMember DLG_117_TEXT_102 { get; } = new StringMember { Id = 73 };

        /// <summary>
        /// DIALOG-KNOTEN 74 - Hauptmaske - für Combobox für MT940 ersetzen durch auswahl
        /// </summary>
        public StringMember DLG_117_TEXT_120 { get; } = new StringMember { Id = 74 };

        

        /// <summary>
        /// DIALOG-KNOTEN 76 - Hauptmaske - für Namensprüfung. $checkbox_namenspruefung
        /// </summary>
        public CheckbuttonMember DLG_117_CHECKBOX_NAMENPRUFUNG { get; } = new CheckbuttonMember { Id = 76 };

        ///<summary>
        ///Für den Listbutton mit den Textschlüsselvorbelegungen
        /// </summary>
        public ObservableCollection<TextSchluessel> TextSchlüsselList { get; set; } = new ObservableCollection<TextSchluessel>();

        public SelectableCollection<string> MT940ZeichenSatzAuswahlListe { get; } = new SelectableCollection<string>();
        /// <summary>
        /// Die ListBox für die Saldenausgabedatei
        /// </summary>
        public SelectableCollection<string> SatzbeschreibungListe { get; } = new SelectableCollection<string>();
        /// <summary>
        /// Für die Radiobuttongruppe Eingelesene Dateien löschen:
        /// </summary>
        public SelectableCollection<string> EingeleseneDateienLoeschenAuswahlList { get; } = new SelectableCollection<string>();

        #region methods

        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            CreateDialog();
            SubmaskenAuslesen();
            FuelleTextSchluesselListe();
        }

        private void FuelleTextSchluesselListe()
        {
            // Wraps every backend text key in a TextSchluessel and preselects the entry whose long
            // form equals the backend's current selection. This adds to the list and does not
            // clear it first.
            foreach (var item in DLG_117_LISTBUTTON_TXTSCHL.AsEnumerable)
            {
                TextSchluessel t = new TextSchluessel(item);
                TextSchlüsselList.Add(t);
                if (item.Equals(DLG_117_LISTBUTTON_TXTSCHL.SelectedItem))
                {
                    SelectedTextSchluessel = t;
                }
            }
        }

        /// <summary>
        /// Splits a text key entry at its first "$". Example: "01 $ Gutschrift" gives the short
        /// form "01". Without a "$", the whole trimmed text is used. LangForm must not be null.
        /// </summary>
        public class TextSchluessel
        {
            public string KurzForm { get; set; }
            public string LangForm { get; set; }
            public TextSchluessel(string LangForm)
            {
                this.LangForm = LangForm;
                int trennstelle = LangForm.IndexOf("$");
                if (trennstelle >= 0)
                {
                    KurzForm = LangForm.Substring(0, LangForm.IndexOf("$")).Trim();
                }
                else
                {
                    KurzForm = LangForm.Trim();
                }
            }
        }

        /// <summary>
        ///  Zugriff auf den DIALOG 117 Firmenverwaltung Hauptmaske 
        /// </summary>
        private void CreateDialog()
        {
            // Opens dialog 117 without a button action. The custom callback is registered right
            // after, so that sub-dialog requests reach CustomCallback.
            CallBackend(DIALOG_NUMBER, (db, win) => { }, "");
            this.RegisterCustomCallback(CustomCallback);
        }
        /// <summary>
        /// Auslesen des Dialogs
        /// </summary>
        private void SubmaskenAuslesen()
        {
            // In LESEN mode the sub-dialog callbacks copy backend values into this view model
            // instead of writing them back. The mode must be set before the buttons are pressed.
            modus = Modus.LESEN;
            // Opens the sub-dialogs 207, 178 and 148 once, so their fields are filled through
            // CustomCallback.
            PressBackendButton(64); // Minimandatenvorbelegung 
            PressBackendButton(52); // Steuern, Torderel
            PressBackendButton(66); // TORDEREL-Konfiguration
        }
        

        /// <summary>
        /// The event fires for any property of the checkbox, so Checked is tested again. Only
        /// checking the box opens the tax and accounting sub-dialog; unchecking it does nothing.
        /// </summary>
        private void DLG_117_CHECKBOX_FIBU_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (DLG_117_CHECKBOX_FIBU.Checked)
            {
                PressBackendButton(52);
            }
        }

        /// <summary>
        /// Speichert alle Eingabefelder
        /// </summary>
        public void SaveCompany()
        {
            // NoOtherViews is set as a side effect in CanSaveCompany. Saving is refused while any
            // other docking view besides this one is open.
            if (!NoOtherViews)
            {
                IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.FK_OtherOpenedViews, Captions.FK_OtherOpenedViewsTitle, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                return;
            }
            // Switches the sub-dialog callbacks from reading to writing. Each sub-dialog is
            // pressed in turn, and its callback is expected to set the matching *_SAVE_RC.
            modus = Modus.SPEICHERN;
            // The RC is reset to 0 before each press. A value that is still 0 afterwards counts as
            // failure, for example when the callback never ran.
            DLG_207_SAVE_RC = 0;
            PressBackendButton(64);
            var mandateResult = DLG_207_SAVE_RC != 0;

            var fibuResult = true;
            // The tax and accounting sub-dialog is saved only when FIBU is enabled. Otherwise
            // fibuResult stays true and does not block the save.
            if (DLG_117_CHECKBOX_FIBU.Checked)
            {
                DLG_178_SAVE_RC = 0;
                PressBackendButton(52);
                fibuResult = DLG_178_SAVE_RC != 0;
            }

            DLG_148_SAVE_RC = 0;
            PressBackendButton(66);
            var torderelResult = DLG_148_SAVE_RC != 0;

            // The main dialog button 1 is pressed last, after every sub-dialog has written its
            // data. Only a non-negative return code counts as success.
            var saveCompanyResult = PressBackendButton(1) >= 0;
            // A success message and a refresh happen only when all four steps succeed. On failure
            // nothing is reported here.
            var success = saveCompanyResult && torderelResult && fibuResult && mandateResult;
            if (success)
            {
                StatusHelper.Show(Captions.FK_SaveOK);
                // Re-reads the dialog after saving, then replaces the current user's Company with
                // a fresh load, so that features enabled per company are recalculated from the
                // saved state.
                ReInitWithMember(DIALOG_NUMBER, "");
                var us = IoC.Get<IUserService>();
                var cs = IoC.Get<ICompanyService>();
                IUser user = us.GetCurrentUser();
                user.Company = cs.GetByPK(user.FrmNr);
                IoC.Get<IMainWindowViewModel>().RefreshCompanyEnabledSettings();
            }
        }

        /// <summary>
        /// Speichert den Firmennamen
        /// </summary>
        public void SaveCompanyName(string companyName)
        {
            // Saves only the main dialog with the new name. The sub-dialogs are not pressed and
            // their RCs are not checked.
            modus = Modus.SPEICHERN;
            DLG_117_EDIT_FRM_NAME.Value = companyName;
            PressBackendButton(1); // WICHTIG: SAVE
        }

        public bool CanSaveCompany()
        {
            var mwvm = IoC.Get<IMainWindowViewModel>();
            var dockingViewModels = mwvm.GetNonDefaultDockingViewModels(new Type[] { typeof(ICompanyManagementViewModel) });
            // The command's CanExecute check also refreshes NoOtherViews. SaveCompany relies on
            // this having run before it is called.
            NoOtherViews = !dockingViewModels.Any();
            // Whether saving is allowed comes from the backend's enabled state of the save button.
            return DLG_117_PUSHBUTTON_SPEI.Enabled;
        }

        /// <summary>
        /// Hauptmaske - Sepa XML-File auswaehlen
        /// </summary>
        private void ShowSepaFolderDialog()
        {
            var newPath = ShowFolderBrowserDialog(DLG_117_EDIT_DISKLW.Value, Captions.FK_FolderSepa);
            if (!String.IsNullOrEmpty(newPath))
            {
                DLG_117_EDIT_DISKLW.Value = newPath;
            }
        }

        /// <summary>
        /// Camt-Pfad auswaehlen-Button
        /// </summary>
        private void ShowCamtFolderDialog()
        {
            var newPath = ShowFolderBrowserDialog(DLG_148_EDIT_CAMT_PFAD, Captions.FK_FolderCamt);
            if (!String.IsNullOrEmpty(newPath))
            {
                DLG_148_EDIT_CAMT_PFAD = newPath;
            }
        }

        /// <summary>
        /// Folder/Pfad fuer MT940-Files auswaehlen-Button
        /// </summary>
        private void ShowMT940FolderDialog()
        {
            var newPath = ShowFolderBrowserDialog(DLG_148_EDIT_TORDEREL_PFAD, Captions.FK_FolderMt940);
            if (!String.IsNullOrEmpty(newPath))
            {
                DLG_148_EDIT_TORDEREL_PFAD = newPath;
            }
        }

        /// <summary>
        /// ASCII- Ausgabedatei
        /// </summary>
        private void ShowAusgabeFolderDialog()
        {
            // This uses the CAMT caption for the dialog title, even though the path belongs to the
            // balance output.
            var newPath = ShowFolderBrowserDialog(DLG_148_EDIT_SALDENAGVZS, Captions.FK_FolderCamt);
            if (!String.IsNullOrEmpty(newPath))
            {
                DLG_148_EDIT_SALDENAGVZS = newPath;
            }
        }

        private void ShowSecurityFolderDialog()
        {
            var newPath = ShowFolderBrowserDialog(DLG_117_EDIT_KEYDIR.Value, Captions.FK_FolderSicherheit);
            if (!String.IsNullOrEmpty(newPath))
            {
                DLG_117_EDIT_KEYDIR.Value = newPath;
            }
        }

        private string ShowFolderBrowserDialog(string startPath, string description)
        {
            var mwvm = IoC.Get<IMainWindowViewModel>();
            // Returns null when no main window view model is available. Callers keep the old path
            // for a null or empty result.
            return mwvm?.ShowFolderBrowserDialog(startPath, description);
        }


        private void WpcIniBearbeiten()
        {
            PressBackendButton(67);
        }

        private void verwendungsSchluesselKonfigurieren()
        {
            PressBackendButton(65);
        }
        
        /// <summary>
        ///  Oeffnet einen neuen Debitoren/Kreditoren-DialogViewModel
        /// </summary>
        private string CustomCallback(string s, string data)
        {
            // The backend calls this when it opens sub-dialogs. The modus decides whether the data
            // is read in or written out. The return value is always "0:", whatever the case.
            switch (s)
            {
                case "open_new_editor":
                    {
                        // If the editor cannot be created, the exception is swallowed and the
                        // dialog simply does not open.
                        try
                        {
                            CustomerViewModel customerViewModel = new CustomerViewModel("");
                            customerViewModel.InitFromModel(data);
                        }
                        catch (DlgCreateException)
                        {

                        }
                        break;
                    }
                case "open_dlg_148":
                    Dlg148_TorderelViewModel.DatenUebertragen(this, modus, data);
                    break;
                case "open_dlg_207":
                    Dlg207_MandatsdatenViewModel.DatenUebertragen(this, modus, data);
                    break;
                case "open_dlg_178":
                    Dlg178_SteuernFibuViewModel.DatenUebertragen(this, modus, data);
                    break;
                case "open_dlg_230":
                    var vm = IoC.Get<ICompanyManagement_PurposeKeysViewModel>();
                    vm.InitFromModel(data);
                    IoC.Get<IMainWindowViewModel>().ShowDialog(Captions.FK_VerwendungsschlüsselKonfigurie,vm);
                    break;
                default:
                    break;
            }
            return "0:";
        }

        /// <summary>
        /// Drückt einen Button im Dialog 117 und liefert den Rückgabewert von Dlg_Button von DatabaseNative.
        /// </summary>
        /// <param name="buttonId">Button-Nummer im Dialog.</param>
        /// <returns></returns>
        private int PressBackendButton(int buttonId)
        {
            // rc stays 0 when the backend action does not run.
            var rc = 0;
            CallBackend(DIALOG_NUMBER, (db, win) => { rc = db.dlg_button(win, buttonId); }, "");
            return rc;
        }

        #endregion methods
    }
}
