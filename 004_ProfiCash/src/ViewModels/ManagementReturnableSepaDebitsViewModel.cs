/*
 * Presents backend dialog 235 for returnable SEPA debits as bindable members, each tagged with the
 * control Id sent to the backend. The constructor hooks account selection changes; InitFromModel
 * then opens the dialog through CreateDialog and registers CustomCallback, which hands backend
 * requests to DataTransferViewModel.OpenNavAndDatatransfer. The three commands and the account
 * handler all reach the backend through CallBackend with DIALOG_NUMBER and a dlg_button call
 * carrying a member Id.
 */
#region Using Directives

using DatabaseNative;
using DevExpress.Xpf.Docking;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

#endregion

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IManagementReturnableSepaDebitsViewModel), IoCInstantiationType.NewInstance)]
    public class ManagementReturnableSepaDebitsViewModel : BackendViewModel, IManagementReturnableSepaDebitsViewModel
    {
        #region Commands

        ICommand moreCommand;
        /// <summary>
        /// Built once and cached; executing it presses MEHR in the backend, and it can run only
        /// while that caption's Enabled flag is true.
        /// </summary>
        public ICommand MoreCommand => moreCommand ?? (moreCommand = new DelegateCommand(() => { PressBackendButton(WIN_235_PUSHBUTTON_MEHR.Id); }, () => WIN_235_PUSHBUTTON_MEHR.Enabled));

        ICommand rejectCommand;
        /// <summary>
        /// Same pattern for DSW: the press goes to the backend, and the DSW caption's Enabled flag
        /// gates it.
        /// </summary>
        public ICommand RejectCommand => rejectCommand ?? (rejectCommand = new DelegateCommand(() => { PressBackendButton(WIN_235_PUSHBUTTON_DSW.Id); }, () => WIN_235_PUSHBUTTON_DSW.Enabled));

        ICommand getOverviewCommand;
        /// <summary>
        /// Same pattern for HOLEN, gated by the HOLEN caption's Enabled flag.
        /// </summary>
        public ICommand GetOverviewCommand => getOverviewCommand ?? (getOverviewCommand = new DelegateCommand(() => { PressBackendButton(WIN_235_PUSHBUTTON_HOLEN.Id); }, () => WIN_235_PUSHBUTTON_HOLEN.Enabled));

        #endregion

        #region Widgets
        /// <summary>
        /// Ids run from 1 to 25 in declaration order and are the numbers sent to dlg_button; every
        /// CaptionMember here starts with an empty default caption.
        /// </summary>
        public StringMember WIN_235_TEXT_41 { get; } = new StringMember { Id = 1 };
        public CaptionMember WIN_235_CANCEL { get; } = new CaptionMember { Id = 2, Default = string.Empty };
        public CaptionMember WIN_235_GROUPBOX_55 { get; } = new CaptionMember { Id = 3, Default = string.Empty };
        public StringMember WIN_235_TEXT_138 { get; } = new StringMember { Id = 4 };
        public StringStorageDateMember WIN_235_EDIT_DATUMV { get; } = new StringStorageDateMember { Id = 5 };
        public CaptionMember WIN_235_PUSHBUTTON_DATUM_VON { get; } = new CaptionMember { Id = 6, Default = string.Empty };
        public StringMember WIN_235_TEXT_141 { get; } = new StringMember { Id = 7 };
        public StringStorageDateMember WIN_235_EDIT_DATUMB { get; } = new StringStorageDateMember { Id = 8 };
        public CaptionMember WIN_235_PUSHBUTTON_DATUM_BIS { get; } = new CaptionMember { Id = 9, Default = string.Empty };
        public CaptionMember WIN_235_GROUPBOX_144 { get; } = new CaptionMember { Id = 10, Default = string.Empty };
        public StringMember WIN_235_TEXT_145 { get; } = new StringMember { Id = 11 };
        public SListMember WIN_235_LISTBUTTON_KONTO { get; } = new SListMember { Id = 12 };
        /// <summary>
        /// Column titles come from a single resource string rather than being assembled here.
        /// </summary>
        public TableMember WIN_235_CUSTOM_TABLE { get; } = new TableMember { Id = 13, Headings = Captions.ManagementReturnableSepaDebits_Headings };
        public CaptionMember WIN_235_GROUPBOX_148 { get; } = new CaptionMember { Id = 14, Default = string.Empty };
        public CaptionMember WIN_235_GROUPBOX_153 { get; } = new CaptionMember { Id = 15, Default = string.Empty };
        public CaptionMember WIN_235_PUSHBUTTON_MEHR { get; } = new CaptionMember { Id = 16, Default = string.Empty };
        public CaptionMember WIN_235_PUSHBUTTON_DSW { get; } = new CaptionMember { Id = 17, Default = string.Empty };
        public StringMember WIN_235_TEXT_158 { get; } = new StringMember { Id = 18 };
        public SListMember WIN_235_LISTBUTTON_GRUND { get; } = new SListMember { Id = 19 };
        public CaptionMember WIN_235_PUSHBUTTON_HOLEN { get; } = new CaptionMember { Id = 20, Default = string.Empty };
        public StringMember WIN_235_TEXT_154 { get; } = new StringMember { Id = 21 };
        public StringMember WIN_235_TEXT_BLZ { get; } = new StringMember { Id = 22 };
        public StringMember WIN_235_TEXT_156 { get; } = new StringMember { Id = 23 };
        public StringMember WIN_235_TEXT_KTONR { get; } = new StringMember { Id = 24 };
        public StringMember WIN_235_TEXT_PREIS { get; } = new StringMember { Id = 25 };
        #endregion

        #region constructors
        public ManagementReturnableSepaDebitsViewModel() : base(Captions.ManagementReturnableSepaDebits_TITLE)
        {
            // Subscribed in the constructor, so a SelectedItem change made even before
            // InitFromModel already triggers a backend call.
            WIN_235_LISTBUTTON_KONTO.PropertyChanged += Account_Changed;
        }
        #endregion

        #region events
        /// <summary>
        /// Inits this instance.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            // CreateDialog runs before RegisterCustomCallback, so the custom callback is not yet
            // registered during that first backend call.
            base.InitFromModel();
            
            CreateDialog();

            // Register the custom callback
            RegisterCustomCallback(CustomCallback);
        }

        /// <summary>
        /// Opens navigation and data transfer for the specified function type and data.
        /// </summary>
        /// <param name="s">The function type.</param>
        /// <param name="data">The data.</param>
        private string CustomCallback(string s, string data)
        {
            // Returns whatever string OpenNavAndDatatransfer produces for function type s and its
            // data, passing this view model along.
            return DataTransferViewModel.OpenNavAndDatatransfer(this, s, data);
        }

        #endregion

        #region Methods

        private void Account_Changed(object sender, PropertyChangedEventArgs e)
        {
            // Only SelectedItem is watched; a SelectedItems change on the account list does not
            // reach the backend from here.
            if (e.PropertyName == "SelectedItem")
            {
                // Sends the account list's Id as a button press, the same call PressBackendButton
                // makes.
                CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_button(win, WIN_235_LISTBUTTON_KONTO.Id); });
            }
        }

        private void CreateDialog()
        {
            // Calls the backend for dialog 235 with an empty action, so any setup is done by
            // CallBackend itself.
            CallBackend(DIALOG_NUMBER, (db, win) => { });
        }

        private void PressBackendButton(int buttonId)
        {
            // The dlg_button result is discarded, so callers cannot see the backend's return code.
            CallBackend(DIALOG_NUMBER, (db, win) => { db.dlg_button(win, buttonId); });
        }
        #endregion

        #region Constants
        // Dialog number
        private const int DIALOG_NUMBER = 235;
        #endregion
    }
}
