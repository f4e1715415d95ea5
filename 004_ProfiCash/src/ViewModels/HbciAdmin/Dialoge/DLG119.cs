/*
 * Wraps backend dialog 119 for setting up and maintaining HBCI access data. Public methods fill
 * the bound dialog members, record the follow-up step in dlg119Action and, for editing, in
 * dlg190Action, then press a numbered backend button through CallBackend. The backend answers
 * through CustomCallback: some keys ask for data and get a "0:"-prefixed string back, and others
 * announce sub-dialogs (188, 125, 245, 130, 190), which are built from the passed data. When
 * "BearbeitungBeendet" arrives, the action recorded beforehand decides whether Done is raised, so
 * the action must be set before the button is pressed. The text members 62, 63, 66 and 98 work as
 * a shared in/out channel: callers write request codes or inputs into them, and results are read
 * back from them after the call.
 */
using Caliburn.Micro;
using DatabaseWrapper;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Input;
using DatabaseNative;
using System.Xml.Serialization;
using System.Threading;
using ProfiCash.Views.HbciAdmin;

namespace ProfiCash.ViewModels.HbciAdmin.Dialoge
{
    /// <summary>
    /// Each operation is a synchronous round trip. Members are set, a button is pressed, and
    /// results are then read from members or from fields that CustomCallback filled while the call
    /// ran.
    /// </summary>
    public class DLG119 : BackendViewModel
    {
        // Static Variables
        static int DLGNUM = 119;

        // Enums
        public enum BearbeitenStatus
        {
            /// <summary>
            /// Read is the default and is used for list and display calls. Write is set while a
            /// change, delete or save is running. Back means HbciParameterBerabeiten returned
            /// without a close. Closed is set by the completion handler once editing has ended.
            /// </summary>
            Read = 0,
            Write,
            Back,
            Closed,
        };
        private enum DLG119ACTION
        {
            /// <summary>
            /// The BearbeitungBeendet handler switches on this value. Neuanlage never raises Done,
            /// Bearbeiten raises it only when Bearbeitung is Back, and every other value raises it.
            /// </summary>
            Aktualisieren = 0,
            Bearbeiten,
            AliasVerwaltung,
            PinVerarbeitung,
            Kartenleser,
            TanGenerator,
            Sicherheitsmedium,
            Neuanlage,
            NeuanlageEpilog
        };

        private enum DLG190ACTION
        {
            /// <summary>
            /// BEARBEITEN turns each value into the text of the bearbeiten button. In the
            /// open_dlg_190 callback, only Anzeigen, Neu and Speichern2 create a DLG190. Anzeigen
            /// and Speichern2 share the button text "anzeigen"; they differ only in what the
            /// callback does with DLG190.
            /// </summary>
            Liste = 0,
            Anzeigen,
            Aendern,
            Speichern,
            Speichern2,
            Neu,
            NeuEpilog,
            Loeschen,
            TanVerfahren,
            TanMedien,
            Einreichungsfristen,
        };

        // Members
        private DLG190ACTION dlg190Action;
        /// <summary>
        /// Both action fields are read later, inside CustomCallback, so each must be set before the
        /// CallBackend call it governs. Until they are assigned, they hold the zero values Liste
        /// and Aktualisieren.
        /// </summary>
        private DLG119ACTION dlg119Action;

        /// <summary>
        /// Raised only through done(), either from the completion handler or from the close
        /// handlers of the sub-dialogs.
        /// </summary>
        public event EventHandler Done;

        /// <summary>
        /// Changed by BEARBEITEN, by HbciParameterBerabeiten and by the completion handler.
        /// HbciParameterBerabeiten reads it back to find out whether editing ended during its own
        /// call.
        /// </summary>
        public BearbeitenStatus Bearbeitung { get; set; } = BearbeitenStatus.Read;

        // Member fuer die Unterdialoge
        private DLG125 dlg_125;
        /// <summary>
        /// Assigned when the backend sends open_dlg_125. TanMedien clears it first, so a null
        /// result means no dialog 125 was built during that call.
        /// </summary>
        public DLG125 DLG_125
        {
            get { return dlg_125; }
            set { Set(ref dlg_125, value); }
        }

        private DLG130 dlg_130;
        /// <summary>
        /// Assigned when the backend sends open_dlg_130. The callback reads its parameters and then
        /// ends it at once.
        /// </summary>
        public DLG130 DLG_130
        {
            get { return dlg_130; }
            set { Set(ref dlg_130, value); }
        }

        private DLG188 dlg_188;
        /// <summary>
        /// Assigned when the backend sends open_dlg_188. TanVerfahren clears it first, so null
        /// afterwards means the dialog was not built.
        /// </summary>
        public DLG188 DLG_188
        {
            get { return dlg_188; }
            set { Set(ref dlg_188, value); }
        }

        /// <summary>
        /// A plain field with no change notification. It is set only by the open_dlg_245 callback
        /// and is returned by EinreichungsfristenStart.
        /// </summary>
        public EinreichungsfristenViewModel DLG_245;

        private DLG190 dlg_190;
        /// <summary>
        /// Set only by the open_dlg_190 callback, and only for the Anzeigen, Neu and Speichern2
        /// actions. HbciNeu reuses it while isAlive() reports true.
        /// </summary>
        public DLG190 DLG_190
        {
            get { return dlg_190; }
            set { Set(ref dlg_190, value); }
        }

        // Callback-Felder
        private HbciParameter hbciParameter;
        /// <summary>
        /// Stored by SK_IMPORT(ChipcardEntry), or by CHIP_IMPORT when cmd is "save". It is handed
        /// to the backend, serialised with AsString, when the backend asks for HbciBvbSatzNeu.
        /// </summary>
        private ChipcardEntry  chipcardEntry;
        /// <summary>
        /// Set to "read" or "save" by the import methods, or to the caller's value by CHIP_IMPORT.
        /// It is returned when the backend asks for HbciBvbSatzCommand.
        /// </summary>
        public string HbciBvbSatzCommand { get; set; }

        /// <summary>
        /// The file name and its id are sent to the backend together, joined by a semicolon, when
        /// it asks for hbci_sk_auswaehlen.
        /// </summary>
        private string sichDatFilename;
        private string sichDatId;

        /// <summary>
        /// Holds the raw data of the last HbciBvbSatzListe callback, without parsing.
        /// </summary>
        public string HbciBvbSatzListe { get; set; }

