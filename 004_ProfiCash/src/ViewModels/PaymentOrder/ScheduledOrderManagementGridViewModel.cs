/*
 * Drives the native backend dialog 220 for scheduled payment orders and mirrors it into WPF
 * bindings and commands. Each user command goes through PressBackendButton: it registers an
 * end-of-data-transfer handler, records a JobAction and presses the matching native button. When
 * the transfer ends, ScheduledOrder_EventReceiver unregisters itself and picks the follow-up from
 * JobAction: a print list, a VOP check, or another button press that starts the next round. The
 * backend can open dialog 221 through CustomCallback, which shows an edit view model modally.
 * Choosing an order kind also sets whether the date range is shown, based on bank parameter data.
 */
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Services;
using ProfiCash.Services.Database;
using ProfiCash.ViewModels.Base;
using System;
using System.Linq;
using System.Windows.Input;

namespace ProfiCash.ViewModels.PaymentOrder
{
    /// <summary>
    /// Every resolve of the interface yields a new instance, but JobAction below is static and so
    /// is shared by all of them.
    /// </summary>
    [IoCRegistration(typeof(IScheduledOrderManagementGridViewModel), IoCInstantiationType.NewInstancePerCall)]
    public class ScheduledOrderManagementGridViewModel : BackendViewModel, IScheduledOrderManagementGridViewModel
    {
        #region Private Consts

        /// <summary>
        /// Backend dialog number used in every CallBackend call in this class.
        /// </summary>
        private const Int32 DIALOG_NUMBER = 220;


        #endregion

        #region Private Services

        /// <summary>
        /// Taken from the IoC container in the constructor rather than injected; only
        /// Auswahl_Changed reads it.
        /// </summary>
        private IBankParameterService bpdService;
        private IPrintCollection printCollection;
        private IVopRespCollection vopRespCollection;
        private IVopNameCollection vopNameCollection;
        private IMainWindowViewModel mainWindowViewModel;

        #endregion

        #region Private Fields

        private Nullable<DateTime> beginDate;
        private Nullable<DateTime> endDate;
        private bool isDateRangeVisible = true;
        /// <summary>
        /// Static, so all instances share one pending action. It is written before a native button
        /// press and read when the data transfer ends, which links a press to its follow-up step.
        /// </summary>
        private static ScheduledOrderAction JobAction;

        #endregion

        #region Constructors

        /// <summary>
        /// Only "SelectedItem" changes on the two list members act, and each one presses the native
        /// control that has the same Id.
        /// </summary>
        public ScheduledOrderManagementGridViewModel(IPrintCollection printCollection, IVopRespCollection vopRespCollection, IVopNameCollection vopNameCollection, IMainWindowViewModel mainWindowViewModel)
            : base(Captions.ScheduledOrderManagement_TITLE)
        {
            bpdService = IoC.Get<IBankParameterService>();
            this.printCollection = printCollection;
            this.vopRespCollection = vopRespCollection;
            this.vopNameCollection = vopNameCollection;
            this.mainWindowViewModel = mainWindowViewModel;
            WIN_220_LISTBUTTON_KONTO.PropertyChanged += Account_Changed;
            WIN_220_LISTBUTTON_AUSWAHL.PropertyChanged += Auswahl_Changed;
        }

        #endregion

        #region Old Backend Data Bindings


        /// <summary>
        /// Each Id matches a native control id: dlg_button is called with 4, 13 and 16 to 19, which
        /// are the Ids of AUSWAHL, KONTO and the four push buttons.
        /// </summary>
        public StringMember WIN_220_TEXT_40 { get; } = new StringMember { Id = 1 };

        public CaptionMember WIN_220_CANCEL { get; } = new CaptionMember { Id = 2, Default = string.Empty };

        public CaptionMember WIN_220_GROUPBOX_54 { get; } = new CaptionMember { Id = 3, Default = string.Empty };

        public SListMember WIN_220_LISTBUTTON_AUSWAHL { get; } = new SListMember { Id = 4 };

