/*
 * Mirrors backend dialog 148 into bindable members and copies their values to or from
 * CompanyManagementViewModel. The dialog holds CAMT053 evaluation, TORDEREL (MT940) file output,
 * character set choice, balance output and the SATZBESCHREIBUNG list. DatenUebertragen drives the
 * flow: it builds a short-lived instance and opens the backend dialog through InitFromModel. It
 * then either pushes the company values in and presses OK, or pulls the dialog's values out and
 * presses Cancel, and closes the dialog in both cases. The company view model is shared state: it
 * supplies the character set list and receives the copied values and the OK return code.
 */
using Caliburn.Micro;
using ProfiCash.Common.Resources;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using System.ComponentModel;

namespace ProfiCash.ViewModels.CompanyManagement.Dialoge
{
    //	TORDEREL (MT940) (FIBU-spezifisch)
    public class Dlg148_TorderelViewModel : BackendViewModel
    {
        /// <summary>
        /// Dialog number passed to every CallBackend here, both when the dialog is created and for
        /// each button press, so all calls address the same backend dialog.
        /// </summary>
        private const int DIALOG_NUMBER = 148;
        /// <summary>
        /// Source and target of every value copy, and owner of the character set list that the
        /// three radio buttons share; set once in the constructor.
        /// </summary>
        CompanyManagementViewModel companyManagementViewModel;

        public CaptionMember DLG_148_GROUPBOX_112 { get; } = new CaptionMember() { Id = 3, Default = string.Empty };      //	FIBU Import/Export
        public CheckbuttonMember DLG_148_CHECKBOX_CAMT { get; } = new CheckbuttonMember() { Id = 4 };                    //  CAMT053 Auswert.
        public CaptionMember DLG_148_PUSHBUTTON_CAMT_PFAD { get; } = new CaptionMember() { Id = 5, Default = string.Empty };   //	Button Auswahl CAMT-Splittdatei
        public StringMember DLG_148_EDIT_CAMT_PFAD { get; } = new StringMember() { Id = 6 };                             //  Edit CAMT-Split-Pfad

        public CaptionMember DLG_148_GROUPBOX_TORDEREL { get; } = new CaptionMember() { Id = 7, Default = string.Empty };                   //	TORDEREL-Format (MT940) (FIBU-spezifisch)
        public CheckbuttonMember DLG_148_CHECKBOX_DATEVMT940 { get; } = new CheckbuttonMember() { Id = 8 };                             //  TORDEREL-Format benutzen (Ex-/Import)
        public CaptionMember DLG_148_PUSHBUTTON_TORDEREL_PFAD { get; } = new CaptionMember() { Id = 9, Default = string.Empty };           //  Button Auswahl TORDEREL-Pfad
        public StringMember DLG_148_EDIT_TORDEREL_PFAD { get; } = new StringMember() { Id = 10 };                                           //	Edit TORDEREL-Pfad
        /// <summary>
        /// TEXT members are labels and are not copied in either direction; only EDIT, CHECKBOX and
        /// the TORDEREL radio members, plus the list below, take part in transfers.
        /// </summary>
        public StringMember DLG_148_TEXT_ZEICHENSATZ { get; } = new StringMember() { Id = 11 };                                          //  Anzeige MT-Zeichensatz:
        public CheckbuttonMember DLG_148_RADIOBUTTON_TORDEREL_N { get; } = new CheckbuttonMember() { Id = 12 };                             //  TORDEREL-Dateien mit laufender Nr. speichern
        public CheckbuttonMember DLG_148_RADIOBUTTON_TORDEREL_1 { get; } = new CheckbuttonMember() { Id = 13 };                             //  TORDEREL-Dateien immer in dieselbe Datei speichern
        public StringMember DLG_148_TEXT_34 { get; } = new StringMember() { Id = 14 };                                                   //  Anzeige TORDEREL-Extension:
        public StringMember DLG_148_EDIT_TORDEREL_EXT { get; } = new StringMember() { Id = 15 };                                            //	Edit TORDEREL-Extension
        public StringMember DLG_148_TEXT_97 { get; } = new StringMember() { Id = 16 };                                                   //  Anzeige TORDEREL-Dateiname:
        public StringMember DLG_148_EDIT_TORDEREL_DATEI { get; } = new StringMember() { Id = 17 };                                          //  Edit TORDEREL-Dateiname