        // Felder für Aliasverwaltung
        public int Min { get; set; }
        /// <summary>
        /// Parsed from text members 62 and 63 after the alias or PIN pre-query. Any value that is
        /// not numeric becomes 0.
        /// </summary>
        public int Max { get; set; }

        /// <summary>
        /// False after construction. It is set to true, together with its parameter string, only by
        /// the ZwangsPinAenderung callback and is never reset in this class.
        /// </summary>
        public bool ZwangsPinAenderung { get; set; }
        public string ZwangsPinAenderungParameter { get; set; }

        // DLG_OK
        public CaptionMember DLG_OK { get; } = new CaptionMember() { Id = 1 };

        // DLG_CANCEL
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember() { Id = 2 };

        // DLG119_LISTBUTTON_HBCI_ID
        public EditSListMember DLG_119_LISTBUTTON_HBCI_ID { get; } = new EditSListMember() { Id = 5 };

        /// <summary>
        /// Needs hbciParameter set with a numeric bank code. Int32.Parse throws on null or
        /// non-digits, and leading zeros are lost, so "012" gives 12.
        /// </summary>
        public int getHbciBlz()
        {
            return Int32.Parse(hbciParameter?.Bankleitzahl);
        }

        public bool hasHbciPin()
        {
            // False when no parameter set is loaded, or when its Pin is null or empty.
            return !string.IsNullOrEmpty(hbciParameter?.Pin);
        }

        // DLG_119_TEXT_BLZ
        public IntMember DLG_119_TEXT_BLZ { get; } = new IntMember() { Id = 43 };

        // DLG_119_TEXT_SICH_MEDIUM
        public StringMember DLG_119_TEXT_SICH_MEDIUM { get; } = new StringMember() { Id = 47 };

        // DLG119_TEXT_64
        public CaptionMember DLG_119_TEXT_64 { get; } = new CaptionMember() { Id = 41 };

        // DLG119_TEXT_65
        public CaptionMember DLG_119_TEXT_65 { get; } = new CaptionMember() { Id = 42 };

        // DLG119_TEXT_BENUTZER_ID
        public StringMember DLG_119_TEXT_BENUTZER_ID { get; } = new StringMember() { Id = 44 };

        // DLG119_TEXT_KUNDEN_ID
        public StringMember DLG_119_TEXT_KUNDEN_ID { get; } = new StringMember() { Id = 45 };

        // DLG119_PUSHBUTTON_BEARBEITEN
        public CaptionMember DLG_119_PUSHBUTTON_BEARBEITEN { get; } = new CaptionMember() { Id = 6  };

        // DLG119_PUSHBUTTON_HELP
        public CaptionMember DLG_119_PUSHBUTTON_HELP { get; } = new CaptionMember() { Id = 3, Default="" };

        // DLG119_EDIT_HSD_PFAD
        public StringMember DLG_119_EDIT_HSD_PFAD { get; } = new StringMember() { Id = 8 };

        // DLG119_PUSHBUTTON_HSD_PFAD
        public CaptionMember DLG_119_PUSHBUTTON_HSD_PFAD { get; } = new CaptionMember() { Id = 9, Default="" };

        // DLG119_PUSHBUTTON_AKTUALISIEREN
        public CaptionMember DLG_119_PUSHBUTTON_AKTUALISIEREN { get; } = new CaptionMember() { Id = 10, Default="" };

        // DLG119_PUSHBUTTON_FRD
        public CaptionMember DLG_119_PUSHBUTTON_FRD { get; } = new CaptionMember() { Id = 11, Default="" };

        // DLG119_PUSHBUTTON_PRO
        public CaptionMember DLG_119_PUSHBUTTON_PRO { get; } = new CaptionMember() { Id = 12, Default="" }; 

        // DLG119_PUSHBUTTON_SK_ERSTELLEN
        public CaptionMember DLG_119_PUSHBUTTON_SK_ERSTELLEN { get; } = new CaptionMember() { Id = 14, Default="" };

        // DLG119_PUSHBUTTON_ALIAS_VERWALTEN
        public CaptionMember DLG_119_PUSHBUTTON_ALIAS_VERWALTEN { get; } = new CaptionMember() { Id = 15, Default="" };

        // DLG119_PUSHBUTTON_UPK_AENDERN
        public CaptionMember DLG_119_PUSHBUTTON_UPK_AENDERN { get; } = new CaptionMember() { Id = 16, Default="" };

        // DLG119_PUSHBUTTON_UPK_SPERREN
        public CaptionMember DLG_119_PUSHBUTTON_UPK_SPERREN { get; } = new CaptionMember() { Id = 17, Default="" };

        // DLG119_PUSHBUTTON_PASS_AENDERN
        public CaptionMember DLG_119_PUSHBUTTON_PASS_AENDERN { get; } = new CaptionMember() { Id = 18, Default="" };

        // DLG119_PUSHBUTTON_T_ANFORDERN
        public CaptionMember DLG_119_PUSHBUTTON_T_ANFORDERN { get; } = new CaptionMember() { Id = 19, Default="" };

        // DLG119_PUSHBUTTON_T_FREISCHALT
        public CaptionMember DLG_119_PUSHBUTTON_T_FREISCHALT { get; } = new CaptionMember() { Id = 20, Default="" };

        // DLG119_PUSHBUTTON_SIGPASS_AENDERN
        public CaptionMember DLG_119_PUSHBUTTON_SIGPASS_AENDERN { get; } = new CaptionMember() { Id = 21, Default="" };

        // DLG119_PUSHBUTTON_T_ANZEIGEN
        public CaptionMember DLG_119_PUSHBUTTON_T_ANZEIGEN { get; } = new CaptionMember() { Id = 22, Default="" };

        // DLG119_PUSHBUTTON_T_SPERREN
        public CaptionMember DLG_119_PUSHBUTTON_T_SPERREN { get; } = new CaptionMember() { Id = 23, Default="" };

        // DLG119_PUSHBUTTON_P_ENTSPERREN
        public CaptionMember DLG_119_PUSHBUTTON_P_ENTSPERREN { get; } = new CaptionMember() { Id = 24, Default = "" };

        // DLG119_PUSHBUTTON_PROFILWECHSEL
        public CaptionMember DLG_119_PUSHBUTTON_PROFILWECHSEL { get; } = new CaptionMember() { Id = 25, Default="" };

        // DLG119_PUSHBUTTON_TG_AN_UMMELDEN
        public CaptionMember DLG_119_PUSHBUTTON_TG_AN_UMMELDEN { get; } = new CaptionMember() { Id = 26, Default="" };

