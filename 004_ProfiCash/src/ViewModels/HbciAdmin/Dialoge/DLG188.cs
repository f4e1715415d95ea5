/*
 * Drives backend dialog 188 from a view model with ten option buttons, text fields and a list. The
 * constructor hides all ten options, hooks them to one shared change handler and opens the dialog
 * with the given data. Checking an option unchecks the other nine and reports that option's Id to
 * the backend as a button press, giving radio-button behaviour over check-button members.
 * SPEICHERN and BEENDEN send OK or cancel and then close the view model, whereas the public Close
 * only sends button 2 to the backend.
 */
using DatabaseNative;
using ProfiCash.Models;
using ProfiCash.ViewModels.Base;
using ProfiCash.Common;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows;
namespace ProfiCash.ViewModels.HbciAdmin.Dialoge
{
    public class DLG188 : BackendViewModel
    {
        //===============================================================================
        // constructor
        //===============================================================================
        public DLG188(string data) : base("DLG188")
        {
            InitFromModel("");

            // All ten options share one handler, which identifies the clicked option through the
            // sender.
            DLG_188_RADIOBUTTON_1.PropertyChanged += DLG_188_RADIOBUTTON_PropertyChanged;
            DLG_188_RADIOBUTTON_2.PropertyChanged += DLG_188_RADIOBUTTON_PropertyChanged;
            DLG_188_RADIOBUTTON_3.PropertyChanged += DLG_188_RADIOBUTTON_PropertyChanged;
            DLG_188_RADIOBUTTON_4.PropertyChanged += DLG_188_RADIOBUTTON_PropertyChanged;
            DLG_188_RADIOBUTTON_5.PropertyChanged += DLG_188_RADIOBUTTON_PropertyChanged;
            DLG_188_RADIOBUTTON_6.PropertyChanged += DLG_188_RADIOBUTTON_PropertyChanged;
            DLG_188_RADIOBUTTON_7.PropertyChanged += DLG_188_RADIOBUTTON_PropertyChanged;
            DLG_188_RADIOBUTTON_8.PropertyChanged += DLG_188_RADIOBUTTON_PropertyChanged;
            DLG_188_RADIOBUTTON_9.PropertyChanged += DLG_188_RADIOBUTTON_PropertyChanged;
            DLG_188_RADIOBUTTON_10.PropertyChanged += DLG_188_RADIOBUTTON_PropertyChanged;

            // Every option starts hidden, and because the handler is already attached, any later
            // Checked change on them is caught.
            DLG_188_RADIOBUTTON_1.Visible = false;
            DLG_188_RADIOBUTTON_2.Visible = false;
            DLG_188_RADIOBUTTON_3.Visible = false;
            DLG_188_RADIOBUTTON_4.Visible = false;
            DLG_188_RADIOBUTTON_5.Visible = false;
            DLG_188_RADIOBUTTON_6.Visible = false;
            DLG_188_RADIOBUTTON_7.Visible = false;
            DLG_188_RADIOBUTTON_8.Visible = false;
            DLG_188_RADIOBUTTON_9.Visible = false;
            DLG_188_RADIOBUTTON_10.Visible = false;

            // The creation data is kept in a field as well as passed to CREATE.
            this.data = data;

            CREATE(data);
        }


        //===============================================================================
        // members
        //===============================================================================
        private string data;
        public CaptionMember DLG_OK { get; } = new CaptionMember() { Id = 1 };
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember() { Id = 2 };
        /// <summary>
        /// Ids 4 to 13 map to options 1 to 10 in order, and the handler forwards these Ids straight
        /// to dlg_button.
        /// </summary>
        public CheckbuttonMember DLG_188_RADIOBUTTON_1 { get; } = new CheckbuttonMember() { Id = 4 };
        public CheckbuttonMember DLG_188_RADIOBUTTON_2 { get; } = new CheckbuttonMember() { Id = 5 };
        public CheckbuttonMember DLG_188_RADIOBUTTON_3 { get; } = new CheckbuttonMember() { Id = 6 };
        public CheckbuttonMember DLG_188_RADIOBUTTON_4 { get; } = new CheckbuttonMember() { Id = 7 };
        public CheckbuttonMember DLG_188_RADIOBUTTON_5 { get; } = new CheckbuttonMember() { Id = 8 };
        public CheckbuttonMember DLG_188_RADIOBUTTON_6 { get; } = new CheckbuttonMember() { Id = 9 };
        public CheckbuttonMember DLG_188_RADIOBUTTON_7 { get; } = new CheckbuttonMember() { Id = 10 };
        public CheckbuttonMember DLG_188_RADIOBUTTON_8 { get; } = new CheckbuttonMember() { Id = 11 };
        public CheckbuttonMember DLG_188_RADIOBUTTON_9 { get; } = new CheckbuttonMember() { Id = 12 };
        public CheckbuttonMember DLG_188_RADIOBUTTON_10 { get; } = new CheckbuttonMember() { Id = 13 };
        public StringMember DLG_188_TEXT_14 { get; } = new StringMember() { Id = 14 };
        public StringMember DLG_188_EDIT_TLN { get; } = new StringMember() { Id = 15 };
        public StringMember DLG_188_EDIT_BTMED { get; } = new StringMember() { Id = 16 };
        public StringMember DLG_188_TEXT_21 { get; } = new StringMember() { Id = 17 };
        public SListMember DLG_188_LISTBUTTON_SMSKTO { get; } = new SListMember() { Id = 18 };
        public StringMember DLG_188_TEXT_INFO_TEXT { get; } = new StringMember() { Id = 19 };

