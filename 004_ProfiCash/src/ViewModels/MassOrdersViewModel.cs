/*
 * Drives backend dialog 200, the mass-orders window, by exposing its controls as members with
 * fixed ids and turning user actions into backend button presses. InitFromModel has to run first.
 * It creates the dialog, registers the custom callback and sets the table headers. After that, a
 * new selection in the sort list or the search edit presses backend button 5 or 7. The show
 * command presses button 1, and OK presses button 3 and then closes.
 */
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System.ComponentModel;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IMassOrdersViewModel), IoCInstantiationType.NewObject)]
    public class MassOrdersViewModel : BackendViewModel, IMassOrdersViewModel
    {
        public bool IsVisibleMode { get; set; }

        /// <summary>
        /// Each Id here matches the backend button number this class presses for that control: find
        /// 1, OK 3, sort 5 and search 7.
        /// </summary>
        public CaptionMember WIN_200_PUSHBUTTON_FIND { get; } = new() { Id = 1, Default = "" };

        public CaptionMember WIN_200_OK { get; } = new() { Id = 3, Default = "" };

        public StringMember WIN_200_TEXT_155 { get; } = new() { Id = 4 };

        public SListMember WIN_200_LISTBUTTON_SORT { get; } = new() { Id = 5 };

        public StringMember WIN_200_TEXT_156 { get; } = new() { Id = 6 };

        public EditSListMember WIN_200_LISTEDIT_SUCH { get; } = new() { Id = 7 };

        public CaptionMember WIN_200_PUSHBUTTON_DATUM { get; } = new() { Id = 8, Default = "" };
        public CaptionMember WIN_200_PUSHBUTTON_AKTIVIEREN { get; } = new() { Id = 9, Default = "" };
        public CaptionMember WIN_200_PUSHBUTTON_LOE { get; } = new() { Id = 10, Default = "" };

        public CaptionMember WIN_200_PUSHBUTTON_MEHR { get; } = new() { Id = 11, Default = "" };
        public CaptionMember WIN_200_PUSHBUTTON_NEU { get; } = new() { Id = 12, Default = "" };

        public CheckbuttonMember WIN_200_CHECKBOX_1 { get; } = new() { Id = 13 };

        public CaptionMember WIN_200_GROUPBOX_TABLE { get; } = new() { Id = 15, Default = "" };
        public TableMember WIN_200_CUSTOM_TABLE { get; } = new() { Id = 14 };


        private ICommand showCommand;

        /// <summary>
        /// The command is created once, on first access. It can run only while the find button is
        /// enabled, and running it presses backend button 1.
        /// </summary>
        public ICommand ShowCommand => showCommand ??= new DelegateCommand(
            () => PressBackendButton(1),
            () => WIN_200_PUSHBUTTON_FIND.Enabled);

        private readonly int DIALOG_NUMBER = 200;

        public MassOrdersViewModel()
            : base(Captions.MassOrders_TITLE_UEB)
        {
            // Each handler reacts only when SelectedItem changes and ignores every other property
            // notification.
            WIN_200_LISTBUTTON_SORT.PropertyChanged += Sort_Changed;
            WIN_200_LISTEDIT_SUCH.PropertyChanged += Such_Changed;
        }

        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();

            // CreateDialog throws if creation fails, so the callback and headers are set only for
            // a dialog that was created.
            CreateDialog(t);
            RegisterCustomCallback(CustomCallback);

            // Because CAliburn has problems with wd_table columns, have to hard-code them here
            if (WIN_200_CUSTOM_TABLE.Columns.Count >= 4)
            {
                // With fewer than four columns, the headers are left unchanged.
                WIN_200_CUSTOM_TABLE.Columns[0].Header = Captions.MassOrders_COL_ID;
                WIN_200_CUSTOM_TABLE.Columns[1].Header = Captions.MassOrders_COL_NAME;
                WIN_200_CUSTOM_TABLE.Columns[2].Header = Captions.MassOrders_COL_ZUSATZ;
                WIN_200_CUSTOM_TABLE.Columns[3].Header = Captions.MassOrders_COL_GRUPPE;
            }

        }

        /// <summary>
        /// Backend callbacks go to DataTransferViewModel, and its string result is returned to the
        /// backend.
        /// </summary>
        private string CustomCallback(string s, string data) =>
            DataTransferViewModel.OpenNavAndDatatransfer(this, s, data);

        private void Sort_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(WIN_200_LISTBUTTON_SORT.SelectedItem))
                CallBackend(DIALOG_NUMBER, (db, win) => db.dlg_button(win, 5));
        }

        private void Such_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(WIN_200_LISTEDIT_SUCH.SelectedItem))
                CallBackend(DIALOG_NUMBER, (db, win) => db.dlg_button(win, 7));
        }

        private void CreateDialog(string t = "")
        {
            // The empty action only opens the dialog with t. Any result other than 1 throws
            // DlgCreateException.
            if (CallBackend(DIALOG_NUMBER, (db, win) => { }, t) != 1)
                throw new DlgCreateException(0);
        }

        private void PressBackendButton(int buttonId)
        {
            CallBackend(DIALOG_NUMBER, (db, win) => db.dlg_button(win, buttonId));
        }

        protected override void ExecuteOkCommand()
        {
            // Button 3 is pressed before Close, so the backend handles OK while the view model is
            // still open.
            PressBackendButton(3);
            Close();
        }
        /// <summary>
        /// Cancel is always available, independent of the OK caption.
        /// </summary>
        protected override bool CanExecuteCancelCommand() => true;
        /// <summary>
        /// Cancel closes without any backend call.
        /// </summary>
        protected override void ExecuteCancelCommand() => Close();

    }

    /// <summary>
    /// Pairs a display label with its checkbox member.
    /// </summary>
    public class MassSelectionListItem
    {
        public string Label { get; set; }
        public CheckbuttonMember Member { get; set; }
    }
}