        public StringMember WIN_220_TEXT_48 { get; } = new StringMember { Id = 5 };

        public StringMember WIN_220_EDIT_DATUMV { get; } = new StringMember { Id = 6 };

        public CaptionMember WIN_220_PUSHBUTTON_DATUM_VON { get; } = new CaptionMember { Id = 7, Default = string.Empty };

        public StringMember WIN_220_TEXT_49 { get; } = new StringMember { Id = 8 };

        public StringMember WIN_220_EDIT_DATUMB { get; } = new StringMember { Id = 9 };

        public CaptionMember WIN_220_PUSHBUTTON_DATUM_BIS { get; } = new CaptionMember { Id = 10, Default = string.Empty };

        public CaptionMember WIN_220_GROUPBOX_52 { get; } = new CaptionMember { Id = 11, Default = string.Empty };

        public StringMember WIN_220_TEXT_38 { get; } = new StringMember { Id = 12 };

        public SListMember WIN_220_LISTBUTTON_KONTO { get; } = new SListMember { Id = 13 };

        /// <summary>
        /// Column 3 of this table may later get a negative-amount cell style in Auswahl_Changed.
        /// </summary>
        public TableMember WIN_220_CUSTOM_TABLE { get; } = new TableMember { Id = 14, Headings = Captions.ScheduledOrderManagement_Headings };

        public CaptionMember WIN_220_GROUPBOX_42 { get; } = new CaptionMember { Id = 15, Default = string.Empty };

        public CaptionMember WIN_220_PUSHBUTTON_AENDERN { get; } = new CaptionMember { Id = 16, Default = string.Empty };

        public CaptionMember WIN_220_PUSHBUTTON_LOESCHEN { get; } = new CaptionMember { Id = 17, Default = string.Empty };

        public CaptionMember WIN_220_PUSHBUTTON_DRUCKEN { get; } = new CaptionMember { Id = 18, Default = string.Empty };

        public CaptionMember WIN_220_PUSHBUTTON_HOLEN { get; } = new CaptionMember { Id = 19, Default = string.Empty };

        public CaptionMember WIN_220_GROUPBOX_47 { get; } = new CaptionMember { Id = 20, Default = string.Empty };

        public StringMember WIN_220_TEXT_60 { get; } = new StringMember { Id = 21 };

        public StringMember WIN_220_TEXT_BLZ { get; } = new StringMember { Id = 22 };

        public StringMember WIN_220_TEXT_64 { get; } = new StringMember { Id = 23 };

        public StringMember WIN_220_TEXT_KTONR { get; } = new StringMember { Id = 24 };

        #endregion

        #region ScheduledOrderAction Enum

        /// <summary>
        /// Describes what the event receiver does once the current data transfer ends; OTHER covers
        /// any button id without its own case.
        /// </summary>
        public enum ScheduledOrderAction
        {
            NONE,
            GET_ORDER_LIST,
            GET_VOP_REPORT,
            ORDER_SEND,
            ORDER_CANCEL,
            GET_ORDER_LIST_AUTO,
            OTHER
        }

        #endregion

        #region Public Properties

        public bool IsDateRangeVisible
        {
            get => isDateRangeVisible;
            set => Set(ref isDateRangeVisible, value);
        }

        /// <summary>
        /// A missing date is reported as NullDate, so consumers never see null.
        /// </summary>
        public DateTime BeginDate
        {
            get => !beginDate.HasValue ? NullDate : beginDate.GetValueOrDefault();
            set
            {
                if (beginDate != value)
                {
                    beginDate = value;
                    // Keeps the backend edit field in step with the property; NullDate is written
                    // as an empty string, and any other date uses the nullable's default ToString
                    // format.
                    WIN_220_EDIT_DATUMV.Value = beginDate != NullDate ? beginDate.ToString() : string.Empty;
                    RaisePropertyChanged(() => BeginDate);
                }
            }
        }

