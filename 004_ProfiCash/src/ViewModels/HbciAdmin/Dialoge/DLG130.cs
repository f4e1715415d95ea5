/*
 * Wraps backend dialog 130 as a view model whose members mirror the dialog's controls by Id. The
 * constructor opens the dialog in the backend with the given data. GetHbciParameter reads the
 * current field values into an HbciParameter, and ChangeHbciParameter writes new values back.
 * Writing back ends the dialog in one of two ways: it presses the change button when any compared
 * field differed, or the cancel button when none did, and then closes the view model.
 */
using ProfiCash.ViewModels.Base;
namespace ProfiCash.ViewModels.HbciAdmin.Dialoge
{
    public class DLG130 : BackendViewModel
    {
        //===============================================================================
        // members
        //===============================================================================
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember() { Id = 2 };
        /// <summary>
        /// Ids are the backend control numbers handed to dlg_button; DLG_CANCEL (2) and
        /// DLG_130_PUSHBUTTON_AENDERN (1) are the two buttons that end the dialog.
        /// </summary>
        public CaptionMember DLG_130_PUSHBUTTON_AENDERN { get; } = new CaptionMember() { Id = 1 };
        public StringMember DLG_130_TEXT_HBCI { get; } = new StringMember() { Id = 3 };
        public StringMember DLG_130_EDIT_HBCI_ID { get; } = new StringMember() { Id = 4 };
        public StringMember DLG_130_TEXT_BLZ { get; } = new StringMember() { Id = 5 };
        public StringMember DLG_130_EDIT_BLZ { get; } = new StringMember() { Id = 6 };
        public StringMember DLG_130_TEXT_BENUTZER { get; } = new StringMember() { Id = 7 };
        public StringMember DLG_130_EDIT_BENUTZER { get; } = new StringMember() { Id = 8 };
        public StringMember DLG_130_TEXT_KUNDENID { get; } = new StringMember() { Id = 9 };
        public StringMember DLG_130_EDIT_KUNDEN_ID { get; } = new StringMember() { Id = 10 };
        public StringMember DLG_130_TEXT { get; } = new StringMember() { Id = 11 };

        //===============================================================================
        // constructor
        //===============================================================================
        public DLG130(string data) : base("DLG 130")
        {
            // Model initialisation runs first, then the backend call for dialog 130 with the
            // caller's data.
            InitFromModel("");

            CREATE(data);
        }


        //===============================================================================
        // public functions
        //===============================================================================
        public HbciParameter GetHbciParameter()
        {
            // A fresh parameter object is built on each call, so later edits to it do not touch
            // the dialog fields; the plain text member DLG_130_TEXT, not an edit field, supplies
            // ZugangsAdresse.
            HbciParameter result = new HbciParameter(2);

            result.HbciId = DLG_130_EDIT_HBCI_ID.Value;
            result.Bankleitzahl = DLG_130_EDIT_BLZ.Value;
            result.Benutzerkennung = DLG_130_EDIT_BENUTZER.Value;
            result.KundenId = DLG_130_EDIT_KUNDEN_ID.Value;
            result.ZugangsAdresse = DLG_130_TEXT.Value;

            return result;
        }

        public bool ChangeHbciParameter(HbciParameter hbciParameter)
        {
            bool changed = false;

            // Only these four fields are compared and written, while ZugangsAdresse is neither
            // checked nor copied back. Example: if only Bankleitzahl differs, changed becomes true
            // and AENDERN runs.
            if (DLG_130_EDIT_HBCI_ID.Value != hbciParameter.HbciId)
            {
                DLG_130_EDIT_HBCI_ID.Value = hbciParameter.HbciId;
                changed = true;
            }

            if (DLG_130_EDIT_BLZ.Value != hbciParameter.Bankleitzahl)
            {
                DLG_130_EDIT_BLZ.Value = hbciParameter.Bankleitzahl;
                changed = true;
            }

            if (DLG_130_EDIT_BENUTZER.Value != hbciParameter.Benutzerkennung)
            {
                DLG_130_EDIT_BENUTZER.Value = hbciParameter.Benutzerkennung;
                changed = true;
            }

            if (DLG_130_EDIT_KUNDEN_ID.Value != hbciParameter.KundenId)
            {
                DLG_130_EDIT_KUNDEN_ID.Value = hbciParameter.KundenId;
                changed = true;
            }

            // Either branch sends exactly one button to the backend and then closes the view
            // model, so the dialog is finished after this call.
            if( changed == true)
            {
                AENDERN();
            }
            else
            {
                BEENDEN();
            }

            // The result is true in every case; whether values changed shows only in which button
            // was sent.
            return true;
        }

        //===============================================================================
        // private functions
        //===============================================================================
        private void CREATE(string data)
        {
            CallBackend(130, (db, win) => { }, data);
        }

        private void AENDERN()
        {
            // Sends the change button's Id (1) to backend dialog 130 before closing.
            CallBackend(130, (db, win) => { db.dlg_button(win, DLG_130_PUSHBUTTON_AENDERN.Id); });
            Close();
        }

        public void BEENDEN()
        {
            CallBackend(130, (db, win) => { db.dlg_button(win, DLG_CANCEL.Id); });
            Close();
        }

    }
}
