/*
 * Presents a backend dialog as bindable members, each tied to a backend control by its Id, and
 * forwards user actions to the backend under DIALOG_NUMBER. InitFromModel must run first: it
 * creates the backend dialog and then registers the data-transfer callback. After that, every
 * change on the ID list button, the delete-all command and the OK command go through CallBackend,
 * and the window closes on cancel or when the backend accepts OK.
 */
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System.ComponentModel;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IChargeAccountViewModel), IoCInstantiationType.Transient)]
    public class ChargeAccountViewModel : BackendViewModel, IChargeAccountViewModel
    {
        private const int DIALOG_NUMBER = 185;

        private ICommand deleteAllCommand;
        /// <summary>
        /// Built lazily on first access. It presses backend button 14, the same Id as
        /// DLG_185_PUSHBUTTON_LEEREN, so it can run only while that member is enabled.
        /// </summary>
        public ICommand DeleteAllCommand => deleteAllCommand ??
                                                (deleteAllCommand =
                                                    new DelegateCommand(() => PressBackendButton(14),
                                                        () => DLG_185_PUSHBUTTON_LEEREN.Enabled));

        /// <summary>
        /// Each Id must match a backend control number; PressBackendButton(14) depends on the
        /// button member keeping Id 14.
        /// </summary>
        public CaptionMember DLG_185_GROUPBOX_18 { get; } = new CaptionMember { Id = 03, Default = string.Empty };
        public StringMember DLG_185_TEXT_6 { get; } = new StringMember { Id = 04 };
        public SListMember DLG_185_LISTBUTTON_ID { get; } = new SListMember { Id = 05 };
        public StringMember DLG_185_TEXT_8 { get; } = new StringMember { Id = 06 };
        public StringMember DLG_185_EDIT_BLZ { get; } = new StringMember { Id = 07 };
        public StringMember DLG_185_TEXT_NAMEBLZ { get; } = new StringMember { Id = 08 };
        public StringMember DLG_185_TEXT_7 { get; } = new StringMember { Id = 09 };
        public StringMember DLG_185_EDIT_KTONR { get; } = new StringMember { Id = 10 };
        public StringMember DLG_185_TEXT_NAMEABS { get; } = new StringMember { Id = 11 };
        public StringMember DLG_185_TEXT_10 { get; } = new StringMember { Id = 12 };
        public EditSListMember DLG_185_LISTEDIT_WKZ { get; } = new EditSListMember { Id = 13 };
        public CaptionMember DLG_185_PUSHBUTTON_LEEREN { get; } = new CaptionMember { Id = 14, Default = string.Empty };

        public ChargeAccountViewModel() : base(Common.Resources.Captions.Charge_Account_TITLE)
        {
            // Any property change on the list, whatever its name, sends a character event for its
            // Id (5) to the backend.
            DLG_185_LISTBUTTON_ID.PropertyChanged += ID_Changed;
        }

        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            // If CreateDialog throws, the custom callback below is never registered.
            CreateDialog(t);
            RegisterCustomCallback(CustomCallback);
        }

        /// <summary>
        /// Hands backend requests to DataTransferViewModel with this dialog as owner and returns
        /// its string result.
        /// </summary>
        private string CustomCallback(string s, string data) => DataTransferViewModel.OpenNavAndDatatransfer(this, s, data);

        private void ID_Changed(object sender, PropertyChangedEventArgs e)
        {
            var member = (SListMember)sender;

            dlg_char(member.Id);
        }

        private void CreateDialog(string t = "")
        {
            // The callback is empty; only the backend's return value is checked, and it must be 1.
            var retValue = CallBackend(DIALOG_NUMBER, (db, win) =>
            {
                //not needed
            }, t);

            if (retValue != 1)
            {
                throw new DlgCreateException(0);
            }
        }

        private int PressBackendButton(int buttonId)
        {
            // Stays 0 if the backend callback never runs.
            var returnCode = 0;
            CallBackend(DIALOG_NUMBER, (db, win) =>
            {
                returnCode = db.dlg_button(win, buttonId);
            });

            return returnCode;
        }

        protected override void ExecuteOkCommand()
        {
            var ret = 0;

            CallBackend(DIALOG_NUMBER, (db, win) =>
            {
                ret = db.dlg_button(win, 1);
            });

            // Only a result of 2 for button 1 closes the dialog; any other value keeps it open.
            if (ret == 2)
            {
                Close();
            }
        }

        protected override void ExecuteCancelCommand()
        {
            // Closes without telling the backend.
            Close();
        }

        private void dlg_char(int id)
        {
            CallBackend(DIALOG_NUMBER, (db, win) =>
            {
                db.dlg_char(win, id);
            });
        }
    }
}