        public DateTime EndDate
        {
            // Same NullDate convention as BeginDate, applied to the end-date edit field.
            get => !endDate.HasValue ? NullDate : endDate.GetValueOrDefault();
            set
            {
                if (endDate != value)
                {
                    endDate = value;
                    WIN_220_EDIT_DATUMB.Value = endDate != NullDate ? endDate.ToString() : string.Empty;
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        #endregion

        #region Command Bindings

        private ICommand changeCommand;
        /// <summary>
        /// Each command is created once and cached; CanExecute reads the Enabled flag of the
        /// backend button with the same Id.
        /// </summary>
        public ICommand ChangeCommand =>
            changeCommand ?? (changeCommand = new DelegateCommand(() => PressBackendButton(16), () => WIN_220_PUSHBUTTON_AENDERN.Enabled));

        private ICommand deleteCommand;
        public ICommand DeleteCommand =>
            deleteCommand ?? (deleteCommand = new DelegateCommand(() => PressBackendButton(17), () => WIN_220_PUSHBUTTON_LOESCHEN.Enabled));

        private ICommand showListCommand;
        public ICommand ShowListCommand =>
            showListCommand ?? (showListCommand = new DelegateCommand(() => PressBackendButton(18), () => WIN_220_PUSHBUTTON_DRUCKEN.Enabled));

        private ICommand getOverviewCommand;
        public ICommand GetOverviewCommand =>
            getOverviewCommand ?? (getOverviewCommand = new DelegateCommand(() => PressBackendButton(19), () => WIN_220_PUSHBUTTON_HOLEN.Enabled));

        /// <summary>
        /// Shares the changeCommand field with ChangeCommand, so whichever property is read first
        /// creates the one instance both return. A double click acts like pressing button 16.
        /// </summary>
        public ICommand RowDoubleClickCommand =>
            changeCommand ?? (changeCommand = new DelegateCommand(() => PressBackendButton(16), () => WIN_220_PUSHBUTTON_AENDERN.Enabled));

        #endregion

        #region Public Methods

        public override void OnClosed()
        {
            base.OnClosed();
        }

        /// <summary>
        /// The dialog is created before the custom callback is registered. JobAction is reset last
        /// so the new view starts with nothing pending.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();

            //Create DialogInstance 
            CreateDialog();
            //RegisterCustomCallback for DataTransfer
            RegisterCustomCallback(CustomCallback);

            //Reset JobAction
            JobAction = ScheduledOrderAction.NONE;
        }

        #endregion

        #region Private Methods / Eventhandler

        /// <summary>
        /// Runs once per registered press, because it unregisters itself first. If unregistering
        /// reports false, the handler does nothing.
        /// </summary>
        private async void ScheduledOrder_EventReceiver(object sender, IntEventArgs e)
        {
            //Unregister Eventhandler and Return if result == false
            if (Bootstrapper.UnRegisterEndOfDataTransferEventHandler(ScheduledOrder_EventReceiver) == false)
                return;

            // Some branches press another button, which registers this handler again and chains
            // the next step.
            switch (JobAction)
            {
                case ScheduledOrderAction.NONE:
                    break;

                case ScheduledOrderAction.GET_ORDER_LIST:
                case ScheduledOrderAction.OTHER:
                    printCollection.Show();
                    break;

                case ScheduledOrderAction.GET_VOP_REPORT:
                    // Only the first returned value counts. An empty result counts as -1, which is
                    // handled the same as 0.
                    var result = await vopRespCollection.Show();
                    var returnCode = -1;
                    if (result.Any())
                        returnCode = result[0];

                    // 1 presses 25 (JobAction ORDER_SEND). When that transfer ends, button 26 is
                    // pressed, and the flow finishes by showing both the print and the VOP name
                    // lists.
                    switch (returnCode)
                    {
                        case 0:
                            PressBackendButton(26);
                            break;

                        case 1:
                            PressBackendButton(25);
                            break;

                        case -1:
                            PressBackendButton(26);
                            break;

                        default:
                            mainWindowViewModel.ShowMessageBoxError($"Fehler bei der Anzeige des Empfängerüberprüfung!\nUnbekannter Returncode {returnCode}");
                            break;
                    }
                    break;

                // After the order is sent, button 26 is pressed so that the list is fetched and
                // shown again.
                case ScheduledOrderAction.ORDER_SEND:
                    PressBackendButton(26);
                    break;

                case ScheduledOrderAction.GET_ORDER_LIST_AUTO:
                    printCollection.Show();
                    vopNameCollection.Show();
                    break;

                // Reached for any action without its own case here, ORDER_CANCEL among them.
                default:
                    mainWindowViewModel.ShowMessageBoxError("Fehler im Ablauf aufgrund eines unerwarteten Status!");
                    break;
            }
        }

        /// <summary>
        /// Handles only "open_win_221" itself and passes every other keyword on.
        /// </summary>
        private unsafe string CustomCallback(string callbackKeyword, string dataPointer)
        {
            if (callbackKeyword == "open_win_221")
            {
                var dialogNumber = 221;
                var kennung = 20;

                CDatabaseNative db = new CDatabaseNative();
                IntPtr hWin = IntPtr.Zero;
                // Creates native dialog 221 from the backend's data pointer. The null parent is
                // written as a pointer cast of zero.
                db.dlg_create(ref hWin, dialogNumber, (IntPtr)(void*)0, dataPointer);
                // The payment order for the edit view model is read from this context, and the
                // view model also keeps the context.
                var dbContext = new DbContext(db, kennung, hWin);

                var ps = IoC.Get<IPaymentOrderService>();
                var paymentOrder = ps.GetFromContext(dbContext);

                var vm = IoC.Get<IScheduledOrderManagementViewModel>();
                vm.InitFromModel(paymentOrder);
                vm.DbContext = dbContext;
                var ns = IoC.Get<INavigationService>();
                ns.ShowDialog(vm.DisplayName, vm);

                // When the user aborts, the native dialog handle is destroyed and "2:" is returned.
                if (vm.AbortSave)
                {
                    db.dlg_destroy(hWin);
                    return "2:";
                }

                // The native handle is destroyed on both paths, so it never outlives the modal
                // dialog.
                db.dlg_destroy(hWin);

                return "0:";
            }

            // The string returned here goes straight back to the backend as the callback result.
            return DataTransferViewModel.OpenNavAndDatatransfer(this, callbackKeyword, dataPointer);     //Custom callbacks are handled in DataTransferViewModel
        }

        /// <summary>
        /// Passes an account selection to the backend by pressing control 13.
        /// </summary>
        private void Account_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                // The empty lambda body is the work; the backend press runs inside CallBackend for
                // dialog 220.
                CallBackend(DIALOG_NUMBER, (db, win) => db.dlg_button(win, 13), "");
            }
        }

