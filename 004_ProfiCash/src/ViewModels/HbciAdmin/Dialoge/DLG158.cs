using System;

using DatabaseNative; // Dies ist die Schnittstelle DL
using ProfiCash.ViewModels.Base;
using Caliburn.Micro;


namespace ProfiCash.ViewModels.HbciAdmin.Dialoge
{
    /// <summary>
    /// HBCI4-Benutzer-Parameter eines Benutzers
    /// </summary>
    public class DLG158 : ProfiCash.ViewModels.Base.BackendViewModel
    {
        /// <summary> //@fld LBOX_MULTIPLE
        /// Tagbezeichnung: 
        /// Listeneintrag/Array des extra id
        /// </summary>
        public SListMember DLG_158_LBOX_MULTIPLE { get; } = new SListMember { Id = 4 };
        /// <summary> //@fld TEXT_1
        /// Tagbezeichnung: 
        /// 
        /// </summary>
        public StringMember DLG_158_TEXT_1 { get; } = new StringMember { Id = 5 };
        /// <summary> //@fld TEXT_2
        /// Tagbezeichnung: 
        /// statischer Text
        /// </summary>
        public StringMember DLG_158_TEXT_2 { get; } = new StringMember { Id = 6 };
        /// <summary> //@fld TEXT_3
        /// Tagbezeichnung: 
        /// 
        /// </summary>
        public StringMember DLG_158_TEXT_3 { get; } = new StringMember { Id = 7 };
        /// <summary> //@fld TEXT_4
        /// Tagbezeichnung: 
        /// statischer Text
        /// </summary>
        public StringMember DLG_158_TEXT_4 { get; } = new StringMember { Id = 8 };
        /// <summary> //@fld TEXT_5
        /// Tagbezeichnung: 
        /// statischer Text
        /// </summary>
        public StringMember DLG_158_TEXT_5 { get; } = new StringMember { Id = 9 };
        /// <summary> //@fld CHECKBOX_DATUM_AENDERN
        /// Tagbezeichnung: 
        /// Bestätigungsfeld
        /// </summary>
        public CheckbuttonMember DLG_158_CHECKBOX_DATUM_AENDERN { get; } = new CheckbuttonMember { Id = 10 };
        /// <summary> //@fld EDIT_DATUM
        /// Tagbezeichnung: 
        /// Textfeld
        /// </summary>
        public StringMember DLG_158_EDIT_DATUM { get; } = new StringMember { Id = 11 };
        /// <summary> //@fld PUSHBUTTON_DATUM
        /// Tagbezeichnung: 
        /// Datums-Control
        /// </summary>
        public DateMember DLG_158_PUSHBUTTON_DATUM { get; } = new DateMember { Id = 12 };
        /// <summary> //@fld CHECKBOX_BANKVERWALTET
        /// Tagbezeichnung: 
        /// 
        /// </summary>
        public CheckbuttonMember DLG_158_CHECKBOX_BANKVERWALTET { get; } = new CheckbuttonMember { Id = 13 };

        /// <summary>
        /// Dialog number used to route every backend call to dialog 158.
        /// </summary>
        private static int DLGNUM = 158;
        /// <summary>
        /// Creates this instance.
        /// </summary>
        public DLG158(string data) : base("DLG158")
        {
            // Field members must be initialised before CREATE, so the backend's initial data has
            // somewhere to go.
            InitFromModel("");
            CREATE(data);
        }

        /// <summary>
        /// Die Funktion Schliessen schließt den Dialog.
        /// </summary>
        public int Close()
        {
            // Button 2 tells the backend to close but leaves this view model open. The call's
            // result is returned to the caller.
            return this.CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 2); }, "", false);
        }

        // private
        private void CREATE(string data)
        {
            // An empty action only opens the dialog in the backend and hands it the start data.
            CallBackend(DLGNUM,
                        (db, win) => { },
                        data,
                        false);
        }

        // eigene Zusatzfunktion
        /// <summary>
        /// Die Beenden-Funktion bewirkt das das Fenster geschlossen wird.
        /// </summary>
        public void BEENDEN()
        {
            // Here the backend is closed first and then the window through the base class.
            // Reversing the order would close the window before the backend had finished.
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 2); }, "", false);
            base.Close();
        }

        // Manager Function of CONTROL 4
        /// <summary>
        /// Lbox_Mediens this instance.
        /// </summary>
        public void LBOX_MEDIEN()
        {
            // Passes id 4, which belongs to DLG_158_LBOX_MULTIPLE. That control id serves as the
            // button number.
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 4); }, "", false);
        }
    }
}
