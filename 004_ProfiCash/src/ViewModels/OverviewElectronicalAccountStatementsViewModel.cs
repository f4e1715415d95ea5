/*
 * Drives backend dialog 227, an overview of electronic account statements for a chosen account,
 * with each control exposed as a member whose Id is its backend control number. InitFromModel
 * creates the dialog and registers a callback that passes every backend request to
 * DataTransferViewModel.OpenNavAndDatatransfer. Changing the account selection, fetching
 * statements and the overview button each press a backend button by Id. The folder command, by
 * contrast, only sets the path member locally through the main window's folder browser.
 */
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IOverviewElectronicalAccountStatementsViewModel))]
    public class OverviewElectronicalAccountStatementsViewModel : BackendViewModel, IOverviewElectronicalAccountStatementsViewModel
    {
        #region Members
        public CaptionMember WIN_227_OK { get; } = new CaptionMember { Id = 1, Default = string.Empty };
        public StringMember WIN_227_TEXT_55 { get; } = new StringMember { Id = 3 };
        public SListMember WIN_227_LISTBUTTON_KONTO { get; } = new SListMember { Id = 4 };
        public TableMember WIN_227_CUSTOM_TABLE { get; } = new TableMember { Id = 5, MultiSelect = false };
        public CaptionMember WIN_227_GROUPBOX_TABLE { get; } = new CaptionMember { Id = 6, Default = string.Empty };
        public CaptionMember WIN_227_GROUPBOX_67 { get; } = new CaptionMember { Id = 7, Default = string.Empty };
        public CaptionMember WIN_227_PUSHBUTTON_ABHOLEN { get; } = new CaptionMember { Id = 8, Default = string.Empty };
        public StringMember WIN_227_EDIT_PFAD { get; } = new StringMember { Id = 9 };
        public CaptionMember WIN_227_PUSHBUTTON_PFAD { get; } = new CaptionMember { Id = 10, Default = string.Empty };
        public CaptionMember WIN_227_GROUPBOX_54 { get; } = new CaptionMember { Id = 11, Default = string.Empty };
        public StringMember WIN_227_TEXT_59 { get; } = new StringMember { Id = 12 };
        public StringMember WIN_227_TEXT_BLZ { get; } = new StringMember { Id = 13 };
        public StringMember WIN_227_TEXT_KTONR { get; } = new StringMember { Id = 14 };
        public StringMember WIN_227_TEXT_60 { get; } = new StringMember { Id = 15 };
        #endregion Members

        #region Constructor
        /// <summary>
        /// Both handlers are attached in the constructor, so they are active before InitFromModel
        /// creates the dialog.
        /// </summary>
        public OverviewElectronicalAccountStatementsViewModel() : base(Captions.OverviewElectronicalAccountStatements_TITLE)
        {
            WIN_227_LISTBUTTON_KONTO.PropertyChanged += Account_Changed;
            WIN_227_CUSTOM_TABLE.ColumnInfoAdded += ColumnInfoAdded;
        }
        #endregion Constructor

        #region Methods
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            CreateDialog();
            RegisterCustomCallback(CustomCallback);
            // Headers are overwritten only after the dialog exists and only when the table has at
            // least six columns. With fewer columns, all backend headers are kept, and columns
            // beyond the sixth are never renamed.
            if (WIN_227_CUSTOM_TABLE.Columns.Count >= 6)
            {
                WIN_227_CUSTOM_TABLE.Columns[0].Header =
                    Captions.OverviewElectronicalAccountStatements_AUSZUG_NR;
                WIN_227_CUSTOM_TABLE.Columns[1].Header =
                    Captions.OverviewElectronicalAccountStatements_JAHR;
                WIN_227_CUSTOM_TABLE.Columns[2].Header =
                    Captions.OverviewElectronicalAccountStatements_ERSTELLDATUM;
                WIN_227_CUSTOM_TABLE.Columns[3].Header =
                    Captions.OverviewElectronicalAccountStatements_ERSTELLART;
                WIN_227_CUSTOM_TABLE.Columns[4].Header =
                    Captions.OverviewElectronicalAccountStatements_ABHOLUNG_MOEGLICH;
                WIN_227_CUSTOM_TABLE.Columns[5].Header =
                    Captions.OverviewElectronicalAccountStatements_STATUS_QUITTIERUNG;
            }
        }

        /// <summary>
        /// Column 0 gets a left-aligned header and column 2 a date mask; all other columns keep the
        /// settings the table produced.
        /// </summary>
        private void ColumnInfoAdded(object sender, GenericTableMember.ColumnInfoAddedEventArgs e)
        {
            if (e.ColumnNumber == 0)
            {
                e.NewColumnInfo.HorizontalHeaderContentAlignment = HorizontalAlignment.Left;
            }
            if (e.ColumnNumber == 2)
            {
                e.NewColumnInfo.MaskType = MaskType.DateTimeAdvancingCaret;
                e.NewColumnInfo.Mask = FormatStrings.DateMask;
            }
        }

        /// <summary>
        /// Every backend request, whatever its name, goes to the shared data-transfer handler, and
        /// its returned string is passed back unchanged.
        /// </summary>
        private string CustomCallback(string s, string data)
            => DataTransferViewModel.OpenNavAndDatatransfer(this, s, data);

        private void Account_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                // Only SelectedItem changes press button 4, which is the Id of the account list
                // member itself.
                CallBackend(DIALOG_NUMBER, (db, win) => db.dlg_button(win, 4));
            }
        }

        private void CreateDialog()
        {
            CallBackend(DIALOG_NUMBER, (db, win) => { });
        }
        #endregion Methods

        #region PressButtons
        private void PressBackendButton(int buttonId)
        {
            CallBackend(DIALOG_NUMBER, (db, win) => db.dlg_button(win, buttonId));
        }
        #endregion PressButtons

        #region Commands
        /// <summary>
        /// Dialog number used by every CallBackend call in this class, not only by the commands.
        /// </summary>
        private const int DIALOG_NUMBER = 227;
        private ICommand pickUpCommand;

        public ICommand PickUpCommand
        {
            get
            {
                // Button 8 is the Id of the ABHOLEN member, whose Enabled state gates the command;
                // GetOverviewCommand likewise presses 1, the Id of the OK member.
                return pickUpCommand ?? (pickUpCommand = new DelegateCommand(() => PressBackendButton(8),
                        () => WIN_227_PUSHBUTTON_ABHOLEN.Enabled));
            }
        }
        private ICommand getOverviewCommand;

        public ICommand GetOverviewCommand
        {
            get
            {
                return getOverviewCommand ?? (getOverviewCommand = new DelegateCommand(() => PressBackendButton(1),
                        () => WIN_227_OK.Enabled));
            }
        }

        private ICommand openFolderCommand;

        public ICommand OpenFolderCommand
        {
            get
            {
                // Created without a CanExecute delegate, so the folder command stays available
                // whatever the backend enables.
                return openFolderCommand ?? (openFolderCommand = new DelegateCommand(ShowFolderDialog));
            }
        }
        #endregion Commands

        #region ShowFolderDialog

        private void ShowFolderDialog()
        {
            var folderName =
                ShowFolderBrowserDialog(WIN_227_EDIT_PFAD.Value,
                    Captions.OverviewElectronicalAccountStatements_FOLDER_BROWSE_DLG_TEXT);
            // The browser starts at the current path; a null or empty result leaves the path
            // member unchanged.
            if (!string.IsNullOrEmpty(folderName))
            {
                WIN_227_EDIT_PFAD.Value = folderName;
            }
        }

        private string ShowFolderBrowserDialog(string startPath, string description)
        {
            var mainWindow = IoC.Get<IMainWindowViewModel>();
            // Returns null when no main window view model can be resolved, and the caller then
            // treats this the same as an empty selection.
            if (mainWindow != null)
            {
                return mainWindow.ShowFolderBrowserDialog(startPath, description);
            }

            return null;
        }
        #endregion ShowFolderDialog
    }
}