        public CaptionMember DLG_148_GROUPBOX_ZEICHENSATZ { get; } = new CaptionMember() { Id = 18, Default = string.Empty };           //	Zeichensatz
        /// <summary>
        /// The three character set radio buttons are not copied by the transfer methods; each is
        /// tied by ListIndex to a position in the shared list assigned in the constructor.
        /// </summary>
        public CheckbuttonAsListEntryMember<string> DLG_148_RADIOBUTTON_DTAUS { get; } = new CheckbuttonAsListEntryMember<string>() { Id = 19, ListIndex = 0 };						//  DTAUS-Zeichensatz für MT-Import/export und andere Banking-Services verwenden
        public CheckbuttonAsListEntryMember<string> DLG_148_RADIOBUTTON_ASCII { get; } = new CheckbuttonAsListEntryMember<string>() { Id = 20, ListIndex = 1 };					    //  ASCII-Zeichensatz für MT-Import/Export und andere Banking-Services verwenden
        public CheckbuttonAsListEntryMember<string> DLG_148_RADIOBUTTON_ANSI { get; } = new CheckbuttonAsListEntryMember<string>() { Id = 21, ListIndex = 2 };					//  ANSI-Zeichensatz für MT-Import/Export und andere Banking-Services verwenden
        public CheckbuttonMember DLG_148_CHECKBOX_SALDENAUSGABE { get; } = new CheckbuttonMember() { Id = 22 };                          //  Saldenausgabe

        public StringMember DLG_148_EDIT_SALDENAGVZS { get; } = new StringMember() { Id = 23 };                                          //  Edit GVZ (Saldenausgabe)
        public StringMember DLG_148_EDIT_SALDENAUSGABEDATEI { get; } = new StringMember() { Id = 24 };                                   //  Edit Dateiname (Saldenausgabe)

        /// <summary>
        /// Its Id 25 is also the button id that the PropertyChanged handler presses in the backend,
        /// so changing the Id changes which backend action a selection triggers.
        /// </summary>
        public SListMember DLG_148_EDIT_SATZBESCHREIBUNG { get; } = new SListMember() { Id = 25 };   

        public Dlg148_TorderelViewModel(CompanyManagementViewModel companyManagementViewModel) : base("DLG148")
        {
            this.companyManagementViewModel = companyManagementViewModel;

            // All three radio buttons point at one collection, so their ListIndex values 0, 1 and
            // 2 refer to entries of that list; the captions below are appended in the same order.
            DLG_148_RADIOBUTTON_DTAUS.RelatedList = companyManagementViewModel.MT940ZeichenSatzAuswahlListe;
            DLG_148_RADIOBUTTON_ASCII.RelatedList = companyManagementViewModel.MT940ZeichenSatzAuswahlListe;
            DLG_148_RADIOBUTTON_ANSI.RelatedList = companyManagementViewModel.MT940ZeichenSatzAuswahlListe;

            companyManagementViewModel.MT940ZeichenSatzAuswahlListe.Add(Captions.FK_Dtaus);
            companyManagementViewModel.MT940ZeichenSatzAuswahlListe.Add(Captions.FK_Ascii);
            companyManagementViewModel.MT940ZeichenSatzAuswahlListe.Add(Captions.FK_Ansi);
        }