        // DLG119_PUSHBUTTON_TG_SYN
        public CaptionMember DLG_119_PUSHBUTTON_TG_SYN { get; } = new CaptionMember() { Id = 27, Default="" };

        // DLG119_PUSHBUTTON_SK_IMPORT
        public CaptionMember DLG_119_PUSHBUTTON_SK_IMPORT { get; } = new CaptionMember() { Id = 29, Default="" };

        // DLG119_PUSHBUTTON_TP_PIN_AENDERN
        public CaptionMember DLG_119_PUSHBUTTON_TP_PIN_AENDERN { get; } = new CaptionMember() { Id = 30, Default="" };

        // DLG119_PUSHBUTTON_CHIP_IMPORT
        public CaptionMember DLG_119_PUSHBUTTON_CHIP_IMPORT { get; } = new CaptionMember() { Id = 31, Default="" };

        /// <summary>
        /// The Id 32 matches the button number pressed by FBZ_SETZEN.
        /// </summary>
        public CaptionMember DLG_119_PUSHBUTTON_FBZ_SETZEN { get; } = new CaptionMember() { Id = 32, Default="" };

        // DLG119_RADIOBUTTON_PCSC
        public CheckbuttonMember DLG_119_RADIOBUTTON_PCSC { get; } = new CheckbuttonMember() { Id = 35 };

        // DLG119_RADIOBUTTON_CTAPI
        public CheckbuttonMember DLG_119_RADIOBUTTON_CTAPI { get; } = new CheckbuttonMember() { Id = 36 };

        // DLG119_LISTBUTTON_READER
        public SListMember DLG_119_LISTBUTTON_READER { get; } = new SListMember() { Id = 38 };

        // DLG119_CHECKBOX_CHIPTAN
        public CheckbuttonMember DLG_119_CHECKBOX_CHIPTAN { get; } = new CheckbuttonMember() { Id = 39 };

        //ergänzende constBezeichner
        // DLG119_TEXT_HSD_PFAD or DLG_119_TEXT_77
        public StringMember DLG_119_TEXT_77 { get; } = new StringMember() { Id = 7 };

        //ergänzende constBezeichner
        // DLG119_TEXT_ZUGANGS_ADRESSE or DLG_119_TEXT_107
        public StringMember DLG_119_TEXT_107 { get; } = new StringMember() { Id = 34 };

        //ergänzende constBezeichner
        // DLG119_TEXT_HBCI_ID or DLG_119_TEXT_98
        public StringMember DLG_119_TEXT_98 { get; } = new StringMember() { Id = 37 };

        //ergänzende constBezeichner
        // DLG119_TEXT_66
        public StringMember DLG_119_TEXT_66 { get; } = new StringMember() { Id = 46 };

        //ergänzende constBezeichner
        // DLG119_TEXT_62
        public StringMember DLG_119_TEXT_62 { get; } = new StringMember() { Id = 4 };

        //ergänzende constBezeichner
        // DLG119_TEXT_63
        public StringMember DLG_119_TEXT_63 { get; } = new StringMember() { Id = 40 };

        /// <summary>
        /// Loads the member values first and then registers the callback, so the backend can reach
        /// CustomCallback on every later call.
        /// </summary>
        public DLG119() : base("DLG119")
        {
            InitFromModel();

            RegisterCustomCallback(CustomCallback);

            ZwangsPinAenderung = false;
        }

        public void Start()
        {
            // Delegates to CREATE, whose backend call presses no button.
            CREATE();
        }

        public void Beenden()
        {
            // Presses button 2, the same Id as DLG_CANCEL. Unlike speichern, it does not call
            // Close on this view model.
            CallBackend(
                DLGNUM,
                (db, win) => db.dlg_button(win, 2), // Abbrechen 
                "");
        }

        /// <summary>
        /// Presses button 1, the same Id as DLG_OK, and then closes this view model.
        /// </summary>
        private void speichern()
        {
            CallBackend(
                DLGNUM,
                (db, win) => db.dlg_button(win, 1), // OK
                "");

            Close();
        }

        /// <summary>
        /// The entry is kept only for "save"; for any other command the previously stored entry
        /// stays. The Sicherheitsmedium action makes completion raise Done.
        /// </summary>
        public void CHIP_IMPORT( string cmd = "", ChipcardEntry chipcardEntry = null)      // SK_IMPORT-Wrapper
        {
            HbciBvbSatzCommand = cmd;
            if( "save" == cmd)
            {
                this.chipcardEntry = chipcardEntry;
            }
            dlg119Action = DLG119ACTION.Sicherheitsmedium;  // Key Import ist für alle Medium gültig
            CallBackend( DLGNUM,
                (db, win) => db.dlg_button( win, 31),   // "chip_import_button"
                "");
        }