        /// <summary>
        /// Dialog number used for every backend call in this class.
        /// </summary>
        private static int DLGNUM = 188;

        //===============================================================================
        // public functions
        //===============================================================================
        public int Close()
        {
            // Sends button 2, the same Id as DLG_CANCEL, and returns CallBackend's result; unlike
            // BEENDEN it does not call base.Close.
            return CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, 2); });
        }


        //===============================================================================
        // private functions
        //===============================================================================
        private void CREATE(string data)
        {
            CallBackend(DLGNUM, (db, win) => { }, data);
        }

        private void RADIOBUTTON(int number)
        {
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, number); });
        }

        public void SPEICHERN()
        {
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, DLG_OK.Id); });
            // Written as base.Close because this class declares its own Close, which would send
            // button 2 to the backend instead of closing the view model.
            base.Close();
        }
        public void BEENDEN()
        {
            CallBackend(DLGNUM, (db, win) => { db.dlg_button(win, DLG_CANCEL.Id); });
            base.Close();
        }

        private void DLG_188_RADIOBUTTON_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CheckbuttonMember checkbuttonMember = (CheckbuttonMember)sender;
            // Only changes to Checked matter; other property notifications from the same members
            // are ignored.
            if (e.PropertyName == "Checked")
            {
                // Unchecking on its own sends nothing to the backend. Any option unchecked below
                // that raises this handler again arrives with Checked false and falls out here, so
                // there is no cascade and only one backend call per click.
                if (checkbuttonMember.Checked == true)
                {
                    // The reference check keeps the clicked option checked while the other nine
                    // are cleared.
                    if (DLG_188_RADIOBUTTON_1 != checkbuttonMember) DLG_188_RADIOBUTTON_1.Checked = false;
                    if (DLG_188_RADIOBUTTON_2 != checkbuttonMember) DLG_188_RADIOBUTTON_2.Checked = false;
                    if (DLG_188_RADIOBUTTON_3 != checkbuttonMember) DLG_188_RADIOBUTTON_3.Checked = false;
                    if (DLG_188_RADIOBUTTON_4 != checkbuttonMember) DLG_188_RADIOBUTTON_4.Checked = false;
                    if (DLG_188_RADIOBUTTON_5 != checkbuttonMember) DLG_188_RADIOBUTTON_5.Checked = false;
                    if (DLG_188_RADIOBUTTON_6 != checkbuttonMember) DLG_188_RADIOBUTTON_6.Checked = false;
                    if (DLG_188_RADIOBUTTON_7 != checkbuttonMember) DLG_188_RADIOBUTTON_7.Checked = false;
                    if (DLG_188_RADIOBUTTON_8 != checkbuttonMember) DLG_188_RADIOBUTTON_8.Checked = false;
                    if (DLG_188_RADIOBUTTON_9 != checkbuttonMember) DLG_188_RADIOBUTTON_9.Checked = false;
                    if (DLG_188_RADIOBUTTON_10 != checkbuttonMember) DLG_188_RADIOBUTTON_10.Checked = false;

                    // Example: checking option 3 (Id 6) clears options 1, 2 and 4 to 10 and then
                    // sends dlg_button(win, 6).
                    RADIOBUTTON(checkbuttonMember.Id);
                }
            }
        }
    }
}