        public override void InitFromModel(string data = "")
        {
            base.InitFromModel();
            // Runs before the handler is attached, so the handler only reacts to list changes made
            // after this point, such as the SelectedItem set in UebertrageDatenZumBackend.
            CreateDialog(data);

            //PropertyChange des ComboBox-Wertes muss direkt an den Backend-Dialog weitergeleitet werden,
            //damit die Abhängigkeitskette des Backend-Dialogs synchronisiert werden kann.
            DLG_148_EDIT_SATZBESCHREIBUNG.PropertyChanged += DLG_148_EDIT_SATZBESCHREIBUNG_PropertyChanged;
        }

        private void CreateDialog(string data)
        {
            // The callback is empty, so only CallBackend's own handling of dialog 148 with data
            // takes effect; button presses use the same call with an empty string.
            CallBackend(DIALOG_NUMBER, (db, win) =>
            {
            }, data);
        }

        public void CancelDialog()
        {
            // Ends the backend dialog without OK; unlike SaveDialog, the return code is discarded.
            PressBackendButton((int)BackendButtons.BUTTON_CANCEL);
        }

        private int SaveDialog()
        {
            // The dlg_button result for OK goes back to DatenUebertragen, which stores it in
            // DLG_148_SAVE_RC.
            var rc = PressBackendButton((int)BackendButtons.BUTTON_OK);
            return rc;
        }

        private void UebertrageDatenAusBackend()
        {
            companyManagementViewModel.DLG_148_CHECKBOX_CAMT = this.DLG_148_CHECKBOX_CAMT.Checked;
            companyManagementViewModel.DLG_148_EDIT_CAMT_PFAD = this.DLG_148_EDIT_CAMT_PFAD.Value;
            companyManagementViewModel.DLG_148_CHECKBOX_DATEVMT940 = this.DLG_148_CHECKBOX_DATEVMT940.Checked;
            companyManagementViewModel.DLG_148_EDIT_TORDEREL_PFAD = this.DLG_148_EDIT_TORDEREL_PFAD.Value;
            companyManagementViewModel.DLG_148_RADIOBUTTON_TORDEREL_N = this.DLG_148_RADIOBUTTON_TORDEREL_N.Checked;
            companyManagementViewModel.DLG_148_RADIOBUTTON_TORDEREL_1 = this.DLG_148_RADIOBUTTON_TORDEREL_1.Checked;
            companyManagementViewModel.DLG_148_EDIT_TORDEREL_EXT = this.DLG_148_EDIT_TORDEREL_EXT.Value;
            companyManagementViewModel.DLG_148_EDIT_TORDEREL_DATEI = this.DLG_148_EDIT_TORDEREL_DATEI.Value;
            companyManagementViewModel.DLG_148_CHECKBOX_SALDENAUSGABE = this.DLG_148_CHECKBOX_SALDENAUSGABE.Checked;
            companyManagementViewModel.DLG_148_EDIT_SALDENAGVZS = this.DLG_148_EDIT_SALDENAGVZS.Value;
            companyManagementViewModel.DLG_148_EDIT_SALDENAUSGABEDATEI = this.DLG_148_EDIT_SALDENAUSGABEDATEI.Value;

            // A new collection replaces the company list, so entries from earlier transfers do not
            // remain. Items keep dialog order, and the one equal to the dialog's selection becomes
            // selected; with A, B, C and B selected the copy is A, B, C with B selected, and if
            // nothing matches the new collection's selection stays as created.
            companyManagementViewModel.DLG_148_EDIT_SATZBESCHREIBUNG = new Common.Collections.SelectableCollection<string>();
            foreach (string item in DLG_148_EDIT_SATZBESCHREIBUNG.AsEnumerable)
            {
                companyManagementViewModel.DLG_148_EDIT_SATZBESCHREIBUNG.Add(item);
                if (item.Equals(DLG_148_EDIT_SATZBESCHREIBUNG.SelectedItem))
                {
                    companyManagementViewModel.DLG_148_EDIT_SATZBESCHREIBUNG.SelectedItem = item;
                }
            }
        }

