/*
 * Runs backend dialog 253, which lists payment files for a chosen account and lets the user fetch
 * that list, release or delete the selected files, or move their execution date. Every command
 * goes through PressBackendButton, which checks the selection, asks for confirmation where needed,
 * registers an end-of-data-transfer handler, stores the follow-up step in the static JobAction and
 * presses the matching backend button. When the transfer ends, ReleaseHbciFile_EventReceiver
 * unregisters itself and shows either the print collection or the VOP response collection; after
 * the VOP responses it refreshes the list. Choosing an account reads bank values from the backend
 * and derives the allowed date range, the execution date and the VOP checkbox state. InitFromModel
 * has to run first, because it creates the backend dialog and registers the callback.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IReleaseHbciFileViewModel), IoCInstantiationType.NonShared)]
    public class ReleaseHbciFileViewModel : BackendViewModel, IReleaseHbciFileViewModel
    {
        #region private Fields

        private ICommand moreCommand;
        private ICommand freigebenCommand;
        private ICommand deleteCommand;
        private ICommand dateChangeCommand;
        private ICommand bestandAbholenCommand;

        private IApplicantAccountService applicantAccountService;
        private IBankService bankService;

        private IBank bank;
        private IApplicantAccount account;
        /// <summary>
        /// Bounded by MinDate and MaxDate; KontoChanged sets all three whenever the account
        /// changes.
        /// </summary>
        private DateTime executionDate;

        private string maxVorlaufzeitTooltip;

        private DateTime minDate;
        private DateTime maxDate;

        private bool dateChangeEnabled;

        /// <summary>
        /// Used as the dialog number in every backend call this view model makes.
        /// </summary>
        const int DIALOG_NUMBER = 253;

        /// <summary>
        /// These collections are injected and shown only after a data transfer has finished, as
        /// JobAction selects.
        /// </summary>
        IPrintCollection printCollection;
        IVopRespCollection vopRespCollection;
        IVopNameCollection vopNameCollection;

        #endregion private Fields

        #region ICommands

        /// <summary>
        /// Each command is created on first access and cached. Its CanExecute reads Enabled from
        /// the caption member with the same Id as the button number it presses, here 15.
        /// </summary>
        public ICommand MoreCommand
        {
            get
            {
                if (moreCommand == null)
                    moreCommand = new DelegateCommand(() => PressBackendButton(15), () => WIN_253_PUSHBUTTON_MEHR.Enabled);
                return moreCommand;
            }
        }
        public ICommand FreigebenCommand
        {
            get
            {
                if (freigebenCommand == null)
                    freigebenCommand = new DelegateCommand(() => PressBackendButton(16), () => WIN_253_PUSHBUTTON_FREIGEBEN.Enabled);
                return freigebenCommand;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                    deleteCommand = new DelegateCommand(() => PressBackendButton(22), () => WIN_253_PUSHBUTTON_LOESCHEN.Enabled);
                return deleteCommand;
            }
        }

        public ICommand DateChangeCommand
        {
            get
            {
                if (dateChangeCommand == null)
                    dateChangeCommand = new DelegateCommand(() => PressBackendButton(23), () => WIN_253_PUSHBUTTON_AENDERN.Enabled);
                return dateChangeCommand;
            }
        }

        /// <summary>
        /// Button 1 is the only button that PressBackendButton lets through without a selected row.
        /// </summary>
        public ICommand BestandAbholenCommand
        {
            get
            {
                if (bestandAbholenCommand == null)
                    bestandAbholenCommand = new DelegateCommand(() => PressBackendButton(1), () => WIN_253_OK.Enabled);
                return bestandAbholenCommand;
            }
        }

        #endregion ICommands

        #region Properties

        public IBank Bank
        {
            get => bank;
            set
            {
                Set(ref bank, value, nameof(Bank));
            }
        }

        public IApplicantAccount Account
        {
            get => account;
            set
            {
                Set(ref account, value, nameof(Account));
            }
        }

        /// <summary>
        /// Written into WIN_253_TEXT_145 just before button 23 is pressed.
        /// </summary>
        public DateTime ExecutionDate
        {
            get => executionDate;
            set
            {
                Set(ref executionDate, value, nameof(ExecutionDate));
            }
        }

        public string MaxVorlaufzeitTooltip
        {
            get => maxVorlaufzeitTooltip;
            set
            {
                Set(ref maxVorlaufzeitTooltip, value, nameof(MaxVorlaufzeitTooltip));
            }
        }

        public DateTime MinDate
        {
            get => minDate;
            set
            {
                Set(ref minDate, value, nameof(MinDate));
            }
        }

        public DateTime MaxDate
        {
            get => maxDate;
            set
            {
                Set(ref maxDate, value, nameof(MaxDate));
            }
        }

        public bool DateChangeEnabled
        {
            get => dateChangeEnabled;
            set
            {
                Set(ref dateChangeEnabled, value, nameof(DateChangeEnabled));
            }
        }
        #endregion Properties

        // DialogLib Mappings
        #region CaptionMember captions

        public CaptionMember WIN_253_OK { get; } = new CaptionMember { Id = 1, Default = string.Empty };
        public CaptionMember WIN_253_GROUPBOX_81 { get; } = new CaptionMember { Id = 3, Default = string.Empty };
        public StringMember WIN_253_TEXT_VON { get; } = new StringMember { Id = 4 };
        public DateMember WIN_253_EDIT_DATUMV { get; } = new DateMember { Id = 5 };
        public CaptionMember WIN_253_PUSHBUTTON_DATUM_VON { get; } = new CaptionMember { Id = 6, Default = string.Empty };
        public StringMember WIN_253_TEXT_BIS { get; } = new StringMember { Id = 7 };
        public DateMember WIN_253_EDIT_DATUMB { get; } = new DateMember { Id = 8 };
        public CaptionMember WIN_253_PUSHBUTTON_DATUM_BIS { get; } = new CaptionMember { Id = 9, Default = string.Empty };
        public CaptionMember WIN_253_GROUPBOX_80 { get; } = new CaptionMember { Id = 10, Default = string.Empty };
        public StringMember WIN_253_TEXT_68 { get; } = new StringMember { Id = 11 };
        public SListMember WIN_253_LISTBUTTON_KONTO { get; } = new SListMember { Id = 12 };
        public CaptionMember WIN_253_GROUPBOX_TABLE { get; } = new CaptionMember { Id = 14, Default = string.Empty };
        public CaptionMember WIN_253_PUSHBUTTON_MEHR { get; } = new CaptionMember { Id = 15, Default = string.Empty };
        public CaptionMember WIN_253_PUSHBUTTON_FREIGEBEN { get; } = new CaptionMember { Id = 16, Default = string.Empty };

        public CaptionMember WIN_253_PUSHBUTTON_LOESCHEN { get; } = new CaptionMember { Id = 22, Default = string.Empty };
        public CaptionMember WIN_253_PUSHBUTTON_AENDERN { get; } = new CaptionMember { Id = 23, Default = string.Empty };

        #endregion CaptionMember captions

        #region GeneralMember members

        /// <summary>
        /// The members below are filled by the backend. KontoChanged reads BLZ and TEXT_79 right
        /// after it presses button 12.
        /// </summary>
        public StringMember WIN_253_TEXT_76 { get; } = new StringMember { Id = 17 };
        // BLZ des Bankkontos
        public IntMember WIN_253_TEXT_BLZ { get; } = new IntMember { Id = 18 };
        // Kontonummer des Bankkontos
        public StringMember WIN_253_TEXT_KTONR { get; } = new StringMember { Id = 19 };
        // Text: Maximale Vorlaufzeit in Tagen
        public StringMember WIN_253_TEXT_79 { get; } = new StringMember { Id = 20 };
        // Text: Ausführungsdatum
        public StringMember WIN_253_TEXT_145 { get; } = new StringMember { Id = 21 };

        #endregion GeneralMember members

        #region TableMember members

        public TableMember WIN_253_CUSTOM_TABLE { get; } = new TableMember { Id = 13 };

        #endregion TableMember members

        #region ButtonMember members

        /// <summary>
        /// SetupVopCheckbox sets visibility, enabled state and checked state.
        /// </summary>
        public CheckbuttonMember WIN_253_CHECKBOX_VOP { get; } = new CheckbuttonMember() { Id = 24 };

        #endregion ButtonMember members

        #region Constructor

        /// <summary>
        /// The title comes from Captions. The two subscriptions let account changes and table
        /// column creation drive the handlers below.
        /// </summary>
        public ReleaseHbciFileViewModel(IPrintCollection printCollection, IVopRespCollection vopRespCollection, IVopNameCollection vopNameCollection, IBankService bankservice, IApplicantAccountService applicantAccountService) : base(Captions.ReleaseHbciFile_TITLE)
        {
            this.printCollection = printCollection;
            this.vopRespCollection = vopRespCollection;
            this.vopNameCollection = vopNameCollection;
            this.bankService = bankservice;
            this.applicantAccountService = applicantAccountService;

            WIN_253_LISTBUTTON_KONTO.PropertyChanged += KontoChanged;
            WIN_253_CUSTOM_TABLE.ColumnInfoAdded += WIN_253_CUSTOM_TABLE_ColumnInfoAdded;
        }

        private void WIN_253_CUSTOM_TABLE_ColumnInfoAdded(object sender, GenericTableMember.ColumnInfoAddedEventArgs e)
        {
            // Column number 4 is the fifth column, which gets the COL_5 header. It is shown as a
            // numeric amount without a minus sign and uses the AmountCellStyle cell style.
            if (e.ColumnNumber == 4)
            {
                e.NewColumnInfo.MaskType = MaskType.Numeric;
                e.NewColumnInfo.Mask = FormatStrings.NoNegativeSignAmountDisplayFormat;
                e.NewColumnInfo.CellStyleKey = "AmountCellStyle";
            }
        }

        #endregion Constructor

        /// <summary>
        /// Data is what comes back from SRZ dll
        /// </summary>
        /// <param name="t"></param>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel("");
            // The backend dialog has to exist before the callback is registered and before the
            // table columns can be read.
            CreateDialog();
            RegisterCustomCallback(CustomCallback);
            // Headers are replaced only when at least seven columns exist; with fewer columns
            // every column keeps its backend header.
            if (WIN_253_CUSTOM_TABLE.Columns.Count >= 7)
            {
                WIN_253_CUSTOM_TABLE.Columns[0].Header = Captions.ReleaseHbciFile_COL_1;
                WIN_253_CUSTOM_TABLE.Columns[1].Header = Captions.ReleaseHbciFile_COL_2;
                WIN_253_CUSTOM_TABLE.Columns[2].Header = Captions.ReleaseHbciFile_COL_3;
                WIN_253_CUSTOM_TABLE.Columns[3].Header = Captions.ReleaseHbciFile_COL_4;
                WIN_253_CUSTOM_TABLE.Columns[4].Header = Captions.ReleaseHbciFile_COL_5;
                WIN_253_CUSTOM_TABLE.Columns[5].Header = Captions.ReleaseHbciFile_COL_6;
                WIN_253_CUSTOM_TABLE.Columns[6].Header = Captions.ReleaseHbciFile_COL_7;
            }
            // Called here with whatever BLZ the backend delivered, and called again from
            // KontoChanged once the account changes.
            SetupVopCheckbox();
        }

        public override void OnClosed()
        {
            base.OnClosed();
        }

        private string CustomCallback(string s, string data)
        {
            // Hands backend requests with their data to
            // DataTransferViewModel.OpenNavAndDatatransfer and returns its string result to the
            // backend.
            return DataTransferViewModel.OpenNavAndDatatransfer(this, s, data);
        }

        private void KontoChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of the selected account reacts; other property notifications from the
            // list member are ignored.
            if (e.PropertyName == "SelectedItem")
            {
                this.CallBackend(DIALOG_NUMBER, (DatabaseNative.CDatabaseNative db, IntPtr win) => db.dlg_button(win, 12)); // press button 12 to get bank relevant values
                // The bank is looked up by the BLZ that button 12 just filled, and the account by
                // the alias selected in the list.
                this.Bank = bankService.GetByPK(WIN_253_TEXT_BLZ.Value);
                this.Account = applicantAccountService.GetByAlias(WIN_253_LISTBUTTON_KONTO.SelectedItem);
                this.MinDate = DateTime.Today;
                // Example: if TEXT_79 is "30", date change is enabled and MaxDate is today plus 30
                // days. double.Parse throws on text that is not a number, so the value has to be
                // numeric whenever it is not empty.
                if(String.IsNullOrEmpty(WIN_253_TEXT_79.Value)) // die maximale Vorlaufzeit in Tagen kann in einer leeren Zeichenkette enthalten sein
                {
                    this.DateChangeEnabled = false;
                    this.MaxVorlaufzeitTooltip = "Ändern einer Zahlungsverkehrsdatei wird von Ihrer Bank nicht unterstützt.";
                    // With no lead time the range collapses to today alone, and the date change
                    // command is disabled.
                    this.MaxDate = MinDate;
                }
                else
                {
                    this.DateChangeEnabled = true;
                    this.MaxVorlaufzeitTooltip = "Die maximale Vorlaufzeit beträgt " + WIN_253_TEXT_79.Value + " Tage.";
                    this.MaxDate = MinDate.AddDays(double.Parse(WIN_253_TEXT_79.Value));
                }
                // In both branches the execution date defaults to the latest allowed date.
                this.ExecutionDate = this.MaxDate;
                SetupVopCheckbox();
            }
        }

        #region public functions

        #endregion public functions

        #region private functions

        private void CreateDialog()
        {
            this.CallBackend(
                DIALOG_NUMBER,
                (DatabaseNative.CDatabaseNative db, IntPtr win) =>
                {
                }
            );
        }

        /// <summary>
        /// START does nothing when the transfer ends. GET_ORDER_LIST shows the print collection,
        /// and GET_REPORT shows the VOP responses and then refreshes the list.
        /// </summary>
        public enum ReleaseHbciFileAction
        {
            START,
            GET_ORDER_LIST,
            GET_REPORT
        };
        /// <summary>
        /// Static, so every instance shares it, and it keeps its value between button presses.
        /// </summary>
        private static ReleaseHbciFileAction JobAction = ReleaseHbciFileAction.START;

        /// <summary>
        /// buttonId is a backend button number: 1 fetch, 15 more, 16 release, 22 delete, 23 change
        /// date, 26 refresh. Nothing is sent to the backend unless registering the end-of-transfer
        /// handler succeeds.
        /// </summary>
        private void PressBackendButton(int buttonId)
        {
            bool showRegisterDataTransfer = true; // Always true if buttonId = 1, set to some value in 'else if' clauses otherwise

            if (buttonId == 26) // this is the call from RefreshConversation - refresh with no call to HBCI, obviously...
            {   // prepare for triggering event as soon as HBCI data exchange is finished
                // If registration returns false, neither JobAction nor the backend changes.
                if (Bootstrapper.RegisterEndOfDataTransferEventHandler(ReleaseHbciFile_EventReceiver))
                {
                    JobAction = ReleaseHbciFileAction.GET_ORDER_LIST;
                    this.CallBackend(
                    DIALOG_NUMBER,
                    (DatabaseNative.CDatabaseNative db, IntPtr win) =>
                    {
                        db.dlg_button(win, buttonId);
                    }
                );
                }
            }
            else
            {
                // When SelectedValues is null, the lifted comparison null < 1 is false, so the
                // code goes ahead as if rows were selected. Button 1 always skips this check.
                if ((WIN_253_CUSTOM_TABLE.SelectedValues?.Count < 1) && (buttonId != 1))
                {
                    MessageBoxResult result = Caliburn.Micro.IoC.Get<IMainWindowViewModel>().ShowMessageBox("Bitte zunächst den Bestand abholen bzw. Datei(en) auswählen.", "Zahlungsverkehrsdateien", MessageBoxButton.OK, MessageBoxImage.Information);
                    showRegisterDataTransfer = false;
                }
                else
                {
                    // special dialog functions that can be carried out after pressing 'Fdatum Änd.'
                    if (buttonId == 23) // confirm if there are selected payment transaction(s)
                    {
                        // The date is written before the question is asked, so it stays in
                        // TEXT_145 even when the user cancels.
                        WIN_253_TEXT_145.Value = this.ExecutionDate.ToShortDateString();
                        MessageBoxResult result = Caliburn.Micro.IoC.Get<IMainWindowViewModel>().ShowMessageBox(
                            "Wollen Sie die ausgewählte(n) Zahlungsdatei(en) auf das Ausführungsdatum " + ExecutionDate.ToString("dd.MM.yyyy") + " setzen?",
                            "Zahlungsverkehrsdateien ändern",
                            MessageBoxButton.OKCancel,
                            MessageBoxImage.Question);
                        // Only OK leads to the backend call; Cancel or closing the box stops it.
                        showRegisterDataTransfer = (result == MessageBoxResult.OK);
                    }
                    else if (buttonId == 22) // confirm if there are selected payment transaction(s)
                    {
                        MessageBoxResult result = Caliburn.Micro.IoC.Get<IMainWindowViewModel>().ShowMessageBox(
                            "Wollen Sie die ausgewählte(n) Zahlungsdatei(en) wirklich löschen?",
                            "Zahlungsverkehrsdateien löschen",
                            MessageBoxButton.OKCancel,
                            MessageBoxImage.Question);
                        showRegisterDataTransfer = (result == MessageBoxResult.OK);
                    }

                    if (showRegisterDataTransfer)
                    {
                        if (Bootstrapper.RegisterEndOfDataTransferEventHandler(ReleaseHbciFile_EventReceiver))
                        {   // prepare for triggering event as soon as HBCI data exchange is finished
                            // Button 15 matches no case, so JobAction keeps whatever value it last
                            // had.
                            switch (buttonId)
                            {
                                case 1:
                                    JobAction = ReleaseHbciFileAction.GET_ORDER_LIST;
                                    break;
                                case 16:
                                case 22:
                                case 23: // FreigebenButton, LoeschenButton, AendernButton
                                    JobAction = ReleaseHbciFileAction.GET_REPORT;
                                    break;
                            }
                            this.CallBackend(
                                DIALOG_NUMBER,
                                (DatabaseNative.CDatabaseNative db, IntPtr win) =>
                                {
                                    db.dlg_button(win, buttonId);
                                }
                            );
                        }
                    }
                }   // end of else - validation
            }
        }

        private void Test(int id)
        {
            IMainWindowViewModel mainWindowViewModel = Caliburn.Micro.IoC.Get<IMainWindowViewModel>();
            MessageBoxResult result = mainWindowViewModel.ShowMessageBox("Not Implemented yet", "Datei Freigabe", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// This handler chains transfers. After GET_REPORT it presses 26, which registers the
        /// handler again and sets GET_ORDER_LIST, so the next end of transfer shows the print
        /// collection.
        /// </summary>
        async void ReleaseHbciFile_EventReceiver(object sender, IntEventArgs e)
        {   // HBCI data exchange is finished: unregister event handler and react as specified by JobAction
            // Unregistering first keeps the handler from running twice. A false result means it
            // was not registered, so no follow-up step runs.
            if (!Bootstrapper.UnRegisterEndOfDataTransferEventHandler(ReleaseHbciFile_EventReceiver))
            {
                return; // Registration was never done, do nothing (i.e.: don't even unregister)!
            }
            switch (JobAction)
            {
                case ReleaseHbciFileAction.GET_ORDER_LIST:
                    printCollection.Show();
                    break;
                case ReleaseHbciFileAction.GET_REPORT:
                    // The refresh waits until the response display has finished.
                    await vopRespCollection.Show();
                    PressBackendButton(26);     // refresh order list after report display OK
                    break;
            }
        }

        private void SetupVopCheckbox()
        {
            // The VOP status is looked up by the current BLZ. The checkbox is always made visible
            // and enabled, and only its checked state depends on the status.
            var vopStatus = Caliburn.Micro.IoC.Get<IVOPHelper>().getVOPStatusSRZ(WIN_253_TEXT_BLZ.Value);
            WIN_253_CHECKBOX_VOP.Visible = true;
            WIN_253_CHECKBOX_VOP.Enabled = true;
            WIN_253_CHECKBOX_VOP.Checked = vopStatus.vopActive;
        }
        #endregion private functions
    }

}