        /// <summary>
        /// Passes the order-kind choice to the backend and then adjusts the table style and the
        /// date range visibility.
        /// </summary>
        private void Auswahl_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                // The backend is told about the choice before the table columns are checked below.
                CallBackend(DIALOG_NUMBER, (db, win) => db.dlg_button(win, 4), "");
                // The count check keeps index 3 in range. The style is only ever added here and is
                // not removed for other kinds.
                if (WIN_220_LISTBUTTON_AUSWAHL.SelectedItem != null && WIN_220_LISTBUTTON_AUSWAHL.SelectedItem.ToLowerInvariant().Contains("überweisung") && WIN_220_CUSTOM_TABLE.Columns.Count >= 4)
                {
                    WIN_220_CUSTOM_TABLE.Columns[3].CellStyleKey = "NegativeAmountCellStyle";
                }

                // Stays false unless every condition below holds, so by default the date range is
                // hidden.
                bool showDateRange = false;
                var kindOfOrder = WIN_220_LISTBUTTON_AUSWAHL.SelectedItem != null ? WIN_220_LISTBUTTON_AUSWAHL.SelectedItem.ToLowerInvariant() : string.Empty;
                // Needs a numeric bank code and a kind that starts with "terminierte sepa-". For
                // example, "Terminierte SEPA-Überweisung" becomes "terminierte sepa-überweisung"
                // and goes to the "-über" branch.
                if (Int32.TryParse(WIN_220_TEXT_BLZ.Value, out Int32 bankCode) &&
                    kindOfOrder.StartsWith("terminierte sepa-"))
                {
                    // The first branch whose substring matches and whose Has check passes supplies
                    // the flag. If the Has check fails, later branches are still tried, and if
                    // none passes the range stays hidden.
                    if (kindOfOrder.Contains("-über") && bpdService.HasHICSBS(bankCode))
                    {
                        showDateRange = bpdService.ReadHICSBS(bankCode).IsDateRangeSelectable;
                    }
                    else if (kindOfOrder.Contains("-basis-last") && bpdService.HasHIDBSS(bankCode))
                    {
                        showDateRange = bpdService.ReadHIDBSS(bankCode).IsDateRangeSelectable;
                    }
                    else if (kindOfOrder.Contains("-firmen-last") && bpdService.HasHIBBSS(bankCode))
                    {
                        showDateRange = bpdService.ReadHIBBSS(bankCode).IsDateRangeSelectable;
                    }
                    else if (kindOfOrder.Contains("-sammelüber") && bpdService.HasHICMBS(bankCode))
                    {
                        showDateRange = bpdService.ReadHICMBS(bankCode).IsDateRangeSelectable;
                    }
                    else if (kindOfOrder.Contains("-basis-sammellast") && bpdService.HasHIDMBS(bankCode))
                    {
                        showDateRange = bpdService.ReadHIDMBS(bankCode).IsDateRangeSelectable;
                    }
                    else if (kindOfOrder.Contains("-firmen-sammellast") && bpdService.HasHIBMBS(bankCode))
                    {
                        showDateRange = bpdService.ReadHIBMBS(bankCode).IsDateRangeSelectable;
                    }
                }

