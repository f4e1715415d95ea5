/*
 * Wraps backend dialog 190 as a view model that edits one set of HBCI access settings. Each public
 * member mirrors a control through its Id, and every action goes through CallBackend with dialog
 * number 190, either pressing a control with dlg_button or reporting an edited field with
 * dlg_char. SaveHbciParameter copies an HbciParameter into the members and presses save, while
 * GetHbciParameter reads the members back into the hbciParameter field and then presses cancel.
 * The HTTP header flag is kept outside the dialog, in the configuration service under the bank
 * code and the key BlzHttpHeader, and the BPD access address comes from the bank parameter
 * service. A backend request named open_dlg_188 opens dialog 188, and closing that dialog also
 * ends this one.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm;
using ProfiCash.Common;
using ProfiCash.Interfaces.Services;
using ProfiCash.ViewModels.Base;
using Caliburn.Micro;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.ViewModels.HbciAdmin.Dialoge
{
    public class DLG190 : BackendViewModel
    {
        /// <summary>
        /// Dialog number passed as the first argument of every CallBackend call in this class.
        /// </summary>
        private static int DLGNUM = 190;

        private Logger logger;
        /// <summary>
        /// Created on first access for the runtime type and reused afterwards.
        /// </summary>
        protected Logger Logger
        {
            get { return logger ?? (logger = Logger.Get(GetType())); }
        }

        private DLG188 dlg_188;
        /// <summary>
        /// Set by CustomCallback when the backend asks for dialog 188; its Closed handler ends this
        /// dialog as well.
        /// </summary>
        public DLG188 DLG_188
        {
            get { return dlg_188; }
            set { Set(ref dlg_188, value); }
        }

        /// <summary>
        /// Each member's Id names its control in the backend dialog and is the value dlg_button and
        /// dlg_char receive; Default holds the caption text where one is given.
        /// </summary>
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember() { Id = 2 };
        public SListMember DLG_190_LISTEDIT_HBCI_ID { get; } = new SListMember() { Id = 5 };
        public StringMember DLG_190_EDIT_BLZ { get; } = new StringMember() { Id = 16 };
        public CaptionMember DLG_190_TEXT_BENUTZER_ID { get; } = new CaptionMember() { Id = 19 };
        public StringMember DLG_190_EDIT_BENUTZER_ID { get; } = new StringMember() { Id = 20 };
        public CaptionMember DLG_190_TEXT_KUNDEN_ID { get; } = new CaptionMember() { Id = 21 };
        public StringMember DLG_190_EDIT_KUNDEN_ID { get; } = new StringMember() { Id = 22 };
        public CaptionMember DLG_190_TEXT_PIN { get; } = new CaptionMember() { Id = 23 };
        public StringMember DLG_190_EDIT_PIN { get; } = new StringMember() { Id = 24 };
        public StringMember DLG_190_EDIT_ADRESSE_TCP { get; } = new StringMember() { Id = 27 };
        public CheckbuttonMember DLG_190_RADIOBUTTON_CHIPKARTE { get; } = new CheckbuttonMember() { Id = 7, Default = "_Chipkarte" };
        public CheckbuttonMember DLG_190_RADIOBUTTON_DISKETTE { get; } = new CheckbuttonMember() { Id = 8, Default = "Sicherheits_datei" };
        public CheckbuttonMember DLG_190_RADIOBUTTON_PIN_TAN { get; } = new CheckbuttonMember() { Id = 9, Default = "PIN/_TAN" };
        public CaptionMember DLG_190_PUSHBUTTON_SPEI { get; } = new CaptionMember() { Id = 1, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_HELP { get; } = new CaptionMember() { Id = 3, Default = "" };
        public CheckbuttonMember DLG_190_RADIOBUTTON_DUMMY { get; } = new CheckbuttonMember() { Id = 10 };
        public CaptionMember DLG_190_PUSHBUTTON_SECODERINFO { get; } = new CaptionMember() { Id = 11, Default = "" };
        public CheckbuttonMember DLG_190_RADIOBUTTON_OHNE_SECODER { get; } = new CheckbuttonMember() { Id = 12 };
        public CheckbuttonMember DLG_190_RADIOBUTTON_SECODER_1 { get; } = new CheckbuttonMember() { Id = 13 };
        public CaptionMember DLG_190_PUSHBUTTON_BPD_ANZEIGEN { get; } = new CaptionMember() { Id = 17, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_CUTOFF { get; } = new CaptionMember() { Id = 18, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_INTERNET { get; } = new CaptionMember() { Id = 28, Default = "" };
        public CheckbuttonMember DLG_190_CHECKBOX_UPD_AUSWERTEN { get; } = new CheckbuttonMember() { Id = 29 };
        public CheckbuttonMember DLG_190_CHECKBOX_QTG { get; } = new CheckbuttonMember() { Id = 30 };
        public CheckbuttonMember DLG_190_RADIOBUTTON_DDV { get; } = new CheckbuttonMember() { Id = 32 };
        public CheckbuttonMember DLG_190_RADIOBUTTON_RDH { get; } = new CheckbuttonMember() { Id = 33 };
        public CheckbuttonMember DLG_190_RADIOBUTTON_VERF_PT { get; } = new CheckbuttonMember() { Id = 34 };
        public CheckbuttonMember DLG_190_RADIOBUTTON_ANONYM { get; } = new CheckbuttonMember() { Id = 35 };
        public CheckbuttonMember DLG_190_RADIOBUTTON_RAH { get; } = new CheckbuttonMember() { Id = 36 };
        public CaptionMember DLG_190_PUSHBUTTON_LOE { get; } = new CaptionMember() { Id = 37, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_LEEREN { get; } = new CaptionMember() { Id = 38, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_AENDERN { get; } = new CaptionMember() { Id = 39, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_UPD_ANZEIGEN { get; } = new CaptionMember() { Id = 40, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_TAN_VF { get; } = new CaptionMember() { Id = 41, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_HKTAB { get; } = new CaptionMember() { Id = 42, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_TOP { get; } = new CaptionMember() { Id = 43, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_PREV { get; } = new CaptionMember() { Id = 44, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_NEXT { get; } = new CaptionMember() { Id = 45, Default = "" };
        public CaptionMember DLG_190_PUSHBUTTON_BOT { get; } = new CaptionMember() { Id = 46, Default = "" };
        public StringMember DLG_190_GROUPBOX_MEDIUM { get; } = new StringMember() { Id = 6 };
        public StringMember DLG_190_GROUPBOX_69 { get; } = new StringMember() { Id = 14 };
        public StringMember DLG_190_GROUPBOX_KOMMUNIKATION { get; } = new StringMember() { Id = 25 };
        public StringMember DLG_190_GROUPBOX_VERFAHREN { get; } = new StringMember() { Id = 31 };
        public StringMember DLG_190_ZUGANGSADRESSE_VERWENDUNG { get; } = new StringMember() { Id = 48 };

        public CaptionMember DLG_190_TEXT_BLZ { get; } = new CaptionMember() { Id = 15 };
        public StringMember DLG_190_TEXT_HBCI_KUERZEL { get; } = new StringMember() { Id = 4 };
        public StringMember DLG_190_TEXT_34 { get; } = new StringMember() { Id = 26 };
        public StringMember DLG_190_TEXT_58 { get; } = new StringMember() { Id = 47 };

        /// <summary>
        /// GetHbciParameter fills and returns whatever instance this field holds, so a result kept
        /// from an earlier call is changed by later reads.
        /// </summary>
        private HbciParameter hbciParameter = new HbciParameter(2);
        public HbciParameter HbciParameter
        {
            get { return hbciParameter; }
            set { Set(ref hbciParameter, value); }
        }

        public DLG190(string data) : base("DLG190")
        {
            init(data);
        }

        /// <summary>
        /// The model is initialised and CustomCallback registered before CREATE hands data to the
        /// backend.
        /// </summary>
        private void init(string data)
        {
            base.InitFromModel("");
            RegisterCustomCallback(CustomCallback);
            CREATE(data);
        }

        /// <summary>
        /// Hands data to the backend together with the dialog number; the callback body does
        /// nothing on the dialog.
        /// </summary>
        private void CREATE(string data)
        {
            CallBackend(DLGNUM,
                (db, win) =>
                {
                }, data);
        }

        /// <summary>
        /// Presses control 1, the same Id as DLG_190_PUSHBUTTON_SPEI.
        /// </summary>
        public void SPEICHERN()
        {
            CallBackend(DLGNUM,
                (db, win) =>
                {
                    db.dlg_button(win, 1); // PID_SPEICHERN
                });
        }
        /// <summary>
        /// Presses the cancel control (Id 2); used after GetHbciParameter has read its values and
        /// when dialog 188 closes.
        /// </summary>
        public void BEENDEN()
        {
            CallBackend(DLGNUM,
                (db, win) =>
                {
                    db.dlg_button(win, DLG_CANCEL.Id); // PID_ABBRECHEN
                });
        }
        /// <summary>
        /// Presses control 38 in the backend.
        /// </summary>
        private void LEEREN()
        {
            CallBackend(DLGNUM,
                (db, win) =>
                {
                    db.dlg_button(win, DLG_190_PUSHBUTTON_LEEREN.Id);
                });
        }
        /// <summary>
        /// Presses whatever control id it is given.
        /// </summary>
        private void RADIOBUTTON(int radiobuttonId)
        {
            CallBackend(DLGNUM,
                (db, win) =>
                {
                    db.dlg_button(win, radiobuttonId);
                });
        }

        /// <summary>
        /// The new bank code is stored before dlg_char reports field 16; the method then returns
        /// whatever DLG_190_EDIT_ADRESSE_TCP holds after that call, with no check that it changed.
        /// </summary>
        public string UpdateBlz(string blz)
        {
            DLG_190_EDIT_BLZ.Value = blz;
            CallBackend(DLGNUM,
                (db, win) =>
                {
                    db.dlg_char(win, DLG_190_EDIT_BLZ.Id);
                });
            return DLG_190_EDIT_ADRESSE_TCP.Value;
        }

        /// <summary>
        /// Same pattern as UpdateBlz for the HBCI id list field (Id 5), with nothing returned.
        /// </summary>
        public void UpdateHbciId(string hbciId)
        {
            DLG_190_LISTEDIT_HBCI_ID.Value = hbciId;
            CallBackend(DLGNUM,
                (db, win) =>
                {
                    db.dlg_char(win, DLG_190_LISTEDIT_HBCI_ID.Id);
                });
        }

        /// <summary>
        /// Copies the current control values into hbciParameter and completes it from configuration
        /// and bank parameters. All values are read before BEENDEN presses cancel.
        /// </summary>
        public HbciParameter GetHbciParameter()
        {
            hbciParameter.Bankleitzahl = DLG_190_EDIT_BLZ.Value;
            hbciParameter.Benutzerkennung = DLG_190_EDIT_BENUTZER_ID.Value;
            hbciParameter.HbciId = DLG_190_LISTEDIT_HBCI_ID.Value;
            hbciParameter.KundenId = DLG_190_EDIT_KUNDEN_ID.Value;
            hbciParameter.Pin = DLG_190_EDIT_PIN.Value;
            hbciParameter.TextBenutzerkennung = DLG_190_TEXT_BENUTZER_ID.Value;
            hbciParameter.TextKundenId = DLG_190_TEXT_KUNDEN_ID.Value;
            hbciParameter.AllowKundenId = DLG_190_TEXT_KUNDEN_ID.Enabled;
            hbciParameter.TextPin = DLG_190_TEXT_PIN.Value;
            hbciParameter.ZugangsAdresse = DLG_190_EDIT_ADRESSE_TCP.Value;
            hbciParameter.SecoderAllowed = DLG_190_RADIOBUTTON_SECODER_1.Visible;
            hbciParameter.SecoderChecked = DLG_190_RADIOBUTTON_SECODER_1.Checked;
            hbciParameter.EKAQuitiertung = DLG_190_CHECKBOX_QTG.Checked;
            // Stored inverted: a checked UPD box gives UpdKontenAnzeigen false. SaveHbciParameter
            // inverts it back, so a round trip keeps the value.
            hbciParameter.UpdKontenAnzeigen = !DLG_190_CHECKBOX_UPD_AUSWERTEN.Checked;
            hbciParameter.HbciMedium.ChipkarteChecked = DLG_190_RADIOBUTTON_CHIPKARTE.Checked;
            hbciParameter.HbciMedium.PinTanChecked = DLG_190_RADIOBUTTON_PIN_TAN.Checked;
            hbciParameter.HbciMedium.SicherheitsdateiChecked = DLG_190_RADIOBUTTON_DISKETTE.Checked;

            // get value from configuration file again
            IConfigurationService configurationService = IoC.Get<IConfigurationService>();
            string b = configurationService.GetValue<string>(hbciParameter.Bankleitzahl, "BlzHttpHeader");
            // True only for the exact string True, which is what SaveHbciParameter writes; a
            // missing or different value gives false.
            hbciParameter.HttpHeaderChecked = "True".Equals(b);

            IBankParameterService bankParameterService = IoC.Get<IBankParameterService>();
            // Int32.Parse throws FormatException for an empty or non-numeric bank code, and a
            // leading zero is lost in the number passed on, e.g. 0123 becomes 123.
            IKOM komAdr = bankParameterService.ReadKomAdr(Int32.Parse(hbciParameter.Bankleitzahl));
            if(komAdr != null)
            {
                // PIN/TAN picks the bank's PIN/TAN address; chip card, security file or no checked
                // medium all pick the RDH address.
                hbciParameter.ZugangsAdresseBpd = hbciParameter.HbciMedium.PinTanChecked ? komAdr.ZugangsAdressePINTAN : komAdr.ZugangsAdresseRDH;
            } else
            {
                // Without stored bank parameters the BPD address is empty rather than null.
                hbciParameter.ZugangsAdresseBpd = "";
            }
            

            // True only when the usage field holds HBU; any other value, including BPD, gives
            // false.
            hbciParameter.ZugangsadresseVerwendungChecked = DLG_190_ZUGANGSADRESSE_VERWENDUNG.Value.Equals("HBU");

            BEENDEN();

            return hbciParameter;
        }

        /// <summary>
        /// Writes the given parameter into the controls and the configuration, then saves. The
        /// hbciParameter field is not touched because the parameter shadows it, and the same object
        /// that was passed in is returned.
        /// </summary>
        public HbciParameter SaveHbciParameter(HbciParameter hbciParameter)
        {
            DLG_190_EDIT_BLZ.Value = hbciParameter.Bankleitzahl;
            DLG_190_EDIT_BENUTZER_ID.Value = hbciParameter.Benutzerkennung;
            DLG_190_LISTEDIT_HBCI_ID.Value = hbciParameter.HbciId;
            DLG_190_EDIT_KUNDEN_ID.Value = hbciParameter.KundenId;
            DLG_190_EDIT_PIN.Value = hbciParameter.Pin;
            DLG_190_TEXT_BENUTZER_ID.Value = hbciParameter.TextBenutzerkennung;
            DLG_190_TEXT_KUNDEN_ID.Value = hbciParameter.TextKundenId;
            DLG_190_TEXT_KUNDEN_ID.Enabled = hbciParameter.AllowKundenId;
            DLG_190_TEXT_PIN.Value = hbciParameter.TextPin;
            DLG_190_EDIT_ADRESSE_TCP.Value = hbciParameter.ZugangsAdresse;
            DLG_190_RADIOBUTTON_SECODER_1.Checked = hbciParameter.SecoderChecked;
            // The two Secoder buttons are always set as opposites.
            DLG_190_RADIOBUTTON_OHNE_SECODER.Checked = !hbciParameter.SecoderChecked;
            DLG_190_CHECKBOX_QTG.Checked = hbciParameter.EKAQuitiertung;
            DLG_190_CHECKBOX_UPD_AUSWERTEN.Checked = !hbciParameter.UpdKontenAnzeigen;
            String msg = hbciParameter.HttpHeaderChecked ? "True" : "False";

            IConfigurationService configurationService = IoC.Get<IConfigurationService>();
            // Stores the header flag as True or False under the bank code and BlzHttpHeader, where
            // GetHbciParameter reads it back.
            configurationService.SetValue(hbciParameter.Bankleitzahl, msg, "BlzHttpHeader");

            // Inverse of the check in GetHbciParameter: true writes HBU and false writes BPD.
            DLG_190_ZUGANGSADRESSE_VERWENDUNG.Value = hbciParameter.ZugangsadresseVerwendungChecked ? "HBU" : "BPD";

            CallBackend(DLGNUM,
                (db, win) =>
                {
                    // Presses the Secoder 1 control (Id 13) before saving, whatever SecoderChecked
                    // is.
                    db.dlg_button(win, DLG_190_RADIOBUTTON_SECODER_1.Id);    // Secoder
                });
            // The save caption gets the value WIZZARD just before control 1 is pressed.
            DLG_190_PUSHBUTTON_SPEI.Value = "WIZZARD";
            SPEICHERN();
            return hbciParameter;
        }

        /// <summary>
        /// Clears the form, then enters TEMPHBCIIDNEU as the HBCI id through dlg_char; always
        /// returns true.
        /// </summary>
        public bool NeuAnlage()
        {
            LEEREN();
            UpdateHbciId("TEMPHBCIIDNEU");
            return true;
        }

        /// <summary>
        /// Maps the medium to a radio button id: Chipkarte to 7, PinTan to 9, Sicherheitsdatei to 8
        /// and any other value to the dummy 10. Always returns true.
        /// </summary>
        public bool SetHbciMedium(HbciParameter hp)
        {
            switch (hp.HbciMedium.Medium)
            {
                case HbciMedium.MEDIUM.Chipkarte:
                    SetRadioButton(DLG_190_RADIOBUTTON_CHIPKARTE.Id);
                    break;
                case HbciMedium.MEDIUM.PinTan:
                    SetRadioButton(DLG_190_RADIOBUTTON_PIN_TAN.Id);
                    break;
                case HbciMedium.MEDIUM.Sicherheitsdatei:
                    SetRadioButton(DLG_190_RADIOBUTTON_DISKETTE.Id);
                    break;
                default:
                    SetRadioButton(DLG_190_RADIOBUTTON_DUMMY.Id);
                    break;
            }
            return true;
        }

        /// <summary>
        /// When one of the three medium buttons becomes checked, the other two are unchecked and
        /// the checked one is pressed in the backend. If unchecking raises this handler again,
        /// cbm.Checked is false and nothing more happens.
        /// </summary>
        private void DLG_190_RADIOBUTTON_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Throws InvalidCastException if the sender is not a CheckbuttonMember.
            CheckbuttonMember cbm = (CheckbuttonMember)sender;

            if (e.PropertyName == "Checked" && cbm.Checked)
            {
                if (DLG_190_RADIOBUTTON_DISKETTE != cbm) DLG_190_RADIOBUTTON_DISKETTE.Checked = false;
                if (DLG_190_RADIOBUTTON_CHIPKARTE != cbm) DLG_190_RADIOBUTTON_CHIPKARTE.Checked = false;
                if (DLG_190_RADIOBUTTON_PIN_TAN != cbm) DLG_190_RADIOBUTTON_PIN_TAN.Checked = false;

                CallBackend(DLGNUM,
                    (db, win) =>
                    {
                        db.dlg_button(win, cbm.Id);
                    });
            }

        }

        /// <summary>
        /// First resets every medium and procedure button and selects Ohne Secoder. It then checks
        /// the medium for id plus its procedure: 7 and 8 add RDH, 9 adds VERF_PT, and any other id,
        /// such as 10, checks the dummy with RDH.
        /// </summary>
        public void SetRadioButton(Int32 id)
        {
            DLG_190_RADIOBUTTON_CHIPKARTE.Checked = false;
            DLG_190_RADIOBUTTON_DISKETTE.Checked = false;
            DLG_190_RADIOBUTTON_PIN_TAN.Checked = false;
            DLG_190_RADIOBUTTON_DUMMY.Checked = false;
            DLG_190_RADIOBUTTON_DDV.Checked = false;
            DLG_190_RADIOBUTTON_RDH.Checked = false;
            DLG_190_RADIOBUTTON_VERF_PT.Checked = false;
            DLG_190_RADIOBUTTON_ANONYM.Checked = false;
            DLG_190_RADIOBUTTON_RAH.Checked = false;
            DLG_190_RADIOBUTTON_OHNE_SECODER.Checked = true;
            DLG_190_RADIOBUTTON_SECODER_1.Checked = false;

            switch (id)
            {
                case 7: // RADIOBUTTON_CHIPKARTE
                    DLG_190_RADIOBUTTON_CHIPKARTE.Checked = true;
                    DLG_190_RADIOBUTTON_RDH.Checked = true;
                    break;
                case 8: // RADIOBUTTON_DISKETTE
                    DLG_190_RADIOBUTTON_DISKETTE.Checked = true;
                    DLG_190_RADIOBUTTON_RDH.Checked = true;
                    break;
                case 9: // RADIOBUTTON_PIN_TAN
                    DLG_190_RADIOBUTTON_PIN_TAN.Checked = true;
                    DLG_190_RADIOBUTTON_VERF_PT.Checked = true;
                    break;
                default:
                    DLG_190_RADIOBUTTON_DUMMY.Checked = true;
                    DLG_190_RADIOBUTTON_RDH.Checked = true;
                    break;
            }

            CallBackend(DLGNUM,
                (db, win) =>
                {
                    // The backend is pressed with the id as given, even when the default case
                    // checked the dummy instead; for id 99 the dummy is checked locally but
                    // control 99 is pressed.
                    db.dlg_button(win, id);
                });
        }

        /// <summary>
        /// Handles named requests from the backend. open_dlg_188 opens dialog 188 later through
        /// InvokeDelayed, and every other name goes to
        /// DataTransferViewModel.OpenNavAndDatatransfer; the reply is always 0:.
        /// </summary>
        private string CustomCallback(string s, string data)
        {
            if (s == "open_dlg_188")
            {
                InvokeDelayed(
                 () =>
                 {
                     try
                     {
                         DLG_188 = new DLG188(data);
                         DLG_188.Closed += DLG_188_Closed;
                     }
                     catch (DlgCreateException e)
                     {
                         // A failed DLG188 construction is only logged, DLG_188 keeps its previous
                         // value and no Closed handler is attached, so this dialog stays open.
                         Logger.Error("Error: DLG190:CustomCallback:DLG188 DlgCreateException:" + e);
                     }

                 });
            }
            else
            {
                DataTransferViewModel.OpenNavAndDatatransfer(this, s, data);
            }
            return "0:";
        }

        /// <summary>
        /// Closing dialog 188 presses cancel in the backend and then closes this view model.
        /// </summary>
        private void DLG_188_Closed(object sender, EventArgs e)
        {
            BEENDEN();
            Close();
        }

        /// <summary>
        /// True when dlg_alive returns 0; ret also stays 0, and so gives true, if the callback has
        /// not run by the time CallBackend returns.
        /// </summary>
        public bool isAlive()
        {
            int ret = 0;
            CallBackend(DLGNUM,
                           (db, win) =>
                           {
                               ret = db.dlg_alive(win);
                           });

            return (0 == ret);
        }

    }


}