        private void UebertrageDatenZumBackend()
        {
            // Writes company values into the dialog members before SaveDialog presses OK, so the
            // backend saves what was set here.
            this.DLG_148_CHECKBOX_CAMT.Checked = companyManagementViewModel.DLG_148_CHECKBOX_CAMT;
            this.DLG_148_EDIT_CAMT_PFAD.Value = companyManagementViewModel.DLG_148_EDIT_CAMT_PFAD;
            this.DLG_148_CHECKBOX_DATEVMT940.Checked = companyManagementViewModel.DLG_148_CHECKBOX_DATEVMT940;
            this.DLG_148_EDIT_TORDEREL_PFAD.Value = companyManagementViewModel.DLG_148_EDIT_TORDEREL_PFAD;
            this.DLG_148_RADIOBUTTON_TORDEREL_N.Checked = companyManagementViewModel.DLG_148_RADIOBUTTON_TORDEREL_N;
            this.DLG_148_RADIOBUTTON_TORDEREL_1.Checked = companyManagementViewModel.DLG_148_RADIOBUTTON_TORDEREL_1;
            this.DLG_148_EDIT_TORDEREL_EXT.Value = companyManagementViewModel.DLG_148_EDIT_TORDEREL_EXT;
            this.DLG_148_EDIT_TORDEREL_DATEI.Value = companyManagementViewModel.DLG_148_EDIT_TORDEREL_DATEI;
            this.DLG_148_CHECKBOX_SALDENAUSGABE.Checked = companyManagementViewModel.DLG_148_CHECKBOX_SALDENAUSGABE;
            this.DLG_148_EDIT_SALDENAGVZS.Value = companyManagementViewModel.DLG_148_EDIT_SALDENAGVZS;
            this.DLG_148_EDIT_SALDENAUSGABEDATEI.Value = companyManagementViewModel.DLG_148_EDIT_SALDENAUSGABEDATEI;
            // Only the selection is sent, not the items. If SListMember raises PropertyChanged for
            // SelectedItem, the handler attached in InitFromModel turns this into a press of
            // button 25 before OK is pressed.
            this.DLG_148_EDIT_SATZBESCHREIBUNG.SelectedItem = companyManagementViewModel.DLG_148_EDIT_SATZBESCHREIBUNG.SelectedItem;
        }

        /// <summary>
        /// Any modus other than SPEICHERN takes the reading path. The using declaration disposes
        /// the instance when the method returns, after Close.
        /// </summary>
        public static void DatenUebertragen(CompanyManagementViewModel companyManagementViewModel, CompanyManagementViewModel.Modus modus, string data)
        {
            using Dlg148_TorderelViewModel model = new Dlg148_TorderelViewModel(companyManagementViewModel);
            model.InitFromModel(data);
            if (modus == CompanyManagementViewModel.Modus.SPEICHERN)
            {
                model.UebertrageDatenZumBackend();
                // OK is pressed only after every value has been written, so the backend saves the
                // whole set together.
                var returnValue = model.SaveDialog();
                companyManagementViewModel.DLG_148_SAVE_RC = returnValue;
            }
            else
            {
                // Values are read while the dialog is still open, before Cancel ends it.
                model.UebertrageDatenAusBackend();
                model.CancelDialog();
            }
            model.Close();
        }

        private int PressBackendButton(int buttonId)
        {
            // Stays 0 unless the callback runs and assigns the dlg_button result.
            int rc = 0;
            CallBackend(DIALOG_NUMBER, (db, win) =>
            {
                // buttonId is either a BackendButtons value or a member Id forwarded by the list
                // handler.
                rc = db.dlg_button(win, buttonId);
            }, "");
            return rc;
        }

        private void DLG_148_EDIT_SATZBESCHREIBUNG_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cast expects an SListMember; only DLG_148_EDIT_SATZBESCHREIBUNG is subscribed to
            // this handler.
            var member = (SListMember)sender;

            // Only Value and SelectedItem changes trigger a press, with the member's Id 25 as
            // button id; other property names are ignored.
            if (e.PropertyName == "Value" || e.PropertyName == "SelectedItem")
                this.PressBackendButton(member.Id);
        }
    }
}