                // Applied on every selection change, so a new kind may also hide the range again.
                IsDateRangeVisible = showDateRange;
            }
        }

        /// <summary>
        /// Opens dialog 220 in the backend with an empty action; the final false is passed on to
        /// CallBackend as given.
        /// </summary>
        private void CreateDialog()
        {
            CallBackend(DIALOG_NUMBER, (db, win) => { }, "", false);
        }

        /// <summary>
        /// If registration fails, nothing happens: no JobAction is set and no button is pressed.
        /// </summary>
        private void PressBackendButton(int buttonId)
        {
            //Register Eventhandler and continue only if result == true
            if (Bootstrapper.RegisterEndOfDataTransferEventHandler(ScheduledOrder_EventReceiver))
            {
                // JobAction must be set before the press, because the event receiver reads it when
                // the transfer ends.
                switch (buttonId)
                {
                    case 19:        //Liste holen
                        JobAction = ScheduledOrderAction.GET_ORDER_LIST;    //Show Printdialog
                        break;

                    case 16:        //Ändern
                        JobAction = ScheduledOrderAction.GET_VOP_REPORT;    //Show VopDialog
                        break;

                    case 25:        //VopResult OK
                        JobAction = ScheduledOrderAction.ORDER_SEND;
                        break;

                    case 26:        //VopResult omitted, not tested or not OK
                        JobAction = ScheduledOrderAction.GET_ORDER_LIST_AUTO;   //Show Printdialog and VopDialog
                        break;

                    default:
                        JobAction = ScheduledOrderAction.OTHER;
                        break;
                }
                // Runs the native button press inside the dialog 220 context.
                CallBackend(DIALOG_NUMBER, (db, win) =>
                {
                    var retVal = db.dlg_button(win, buttonId);
                    // If button 16 returns 0, the VOP step is skipped: JobAction becomes
                    // GET_ORDER_LIST and button 19 is pressed, so the transfer that ends shows the
                    // print list.
                    if (retVal == 0 && buttonId == 16)
                    {
                        JobAction = ScheduledOrderAction.GET_ORDER_LIST;
                        db.dlg_button(win, 19);
                    }
                }, "");
            }
        }

        #endregion

    }
}