        public void SK_ERSTELLEN()
        {
            dlg119Action = DLG119ACTION.Sicherheitsmedium;
            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, 14),    // "sk_erstellen_button" 24.1.2017 (Vorbereitung)
                "");
        }

        /// <summary>
        /// Stores the entry for the HbciBvbSatzNeu callback and marks the command as "save" before
        /// the shared import call.
        /// </summary>
        public void SK_IMPORT( ChipcardEntry chipcardEntry = null)
        {
            HbciBvbSatzCommand = "save";
            this.chipcardEntry = chipcardEntry;
            // Called without arguments, C# picks the parameterless private overload because it
            // needs no optional defaults, so this line does not call itself again.
            SK_IMPORT();
        }

        /// <summary>
        /// Sicherheitsdatei importieren
        /// </summary>
        public void SK_IMPORT(string filename="", string sichDatId = "")
        {
            // Filename and id are kept for the hbci_sk_auswaehlen callback, which asks for them
            // during the import button call.
            HbciBvbSatzCommand = "read";        // die Datei einlesen
            this.sichDatFilename = filename;
            this.sichDatId = sichDatId;
            SK_IMPORT();
        }

        private void SK_IMPORT()
        {
            // Every import path ends here. It sets Sicherheitsmedium so that completion raises
            // Done, then presses button 29.
            dlg119Action = DLG119ACTION.Sicherheitsmedium;
            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, 29),    // "hsd_import_button"
                "");
        }


        /// <summary>
        /// Writes the directory into the path edit member before pressing button 9, then returns
        /// the button call's result unchanged. This method does not set an action of its own.
        /// </summary>
        public int HsdPfadSpeichern( string dir)
        {
            int rc = 0;
            DLG_119_EDIT_HSD_PFAD.Value = dir;

            CallBackend(DLGNUM,
                         (db, win) => rc = db.dlg_button(win, 9),    // "pfad_setzen_button"
                          "");
            return rc;
        }

        /// <summary>
        /// Confirms with OK and closes through speichern. It always returns 0.
        /// </summary>
        public int KartenleserSpeichern()
        {
            speichern();
            return 0;
        }


        /// <summary>
        /// Handles PropertyChanged for both card-reader radio buttons. Only a change to
        /// Checked=true is handled; unchecking returns false. Setting the other button's Checked to
        /// false can trigger this handler again, but that call returns false at once, so it does
        /// not loop. The backend button pressed is the sender's own Id, 35 or 36. Any sender that
        /// is not a CheckbuttonMember makes the cast throw.
        /// </summary>
        public new bool RADIOBUTTON(object sender, PropertyChangedEventArgs e)
        {

            var cbm = (CheckbuttonMember)sender;
            if (e.PropertyName == nameof(cbm.Checked) && cbm.Checked)
            {
                if (DLG_119_RADIOBUTTON_CTAPI != cbm)
                {
                    DLG_119_RADIOBUTTON_CTAPI.Checked = false;
                }

                if (DLG_119_RADIOBUTTON_PCSC != cbm)
                {
                    DLG_119_RADIOBUTTON_PCSC.Checked = false;
                }

                dlg119Action = DLG119ACTION.Kartenleser;

                CallBackend(DLGNUM,
                    (db, win) => db.dlg_button(win, cbm.Id),
                    "");

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Uses the Kartenleser action so that completion raises Done, then presses the ChipTAN
        /// checkbox button 39.
        /// </summary>
        public void CHECKBOX_CHIPTAN()
        {
            dlg119Action = DLG119ACTION.Kartenleser;

            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, 39),  // CHECKBOX_CHIPTAN
                "");
        }

        /// <summary>
        /// Neu-Dialog über DLG190 starten
        /// </summary>
        /// <param name="hp"></param>
        /// <returns></returns>
        public bool HbciNeu(HbciParameter hp)
        {
            // The parameter is stored first, because the backend may ask for it while the dialog
            // opens.
            hbciParameter = hp;

            // A new DLG190 is requested only when none exists or the current one is no longer
            // alive. BEARBEITEN(Neu) expects the open_dlg_190 callback to assign DLG_190 before it
            // returns; otherwise the NeuAnlage and SetHbciMedium calls below have no object to
            // use.
            if (DLG_190 == null || !DLG_190.isAlive())
            {
                BEARBEITEN(DLG190ACTION.Neu);
                DLG_190.NeuAnlage();
            }

            DLG_190.SetHbciMedium( hp);
            return true;
        }

        /// <summary>
        /// Uses the NeuanlageEpilog action, so completion raises Done. The Neuanlage action does
        /// not raise it.
        /// </summary>
        public bool HbciNeuEpilog(HbciParameter hp)
        {
            hbciParameter = hp;
            BEARBEITEN(DLG190ACTION.NeuEpilog);
            return true;
        }

        /// <summary>
        /// Returns the entries that the backend placed in the HBCI id list during the "liste" call.
        /// </summary>
        public IEnumerable<string> Liste()
        {
            BEARBEITEN(DLG190ACTION.Liste);
            return DLG_119_LISTBUTTON_HBCI_ID.AsEnumerable;
        }

        /// <summary>
        /// Selects the id and presses button 5 to load it, then asks for display. The open_dlg_190
        /// callback replaces hbciParameter with the values from DLG190. If no dialog was built, the
        /// earlier value is returned.
        /// </summary>
        public HbciParameter Anzeigen(string HbciId)
        {
            DLG_119_LISTBUTTON_HBCI_ID.SelectedItem = HbciId;
            LISTBUTTON_HBCI_ID();
            BEARBEITEN(DLG190ACTION.Anzeigen);
            return hbciParameter;
        }

        /// <summary>
        /// Same sequence as Anzeigen, but the open_dlg_190 callback passes the given parameters to
        /// DLG190.SaveHbciParameter and keeps its result.
        /// </summary>
        public HbciParameter Speichern2(HbciParameter hbciparameter)
        {
            hbciParameter = hbciparameter;
            DLG_119_LISTBUTTON_HBCI_ID.SelectedItem = hbciParameter.HbciId;
            LISTBUTTON_HBCI_ID();
            BEARBEITEN(DLG190ACTION.Speichern2);
            return hbciParameter;
        }
        
        public void AendernDurchfuehren(HbciParameter hbciParameter)
        {
            HbciParameterBerabeiten(hbciParameter, DLG190ACTION.Aendern);
        }

        public void LoeschenDurchfuehren(HbciParameter hbciParameter)
        {
            HbciParameterBerabeiten(hbciParameter, DLG190ACTION.Loeschen);
        }

        /// <summary>
        /// Copies the parameters into the shared text members and runs the change or delete. The
        /// Pin goes into member 77, the access address into 107, the id into 98, the bank code into
        /// 66, the user id into 62 and the customer id into 63.
        /// </summary>
        private void HbciParameterBerabeiten( HbciParameter hbciParameter, DLG190ACTION action)
        {
            this.hbciParameter = hbciParameter;
            dlg190Action = action;

            DLG_119_TEXT_77.Value = hbciParameter.Pin;
            DLG_119_TEXT_107.Value = hbciParameter.ZugangsAdresse;
            DLG_119_TEXT_98.Value = hbciParameter.HbciId;
            DLG_119_TEXT_66.Value = hbciParameter.Bankleitzahl;
            DLG_119_TEXT_62.Value = hbciParameter.Benutzerkennung;
            DLG_119_TEXT_63.Value = hbciParameter.KundenId;

            Bearbeitung = BearbeitenStatus.Write;
            BEARBEITEN(dlg190Action);
            // Closed here means the completion handler ran during the BEARBEITEN call. Done is
            // raised directly, and Back is not set, so no save follows.
            if (Bearbeitung == BearbeitenStatus.Closed)
            {
                done();
                return;
            }
            // Back tells a later BearbeitungBeendet to save through HbciParameterSpeichern and
            // raise Done. That save sets Bearbeitung away from Back, and the handler then sets
            // Closed, so the completion of the save itself does not save again.
            Bearbeitung = BearbeitenStatus.Back;
        }

        /// <summary>
        /// Fills the same members as HbciParameterBerabeiten, then runs the "speichern" step. It is
        /// called only from the completion handler.
        /// </summary>
        private void HbciParameterSpeichern(HbciParameter hbciParameter)
        {
            this.hbciParameter = hbciParameter;

            DLG_119_TEXT_77.Value = hbciParameter.Pin;
            DLG_119_TEXT_107.Value = hbciParameter.ZugangsAdresse;
            DLG_119_TEXT_98.Value = hbciParameter.HbciId;
            DLG_119_TEXT_66.Value = hbciParameter.Bankleitzahl;
            DLG_119_TEXT_62.Value = hbciParameter.Benutzerkennung;
            DLG_119_TEXT_63.Value = hbciParameter.KundenId;

            Bearbeitung = BearbeitenStatus.Write;
            BEARBEITEN(DLG190ACTION.Speichern);
        }


        #region Aktualisieren,  TAN-,PIN-Prozess

        public void Aktualisieren()
        {
            BENUTZERDATEN_AKTUALISIEREN();
        }

        public void Statusprotokoll()
        {
            STATUSPROTOKOLL_HOLEN();
        }

        // Alias verwalten

        public bool AliasVerwaltenEinleiten()
        {
            // The request text in member 62 tells the backend to fetch the alias limits. On
            // success the backend leaves the limits in 62 and 63. For example, "3" and "20" give
            // Min 3 and Max 20, and any text that is not numeric gives 0.
            DLG_119_TEXT_62.Value = "ALIASMIN ALIASMAX GET";
            DLG_119_TEXT_63.Value = "";
            if ( ALIAS_VERWALTEN())
            {
                // überschreibe die Felder mit Min und Max
                this.Min = int.TryParse(DLG_119_TEXT_62.Value, out int val) ? val : 0;
                this.Max = int.TryParse(DLG_119_TEXT_63.Value, out val) ? val : 0;
                return true;
            }

            return false;
        }

        public bool AliasVerwaltenDurchfuehren( string neuerAlias)
        {
            // This marker value turns the call into a delete. Any other value is sent as the new
            // alias with "ALIAS CHANGE".
            if("__ALIAS_DELETE__".Equals(neuerAlias))
            {
                DLG_119_TEXT_62.Value = "ALIAS DELETE";
                DLG_119_TEXT_63.Value = "";
            }
            else
            {
                DLG_119_TEXT_62.Value = "ALIAS CHANGE";
                DLG_119_TEXT_63.Value = neuerAlias;
            }
            return ALIAS_VERWALTEN();
        }


        // neue PIN

        /// <summary>
        /// PIN ändern Vorabfrage
        /// </summary>
        /// <returns> true wenn ok </returns>
        public bool PinAendernEinleiten()
        {
            // No action is set here, so completion follows whatever action was recorded last. If
            // the backend leaves the request text in member 62 unparsed, Min and Max both become 0
            // and the method returns false.
            DLG_119_TEXT_62.Value = "PINMIN und PINMAX holen";
            PASS_AENDERN();
            this.Min = int.TryParse(DLG_119_TEXT_62.Value, out int val) ? val : 0;
            this.Max = int.TryParse(DLG_119_TEXT_63.Value, out val) ? val : 0;

            return Max > 0;
        }

        /// <summary>
        /// PIN ändern 
        /// </summary>
        /// <param name="neuePin"></param>
        /// <param name="altePin"></param>
        /// <returns></returns>
        public int PinAendernDurchfuehren(string neuePin, string altePin)
        {
            
            // The new PIN goes into member 62 and the old PIN into member 63. The method always
            // returns 0, whatever the backend result.
            DLG_119_TEXT_62.Value = neuePin;
            DLG_119_TEXT_63.Value = altePin;
            this.dlg119Action = DLG119ACTION.PinVerarbeitung;       // ungutes Workaround um in die richtige Nachbereitung einzulaufen
            PASS_AENDERN();

            return 0;
        }

        /// <summary>
        /// für Wegfall TAN-Liste oder Chipkarte PIN sperren
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public int PinSperren(string value=null, string value2 = null)
        {
            // Both arguments are ignored. The PinVerarbeitung action makes completion raise Done.
            this.dlg119Action = DLG119ACTION.PinVerarbeitung; 
            UPK_SPERREN();
            return 0;
        }

        /// <summary>
        /// PIN-Sperre auf; für jetzt einfach die API-TAN-Sperre aufheben. Beim nächsten Sync wird dann die PIN zurückgesetzt.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public int PinSperreAufheben( string value=null, string value2 = null)
        {
            // Both arguments are ignored, as in PinSperren. This presses button 24 under the
            // PinVerarbeitung action.
            this.dlg119Action = DLG119ACTION.PinVerarbeitung;
            P_ENTSPERREN();
            return 0;
        }

        /// <summary>
        /// TAN-Generator synchronisieren Vorabfrage "TAN-Gen-Synch."
        /// </summary>
        /// <returns></returns>
        public int TanGeneratorSynchronisierenEinleiten()
        {
            // Passes the synchronise button's Id, 27, so the same pre-query code serves both TAN
            // generator operations.
            return TanGeneratorAbfrage( DLG_119_PUSHBUTTON_TG_SYN.Id);
        }

        /// <summary>
        /// TAN-Generator an- und ummelden Vorabfrage "TAN-Gen.An-u.Ummelden"
        /// </summary>
        /// <returns></returns>
        public int TanGeneratorUmmeldenEinleiten()
        {
            // Passes the register and re-register button's Id, 26, to the shared pre-query.
            return TanGeneratorAbfrage( DLG_119_PUSHBUTTON_TG_AN_UMMELDEN.Id);
        }

        /// <summary>
        /// TAN-Generator Vorabfrage der Kartennummer und Kartenfolgenummer
        /// </summary>
        /// <param name="tgId"></param>
        /// <returns>-1 für Abbruch, 0 für an- und umelden, 1 für synchronisieren bei Kartennummer, 2 synch. ohne Karte nr, 3 synch. mit Karte nr</returns>
        public int TanGeneratorAbfrage(int tgId)
        {
            // Writes "Abfrage" into member 62 and reads the answer from members 62 and 63. If
            // "Abfrage" is still there, the result is -1. Otherwise it depends on which members
            // are null: both null gives 0, only 62 set gives 1, only 63 set gives 2, and both set
            // gives 3. An empty string counts as set.
            int rc = 0;
            this.dlg119Action = DLG119ACTION.TanGenerator;
            DLG_119_TEXT_62.Value = "Abfrage";
            CallBackend( DLGNUM,
                (db, win) => db.dlg_button( win, tgId),  // "tangen_ausmumeld_button"
                        "");

            if( "Abfrage".Equals( DLG_119_TEXT_62.Value))
            {
                rc = -1;
            }
            else if(DLG_119_TEXT_62.Value == null && DLG_119_TEXT_63.Value == null) 
            {
                rc = 0;
            }
            else if(DLG_119_TEXT_62.Value != null && DLG_119_TEXT_63.Value == null)
            {
                rc = 1;
            }
            else if(DLG_119_TEXT_62.Value == null && DLG_119_TEXT_63.Value != null)
            {
                rc = 2;
            }
            else if(DLG_119_TEXT_62.Value != null && DLG_119_TEXT_63.Value != null)
            {
                rc = 3;
            }
            return rc;
        }

        /// <summary>
        /// TAN-Generator Synchronisieren
        /// </summary>
        /// <param name="kartenummer"></param>
        /// <param name="kartenfolgenummer"></param>
        /// <param name="atc"></param>
        /// <param name="tan"></param>
        /// <returns></returns>
        public int TanGeneratorSynchronisierenDurchfuehren(string kartenummer, string kartenfolgenummer, string atc, string tan)
        {
            return TanGeneratorAktionDurchfuehren( DLG_119_PUSHBUTTON_TG_SYN.Id, kartenummer, kartenfolgenummer, atc, tan);
        }

        /// <summary>
        /// TAN-Generator An- und Ummelden
        /// </summary>
        /// <param name="kartenummer"></param>
        /// <param name="kartenfolgenummer"></param>
        /// <param name="atc"></param>
        /// <param name="tan"></param>
        /// <returns></returns>
        public int TanGeneratorUmmeldenDurchfuehren(string kartenummer, string kartenfolgenummer, string atc, string tan)
        {
            return TanGeneratorAktionDurchfuehren( DLG_119_PUSHBUTTON_TG_AN_UMMELDEN.Id, kartenummer, kartenfolgenummer, atc, tan);
        }

        public int TanGeneratorAktionDurchfuehren(int tgId, string kartenummer, string kartenfolgenummer, string atc, string tan)
        {
            // Null and empty inputs both become "", so the backend never receives null in members
            // 62, 63, 66 or 98. The method always returns 0.
            this.dlg119Action = DLG119ACTION.TanGenerator;
            // INPUT
            DLG_119_TEXT_62.Value = (kartenummer == null || "".Equals(kartenummer)) ? "" : kartenummer;
            DLG_119_TEXT_63.Value = (kartenfolgenummer == null || "".Equals(kartenfolgenummer)) ? "" : kartenfolgenummer;
            DLG_119_TEXT_66.Value = (atc == null || "".Equals(atc)) ? "" : atc;
            DLG_119_TEXT_98.Value = (tan == null || "".Equals(tan)) ? "" : tan;

            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, tgId), // "tangennr_button" 
                        "");

            return 0;
        }


        /// <summary>
        /// Helper zur Abfrage eines HSD Pfad von aussen
        /// </summary>
        /// <returns></returns>
        public string HsdPfad()
        {
            // Returns the path as it stands in the edit member, including one set by
            // HsdPfadSpeichern.
            return DLG_119_EDIT_HSD_PFAD.Value;
        }

        public DLG188 TanVerfahren()
        {
            // The dialog is cleared before the call, so a null return means the backend did not
            // open dialog 188, or building it threw a DlgCreateException that the callback
            // swallowed.
            this.DLG_188 = null;
            BEARBEITEN(DLG190ACTION.TanVerfahren);
            return DLG_188;
        }

        public DLG125 TanMedien()
        {
            // Same pattern as TanVerfahren, for dialog 125.
            this.DLG_125 = null;
            BEARBEITEN(DLG190ACTION.TanMedien);
            return DLG_125;
        }

        public EinreichungsfristenViewModel EinreichungsfristenStart()
        {
            // Returns whatever DLG_245 holds after the call. The field is not cleared beforehand.
            BEARBEITEN(DLG190ACTION.Einreichungsfristen);
            return DLG_245;
        }

        public bool EinreichungsfristenClose()
        {
            // Returns true when no dialog 245 exists; otherwise it returns that dialog's own
            // result for ending.
            return DLG_245?.EinreichungsfristenBeenden() ?? true;
        }


        #endregion

        #region Interne DLG-Methoden
        private void CREATE()
        {
            // Runs one backend call with an empty action. This is the first round trip that Start
            // performs.
            CallBackend(DLGNUM, (db, win) => { });
        }

        private void LISTBUTTON_HBCI_ID()
        {
            // Presses button 5 to load the entry selected in the HBCI id list. No action is set
            // here.
            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, 5),     // "hbci_id_select"
                "");
        }

        private void BEARBEITEN(DLG190ACTION dlg190Action)
        {
            // Every editing request records Bearbeiten unless the switch below replaces it. Only
            // Neu and NeuEpilog replace it.
            dlg119Action = DLG119ACTION.Bearbeiten;
            this.dlg190Action = dlg190Action;

            // The button text tells the backend which operation button 6 should run. TanVerfahren,
            // TanMedien and Einreichungsfristen leave Bearbeitung unchanged.
            switch (dlg190Action)
            {
                case DLG190ACTION.Liste:
                    Bearbeitung = BearbeitenStatus.Read;
                    DLG_119_PUSHBUTTON_BEARBEITEN.Value = "liste";
                    break;

                case DLG190ACTION.Anzeigen:
                case DLG190ACTION.Speichern2:
                    Bearbeitung = BearbeitenStatus.Read;
                    DLG_119_PUSHBUTTON_BEARBEITEN.Value = "anzeigen";
                    break;

                case DLG190ACTION.Aendern:
                    Bearbeitung = BearbeitenStatus.Write;
                    DLG_119_PUSHBUTTON_BEARBEITEN.Value = "aendern";
                    break;

                case DLG190ACTION.Loeschen:
                    Bearbeitung = BearbeitenStatus.Write;
                    DLG_119_PUSHBUTTON_BEARBEITEN.Value = "loeschen";
                    break;

                case DLG190ACTION.Speichern:
                    Bearbeitung = BearbeitenStatus.Write;
                    DLG_119_PUSHBUTTON_BEARBEITEN.Value = "speichern";
                    break;

                case DLG190ACTION.TanVerfahren:
                    DLG_119_PUSHBUTTON_BEARBEITEN.Value = "tanverfahren";
                    break;

                case DLG190ACTION.TanMedien:
                    DLG_119_PUSHBUTTON_BEARBEITEN.Value = "tanmedien";
                    break;

                case DLG190ACTION.Einreichungsfristen:
                    DLG_119_PUSHBUTTON_BEARBEITEN.Value = "einreichungsfristen";
                    break;

                case DLG190ACTION.Neu:
                    dlg119Action = DLG119ACTION.Neuanlage;
                    DLG_119_PUSHBUTTON_BEARBEITEN.Value = "neuanlage";
                    break;

                case DLG190ACTION.NeuEpilog:
                    dlg119Action = DLG119ACTION.NeuanlageEpilog;
                    DLG_119_PUSHBUTTON_BEARBEITEN.Value = "neuanlage_epilog";
                    break;
            }

            // Dialog starten
            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, 6), // bearbeiten_button
                "");
        }


        /// <summary>
        /// Lets callers set the parameters that the hbci_id and hbci_parameter_speichern callbacks
        /// return, without starting a backend call.
        /// </summary>
        public void SetHbciParameter(HbciParameter hbciParameter)
        {
            this.hbciParameter = hbciParameter;
        }

        private void BENUTZERDATEN_AKTUALISIEREN()
        {
            // The Aktualisieren action makes completion raise Done.
            dlg119Action = DLG119ACTION.Aktualisieren;

            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, 10),    // "benutzerdaten_aktualisieren_button"
                        "");
        }

        /// <summary>
        /// bei ChipTAN PIN   -> API-PIN
        /// bei SM/TAN PIN    -> API-PIN 
        /// bei AppTAN PIN    -> Pin beim Server -> Erschwerter Mehrkanalhandshake
        /// bei iTAN Liste    -> UPK 
        /// bei China iTAN    -> PIN
        /// </summary>
        public void TP_PIN_AENDERN()
        {
            // Presses the same button 18 as PASS_AENDERN. Neither method sets an action, so the
            // caller's recorded action governs completion.
            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, 18),    // gleiche Funktion wie PASS_AENDERN, "pass_aendern_button" 
                        "");
        }

        /// <summary>
        /// legt die PIN für die Bannk fest.
        /// dabei wird das pass_aendern_button verwendet wird
        /// </summary>
        public void PASS_AENDERN()
        {
            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, 18),    // "pass_aendern_button"
                "");
        }

        /// <summary>
        /// UPK ändern
        /// </summary>
        public void UPK_AENDERN()
        {
            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, 16),    // "upk_aendern_button"  24.1.2017 (Vorbereitung)
                        "");
        }

        /// <summary>
        /// UPK sperren
        /// </summary>
        public void UPK_SPERREN()
        {
            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, 17),    // "upk_sperren_button"
                        "");
        }

        public void PROFILWECHSEL()
        {
            // Uses the CallBackend overload without the trailing string argument, as FBZ_SETZEN
            // and P_ENTSPERREN do.
            CallBackend(DLGNUM,
                (db, win) => { db.dlg_button(win, 25); } // profilwechsel_button
                );
        }

        public void FBZ_SETZEN()
        {
            CallBackend(DLGNUM,
                (db, win) => { db.dlg_button(win, 32); } // Fuehrungsziffernzaehler setzen "fbz_setzen_button"
                );
        }

        private void P_ENTSPERREN()
        {
            CallBackend(DLGNUM,
                (db, win) => { db.dlg_button(win, 24); } // PIN entsperren
                );
        }

        private void STATUSPROTOKOLL_HOLEN()
        {
            // Shares the Aktualisieren action with the user-data refresh, so completion raises
            // Done in the same way.
            dlg119Action = DLG119ACTION.Aktualisieren;

            CallBackend(DLGNUM,
                (db, win) => db.dlg_button(win, 12),    // Statusprotokoll holen "statusprotokoll_holen_button"
                        "");
        }

        

        private bool ALIAS_VERWALTEN()
        {
            // The lambda captures rc, so the button result is available after CallBackend returns.
            // Any non-zero result counts as success.
            int rc = 0;
            this.dlg119Action = DLG119ACTION.AliasVerwaltung;

            CallBackend(DLGNUM,
                (db, win) => rc = db.dlg_button(win, 15),   // alias_verwalten_button
                        "");
            return (rc != 0) ? true : false;
        }

        #endregion

        #region Callbacks
        /// <summary>
        /// Handles every string key sent by the backend. Keys that request data return "0:"
        /// followed by the value. Notification keys fall through to the plain "0:" at the end, and
        /// so do unknown keys, after an error box is shown.
        /// </summary>
        private string CustomCallback(string s, string data)
        {
            
            switch (s)
            {
                case "BearbeitungBeendet":
                    // The queued handler reads dlg119Action and Bearbeitung when it runs, not when
                    // the callback arrived. Any action set in between decides the outcome.
                    InvokeDelayed(() =>
                    {
                        switch (dlg119Action)
                        {
                            case DLG119ACTION.Bearbeiten:
                                // Back is set by HbciParameterBerabeiten after its change or
                                // delete call. Only in that state is the edit saved and Done
                                // raised. In every case the state ends as Closed.
                                if (Bearbeitung == BearbeitenStatus.Back)
                                {
                                    HbciParameterSpeichern(this.hbciParameter);
                                    done();
                                }
                                Bearbeitung = BearbeitenStatus.Closed;
                                break;

                            case DLG119ACTION.Aktualisieren:
                                done();
                                break;

                            case DLG119ACTION.AliasVerwaltung:
                                done();
                                break;

                            case DLG119ACTION.TanGenerator:
                                done();
                                break;

                            case DLG119ACTION.PinVerarbeitung:
                                done();
                                break;

                            case DLG119ACTION.Kartenleser:
                                var leser = DLG_119_LISTBUTTON_READER;
                                done();
                                break;

                            case DLG119ACTION.Sicherheitsmedium:
                                done();
                                break;

                            // No Done here. HbciNeu is still running and goes on to use DLG_190
                            // itself.
                            case DLG119ACTION.Neuanlage:
                                break;

                            case DLG119ACTION.NeuanlageEpilog:
                                done();
                                break;

                            default:
                                // Reached only for a value outside the nine named actions.
                                showErrorMessage("CustomCallback BearbeitungBeendet ohne DLG119ACTION");
                                break;
                        }
                    });
                    break;

                case "CardReaderList":
                    try
                    {
                        var listButton = DLG_119_LISTBUTTON_READER;
                    }
                    catch (DlgCreateException e)
                    {
                    }
                    break;
                // The Closed handler raises Done when the dialog ends. If creation throws
                // DlgCreateException, DLG_188 keeps its earlier value, which is null after
                // TanVerfahren.
                case "open_dlg_188":
                    try
                    {
                        DLG_188 = new DLG188(data);
                        DLG_188.Closed += DLG_188_Closed;
                        var bd = DLG_188;
                    }
                    catch (DlgCreateException e)
                    {
                    }
                    break;
                
                case "open_dlg_125":
                    try
                    {
                        // As with dialog 188, the Closed handler raises Done. A DlgCreateException
                        // during creation leaves DLG_125 unchanged.
                        DLG_125 = new DLG125(data);
                        DLG_125.Closed += DLG_125_Closed;
                        var dlg125 = DLG_125;
                    }
                    catch (DlgCreateException e)
                    {
                    }
                    break;

                case "open_dlg_245":
                    try
                    {
                        // Built through the factory method instead of a constructor. No Closed
                        // handler is attached here.
                        DLG_245 = EinreichungsfristenViewModel.EinreichungsfristenDialog(data); 
                    }
                    catch (DlgCreateException e)
                    {
                    }
                    break;

                case "open_dlg_130":
                    try
                    {
                        DLG_130 = new DLG130(data);
                        var DLG130hbciparameter = DLG_130.GetHbciParameter();
                        // Dialog wird nicht angezeigt und direkt zurückgesetzt
                        // das Ergebnis wurde gelesen und wird nicht mehr benötigt
                        DLG_130.BEENDEN();
                    }
                    catch (DlgCreateException e)
                    {
                    }
                    break;

                case "open_dlg_190":
                    try
                    {
                        // This relies on BEARBEITEN having set dlg190Action before its button
                        // call. For any action other than the three listed, no dialog is created.
                        switch (dlg190Action)
                        {
                            case DLG190ACTION.Anzeigen:
                                DLG_190 = new DLG190(data);
                                hbciParameter = DLG_190.GetHbciParameter();
                                // Newlines in the security-medium text become spaces, so "A\nB" is
                                // stored as "A B".
                                hbciParameter.TextSicherheitsMedium = DLG_119_TEXT_SICH_MEDIUM.Value.Replace("\n", " ");
                                break;

                            case DLG190ACTION.Neu:
                                DLG_190 = new DLG190(data);
                                break;

                            case DLG190ACTION.Speichern2:
                                DLG_190 = new DLG190(data);
                                hbciParameter = DLG_190.SaveHbciParameter(hbciParameter);
                                break;
                            }
                    }
                    catch (DlgCreateException e)
                    {
                    }
                    break;

                case "open_nav":
                    DataTransferViewModel.OpenNav( "hbci");
                    break;

                case "open_datatransfer_viewmodel":
                    DataTransferViewModel.OpenDatatransfer( this, data);
                    break;

                case "get_window_handle":
                    // The window handle is returned after the usual "0:" status prefix.
                    return $"0:{WindowMessageHandler.HwndHandle}";

                case "hbci_sk_auswaehlen":
                    // For example, file "x.dat" and id "7" give "0:x.dat;7". If nothing was set,
                    // both parts are empty.
                    return $"0:{sichDatFilename};{sichDatId}";

                case "HbciBvbSatzNeu":
                    // Needs chipcardEntry stored beforehand by SK_IMPORT(entry) or
                    // CHIP_IMPORT("save"), because AsString is called on it directly.
                    return $"0:{chipcardEntry.AsString()}";

                case "HbciBvbSatzCommand":
                    return $"0:{HbciBvbSatzCommand}";

                case "HbciBvbSatzListe":
                    HbciBvbSatzListe = data;
                    break;

                case "hbci_parameter_speichern":
                    // Seven fields are separated by semicolons in this order: the medium as an
                    // integer, HBCI id, bank code, user id, customer id, access address and PIN.
                    // Needs hbciParameter and its HbciMedium to be set.
                    return $"0:{(int)hbciParameter.HbciMedium.Medium};{hbciParameter.HbciId};{hbciParameter.Bankleitzahl};{hbciParameter.Benutzerkennung};{hbciParameter.KundenId};{hbciParameter.ZugangsAdresse};{hbciParameter.Pin}";

                case "hbci_id":  // hbci id bereitstellen
                    return $"0:{hbciParameter.HbciId}";

                case "ZwangsPinAenderung":  // zwangspin aendern
                    // The flag and its data are only stored here; callers read ZwangsPinAenderung
                    // after their backend call.
                    this.ZwangsPinAenderung = true;
                    this.ZwangsPinAenderungParameter = data;
                    break;

                default:
                    showErrorMessage($"Unbekannter CustomCallback:{s}");
                    break;
            }

            // Notifications and unknown keys both return this status with an empty value.
            return "0:";
        }

        /// <summary>
        /// Each close handler raises Done when its sub-dialog ends.
        /// </summary>
        private void DLG_190_Closed(object sender, EventArgs e)
        {
            var closedDlg = DLG_190;
            done();
        }

        private void DLG_188_Closed(object sender, EventArgs e)
        {
            var closedDlg = DLG_188;
            done();
        }

        private void DLG_125_Closed(object sender, EventArgs e)
        {
            var closedDlg = DLG_125;
            done();
        }

        /// <summary>
        /// Checking for null lets Done be raised safely even when no handler is subscribed.
        /// </summary>
        private void done()
        {
            if (Done != null)
            {
                Done(this, new EventArgs());
            }
        }

        private void showErrorMessage( string msg)
        {
            // The main window view model is looked up through the IoC container each time, so
            // errors can be shown without holding a reference.
            var mainWindow = IoC.Get<IMainWindowViewModel>();

            mainWindow.ShowMessageBox(msg,
                                                "DLG119.cs - Fehler",
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Error,
                                                MessageBoxResult.OK);
        }

        #endregion

        /// <summary>
        /// The semaphore starts with no free slot and allows at most one, so a waiter blocks until
        /// SetSignalOk releases it.
        /// </summary>
        private SemaphoreSlim signal = new SemaphoreSlim(0, 1);
        private TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

        public void SetSignalOk()
        {
            // With a maximum count of 1, a second Release before any Wait throws
            // SemaphoreFullException.
            signal.Release();
        }
    }
}
