/*
 * Drives a read-only grid of request-to-pay entries, filtered by applicant account and a date
 * window, and offers row actions that each need exactly one selected row. Init builds the period
 * selector. LoadData fills the account categories on first use, and setting AccountCategory then
 * cascades through OnAccountCategoryChanging and the Account setter into OnAccountChanged, which
 * resolves the bank and reloads. The shared pauseItemUpdate flag lets that cascade suppress
 * reloads while dates or accounts are being reset, including those the period selector's
 * SelectionUpdated event would start. The command guards test the row's status, dates and OrderNr,
 * and the actions hand work to the main window's editors and dialogs.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using DelegateCommand = ProfiCash.Common.DelegateCommand;
using IoC = Caliburn.Micro.IoC;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IRequestToPayRequestGridViewModel), IoCInstantiationType.InstancePerDependency)]
    public class RequestToPayRequestGridViewModel : RequestToPayRequestGridBaseViewModel, IRequestToPayRequestGridViewModel
    {
        /// <summary>
        /// While true, PeriodSelectionViewModel_SelectionUpdated and OnAccountChanged skip
        /// LoadData, so resetting accounts or period dates does not start a reload at each
        /// intermediate step.
        /// </summary>
        protected bool pauseItemUpdate;
        #region Properties
        /// <summary>
        /// OnAccountChanged and LoadData write this backing field directly, bypassing the setter.
        /// </summary>
        private string bankName;
        /// <summary>
        /// The Account setter raises the change notification for this property after
        /// OnAccountChanged has refreshed bankName.
        /// </summary>
        public string BankName
        {
            get => bankName;
            set
            {
                if (bankName != value)
                {
                    bankName = value;
                }
            }
        }

        /// <summary>
        /// OnAccountChanged fills this from the bank service, looked up by the current account's
        /// BLZ.
        /// </summary>
        private IBank bank;
        public IBank Bank
        {
            get => bank;
            set
            {
                if (!Equals(bank, value))
                {
                    bank = value;
                }
            }
        }

        /// <summary>
        /// OnAccountChanged writes the field directly, while LoadData goes through this setter.
        /// </summary>
        private string iBAN;
        public string IBAN
        {
            get => iBAN;
            set
            {
                if (iBAN != value)
                {
                    iBAN = value;
                }
            }
        }

        protected string accountCategory = null;
        public string AccountCategory
        {
            get => accountCategory;
            set
            {
                // OnAccountCategoryChanging runs before the notification, so by the time bound
                // controls see the new category, the account list has been refilled and Account
                // set to its first entry.
                if (accountCategory != value)
                {
                    accountCategory = value;
                    OnAccountCategoryChanging(accountCategory);
                    RaisePropertyChanged(() => AccountCategory);
                }
            }
        }

        #region AccountList Property
        protected IApplicantAccount account;
        public IApplicantAccount Account
        {
            get => account;
            set
            {
                // Reference comparison: assigning the instance already held does nothing, so no
                // reload starts.
                if (account != value)
                {
                    account = value;
                    // OnAccountChanged runs synchronously up to its first await, so bank, bankName
                    // and iBAN are already updated when IBAN and BankName are raised below.
                    OnAccountChanged();
                    RaisePropertyChanged(() => Account);
                    RaisePropertyChanged(() => IBAN);
                    RaisePropertyChanged(() => BankName);
                }
            }
        }
        #endregion

        #region PeriodSelectionViewModel Property
        protected IPeriodSelectionControlViewModel periodSelectionControlViewModel;
        public IPeriodSelectionControlViewModel PeriodSelectionViewModel
        {
            get => periodSelectionControlViewModel;
            set
            {
                // No equality check here, so every assignment raises the notification, even one
                // with the same instance.
                periodSelectionControlViewModel = value;
                RaisePropertyChanged(() => PeriodSelectionViewModel);
            }
        }
        #endregion

        #region ApplicantAccountCategories Property
        protected ObservableRangeCollection<string> applicantAccountCategories;
        public ObservableRangeCollection<string> ApplicantAccountCategories
        {
            // Created on first read, so this property never returns null; the same holds for
            // ApplicantAccounts.
            get => applicantAccountCategories ?? (applicantAccountCategories = new ObservableRangeCollection<string>());
        }
        #endregion

        #region ApplicantAccounts Property
        protected ObservableRangeCollection<IApplicantAccount> applicantAccounts;
        public ObservableRangeCollection<IApplicantAccount> ApplicantAccounts
        {
            get => applicantAccounts ?? (applicantAccounts = new ObservableRangeCollection<IApplicantAccount>());
        }
        #endregion
        #endregion

        #region Command CreateOrder
        protected ICommand createOrderCommand = null;
        /// <summary>
        /// The command is created on first read and then cached; CanCreateOrder decides whether it
        /// is enabled.
        /// </summary>
        public ICommand CreateOrderCommand { get => createOrderCommand ?? (createOrderCommand = new DelegateCommand(CreateOrder, CanCreateOrder)); }
        /// <summary>
        /// Enabled only for a single selected row that is RESPJOBSENT (response sent), has a response status starting
        /// with "AC", has a payment date of today or later, and has no order yet. An OrderNr of
        /// null or 0 counts as no order. A row without a payment date is never enabled.
        /// </summary>
        protected bool CanCreateOrder()
        {
            IRequestToPayRequestItemViewModel item = SelectedItemViewModels.FirstOrDefault();
            if (SelectedItemViewModels.Count is 1 && item is not null
                && item.Status == RequestToPayRequestStatus.RESPJOBSENT.ToString()
                && item.RspStatus.StartsWith("AC")
            )
            {
                if (item.Zahldat.HasValue)
                {
                    // Compares calendar days only, so a payment date of today passes whatever its
                    // time of day.
                    if (item.Zahldat.Value.Date >= DateTime.Now.Date)
                    {
                        if (item.OrderNr is null || item.OrderNr == 0)
                            return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Command Order anzeigen
        protected ICommand showOrderCommand = null;
        public ICommand ShowOrderCommand { get => showOrderCommand ?? (showOrderCommand = new DelegateCommand(OpenPayment, CanViewOrder)); }
        /// <summary>
        /// Enabled only for a single selected row whose OrderNr is greater than 1. Values of 0 and
        /// 1 leave the command disabled, and so does a SENT row, whose OrderNr holds the history
        /// number that ShowHistoricalOrder opens.
        /// </summary>
        protected bool CanViewOrder()
        {
            IRequestToPayRequestItemViewModel item = SelectedItemViewModels.FirstOrDefault();
            if (SelectedItemViewModels.Count is 1 && item is not null && item.OrderNr is not null && item.OrderNr > 1 && item.Status != RequestToPayRequestStatus.SENT.ToString())
                return true;
            return false;
        }
        #endregion

        #region Command DeleteRTP
        protected ICommand deleteRTPCommand = null;
        public ICommand DeleteRTPCommand { get => deleteRTPCommand ?? (deleteRTPCommand = new DelegateCommand(Delete, CanDeleteRTP)); }
        /// <summary>
        /// Any single selected row qualifies, whatever its status; the Delete action is inherited.
        /// </summary>
        protected bool CanDeleteRTP()
        {
            IRequestToPayRequestItemViewModel item = SelectedItemViewModels.FirstOrDefault();
            return (SelectedItemViewModels.Count is 1 && item is not null);
        }
        #endregion

        #region Command ShowHistoricalOrder
        protected ICommand showHistoricalOrderCommand = null;
        public ICommand ShowHistoricalOrderCommand { get => showHistoricalOrderCommand ?? (showHistoricalOrderCommand = new DelegateCommand(OpenHistory, CanViewHistoricalOrder)); }
        /// <summary>
        /// Enabled only for a single selected row whose payment order was sent (SENT). Whether an order number
        /// exists is checked later, in OpenHistory.
        /// </summary>
        protected bool CanViewHistoricalOrder()
        {
            IRequestToPayRequestItemViewModel item = SelectedItemViewModels.FirstOrDefault();
            if (SelectedItemViewModels.Count is 1 && item is not null && item.Status == RequestToPayRequestStatus.SENT.ToString())
                return true;
            return false;
        }
        #endregion
        #region Command RtpSendResponse
        protected ICommand rtpSendResponseCommand = null;
        public ICommand RtpSendResponseCommand { get => rtpSendResponseCommand ?? (rtpSendResponseCommand = new DelegateCommand(rtpSendresponse, CanSendRTPResponse)); }
        /// <summary>
        /// Enabled only for a single RECEIVED row whose Abldat is today or later. A row without Abldat
        /// always stays disabled.
        /// </summary>
        protected bool CanSendRTPResponse()
        {
            IRequestToPayRequestItemViewModel item = SelectedItemViewModels.FirstOrDefault();
            if (SelectedItemViewModels.Count is 1 && item is not null
                && item.Status == RequestToPayRequestStatus.RECEIVED.ToString()
            )
            {
                if (item.Abldat.HasValue)
                {
                    // Like CanCreateOrder, this compares dates only, so an Abldat of today still
                    // enables the command.
                    return item.Abldat.Value.Date >= DateTime.Now.Date;
                }
            }
            return false;
        }
        #endregion
        #region private Helpers - PeriodSelection
        /// <summary>
        /// Days on each side of today in the default period, and days moved per step. For example,
        /// the window starts at today minus 30 through today plus 30, and one Next step moves the
        /// start forward by 30 days.
        /// </summary>
        private readonly int STEPDATERANGE = 30;
        #endregion
        /// <summary>
        /// GlobalItemChanged is registered twice: with the request service, and with the global
        /// change registry under the key nameof(IRequestToPayRequest), so notifications from both
        /// sources call it.
        /// </summary>
        public RequestToPayRequestGridViewModel(IRequestToPayRequestService requestToPayRequestService) : base(Captions.RequestToPayEntriesCaption)
        {
            this.requestToPayRequestService = requestToPayRequestService;
            this.IsDetailVisible = false;
            requestToPayRequestService.AddNotifyListener(GlobalItemChanged);
            IGlobalChangeNotifyRegistry gcnr = IoC.Get<IGlobalChangeNotifyRegistry>();
            gcnr.AddListener(GlobalItemChanged, nameof(IRequestToPayRequest));
        }

        /// <summary>
        /// Has to run before LoadData, which reads the start and end dates from
        /// PeriodSelectionViewModel.
        /// </summary>
        public void Init()
        {
            InitializePeriodSelection();
        }

        protected void InitializePeriodSelection()
        {
            // The guard creates the selector only once, so a repeated Init does not attach the
            // SelectionUpdated handler again.
            if (PeriodSelectionViewModel is null)
            {
                PeriodSelectionViewModel = IoC.Get<IPeriodSelectionControlViewModel>();
                Tuple<DateTime, DateTime> rangeDates = GetPeriodSelectionStartEndDates();
                PeriodSelectionViewModel.InitializeDefault(rangeDates.Item1, rangeDates.Item2, STEPDATERANGE);
                // Each SelectionUpdated from the selector reloads the grid unless pauseItemUpdate
                // is set.
                PeriodSelectionViewModel.SelectionUpdated += PeriodSelectionViewModel_SelectionUpdated;
                PeriodSelectionViewModel.StepDayCallback = StepDayCallback;
            }
        }

        public override async Task LoadData()
        {
            // Kept so the same request, matched by LfdNr, can be reselected after the list is
            // replaced.
            IRequestToPayRequestItemViewModel currentSelection = SelectedItemViewModel;
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                List<IRequestToPayRequestItemViewModel> models = new List<IRequestToPayRequestItemViewModel>();

                // If the applicant account list is empty, populate it.
                if (ApplicantAccounts == null || ApplicantAccounts?.Count == 0 || ApplicantAccountCategories == null)
                {
                    // Runs while the account list is empty, which is the case on first load and
                    // whenever the selected category has no accounts.
                    IApplicantAccountService applicantAccountService = IoC.Get<IApplicantAccountService>();
                    ApplicantAccountCategories.Clear();
                    ApplicantAccountCategories.AddRange(applicantAccountService.GetAllCategories().OrderBy(x => x));
                    // The categories are sorted, and the first one is assigned. A changed value
                    // triggers OnAccountCategoryChanging, which fills ApplicantAccounts, selects
                    // its first account and so starts OnAccountChanged; an unchanged value does
                    // nothing.
                    AccountCategory = ApplicantAccountCategories.FirstOrDefault();
                    // Copies the bank and IBAN chosen by that cascade; without an account both
                    // become null.
                    bankName = bank?.Name;
                    IBAN = Account?.IBAN;
                }

                // Runs on a worker thread with the load's cancellation token. Item view models are
                // built there into a local list, and only the finished list is handed to
                // ItemViewModels.
                await Task.Run(() =>
                {
                    // A null result from Filter skips the loop, so models stays empty and the
                    // replacement below clears the grid.
                    requestToPayRequestService.Filter(
                        PeriodSelectionViewModel.StartDate,
                        PeriodSelectionViewModel.EndDate,
                        Account?.Alias,
                        tks.Token
                    )
                    ?.ForEach(x =>
                    {
                        IRequestToPayRequestItemViewModel itemViewModel = IoC.Get<IRequestToPayRequestItemViewModel>();
                        itemViewModel.InitFromModel(x);
                        itemViewModel.Parent = this;
                        models.Add(itemViewModel);
                    });
                }, tks.Token);

                IGridControlService gridControlService = ServiceContainer.GetService<IGridControlService>();
                // Brackets the replacement in a grid edit session when a grid control service is
                // registered; without one, the list is replaced directly.
                gridControlService?.BeginEdit();
                ItemViewModels.ReplaceRange(models);
                gridControlService?.EndEdit();
                if (currentSelection != null)
                {
                    // If the previous row is gone, this yields null and the next step falls back
                    // to the first row; an empty list leaves the selection null.
                    SelectedItemViewModel = ItemViewModels.FirstOrDefault(x => x.LfdNr == currentSelection.LfdNr);
                }
                if (SelectedItemViewModel == null)
                {
                    SelectedItemViewModel = ItemViewModels.FirstOrDefault();
                }
            });
        }

        #region Overrides of DXCollectionGridBaseViewModel

        /// <summary>
        /// Requests to pay arrive from the payees; this grid makes none of its own.
        /// </summary>
        public override void New()
        {
        }

        /// <summary>
        /// Rebuilds all 35 column definitions from scratch. Every column is read-only and starts 50
        /// pixels wide, and sorting starts ascending on LfdNr, the first name in the list.
        /// </summary>
        protected override void InitializeColumns()
        {
            Columns.Clear();
            ISettingsService _settingsService = IoC.Get<ISettingsService>();
            ISettings settings = _settingsService.GetSettingsCurrentUser();
            bool customerIdEnabled = settings.IsCustomerIdEnabled();
            ITranslationService translationService = IoC.Get<ITranslationService>();

            List<string> columnNames = new List<string>()
            {
                "LfdNr", "AAlias", "ABLZ", "AKtoNr", "ZAlias", "ZBLZ", "ZKtoNr", "ZIBAN", "WKZ", "E2E_Ref", "Zweck1", "Zweck2", "Zweck3", "Zweck4", "Abldat", "Zahldat", "BelegName", "BelegPath", "Zahlart", "Status", "Betrag", "JobNr",
                "OrderNr", "ABIC", "AIBAN", "ZBIC", "ZName", "ZOrgId", "OriMsgId", "OriPmtInf", "CrtDtTm", "RcvDtTm", "RspBetrag", "RspZahlDat", "RspStatus"
            };
            List<string> alignedRightColumns = new List<string>()
            {
                "Betrag", "RspBetrag"
            };
            string defaultSortColumn = columnNames.First();
            foreach (string column in columnNames)
            {
                // Betrag and RspBetrag get right-aligned amount styles, and Status gets status
                // styles on screen and in print. RspStatus gets a tooltip style on screen only and
                // no print style.
                Columns.Add(new ColumnInfo()
                {
                    FieldName = column,
                    Header = ((Func<string, string>)((columnName) =>
                    {
                        // Seven columns take their caption from the RTPREQ group and all others
                        // from RTP; for example, ZIBAN uses RTPREQ and Betrag uses RTP.
                        switch (columnName)
                        {
                            case "ZAlias":
                            case "ZKtoNr":
                            case "ZIBAN":
                            case "ZBLZ":
                            case "BelegName":
                            case "BelegPath":
                            case "E2E_Ref":
                                return translationService.GetCaption("RTPREQ", column);
                            default:
                                return translationService.GetCaption("RTP", column);
                        }
                    }))(column),
                    SortIndex = (column == defaultSortColumn ? 0 : -1),
                    SortOrder = (column == defaultSortColumn ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None),
                    ReadOnly = true,
                    CellStyleKey = alignedRightColumns.Contains(column) ? "AmountDetailCellStyle" : column == "Status" ? "StatusCellStyle" : column == "RspStatus" ? "ToolTipCellStyle" : null,
                    PrintCellStyleKey = alignedRightColumns.Contains(column) ? "AmountDetailPrintCellStyle" : column == "Status" ? "StatusPrintCellStyle" : null,
                    MaskType = ((Func<string, MaskType>)((columnName) =>
                    {
                        // The five date columns get a date mask type and the two amount columns a
                        // numeric one; Mask below uses the same grouping to pick the format
                        // string.
                        switch (columnName)
                        {
                            case "Abldat":
                            case "Zahldat":
                            case "CrtDtTm":
                            case "RcvDtTm":
                            case "RspZahlDat":
                                return MaskType.DateTime;
                            case "Betrag":
                            case "RspBetrag":
                                return MaskType.Numeric;
                            default:
                                return MaskType.None;
                        }
                    }))(column),
                    Mask = ((Func<string, string>)((columnName) =>
                    {
                        switch (columnName)
                        {
                            case "Betrag":
                            case "RspBetrag":
                                return FormatStrings.AmountMask;
                            case "Abldat":
                            case "Zahldat":
                            case "CrtDtTm":
                            case "RcvDtTm":
                            case "RspZahlDat":
                                return FormatStrings.DateMask;
                            default:
                                return null;
                        }
                    }))(column),
                    Converter = ((Func<string, IValueConverter>)((columnName) =>
                    {
                        switch (columnName)
                        {
                            // ZIBAN is shown as a formatted IBAN and Status as an icon; all other
                            // columns bind their raw value.
                            case "ZIBAN":
                                return new IbanToFormattedIban();
                            case "Status":
                                return new RTPOrderStatusToIconConverter();
                            default:
                                return null;
                        }
                    }))(column),
                    EditSettingsHorizontalAlignment = (alignedRightColumns.Contains(column) ? EditSettingsHorizontalAlignment.Right : EditSettingsHorizontalAlignment.Default),
                    HorizontalHeaderContentAlignment = (alignedRightColumns.Contains(column) ? HorizontalAlignment.Right : HorizontalAlignment.Left),
                    Width = new GridColumnWidth(50, GridColumnUnitType.Pixel),
                    MinWidth = ((Func<string, int>)((columnName) =>
                    {
                        switch (columnName)
                        {
                            // RspStatus gets a 100-pixel minimum width; every other column keeps
                            // 50, the same as the starting width.
                            case "RspStatus":
                                return 100;
                            default:
                                return 50;
                        }
                    }))(column),
                    IsVisible = ((Func<string, bool>)((columnName) =>
                    {
                        switch (columnName)
                        {
                            // These ten columns are visible at first; the other 25 are defined but
                            // hidden.
                            case "AAlias":
                            case "ZAlias":
                            case "Zweck1":
                            case "Abldat":
                            case "Status":
                            case "Betrag":
                            case "ZIBAN":
                            case "WKZ":
                            case "E2E_Ref":
                            case "Zahldat":
                                return true;
                            default:
                                return false;
                        }
                    }))(column),
                });
            }
        }

        /// <summary>
        /// Builds a PDF from the selected row's model and opens it in a print preview named after
        /// the row's LfdNr, passing a newly generated GUID as the last argument on every call.
        /// </summary>
        protected override async void OnRowDoubleClick()
        {
            if (SelectedItemViewModel is null) return;

            IDocument document = RequestToPayStatusFileHelper.CreateDocument(SelectedItemViewModel.Model);
            string displayname = string.Format("Zahlungsanforderung Nr.{0}", SelectedItemViewModel.LfdNr);
            await IoC.Get<IMainWindowViewModel>().SelectAndAddViewModelIfNotExists<IPdfPrintPreviewViewModel>(vm => vm.DisplayName = displayname, (vm, exists) =>
            {
                // The callback ignores the exists flag, so the document is loaded whether the
                // preview was just created or already open.
                vm.LoadData(document);
            }, Guid.NewGuid().ToString());
        }
        #endregion

        #region private Helpers - PeriodSelection Support
        /// <summary>
        /// Reloads only when no account or period reset is in progress.
        /// </summary>
        protected virtual async void PeriodSelectionViewModel_SelectionUpdated(object sender, EventArgs e)
        {
            if (!pauseItemUpdate) await LoadData();
        }
        /// <summary>
        /// Moves the start date by one window: Next adds 30 days and any other direction subtracts
        /// 30, so a start of today becomes today minus 30 on a backward step.
        /// </summary>
        protected virtual DateTime StepDayCallback(DateTime startDate, StepDirection direction)
        {
            return startDate.AddDays(direction == StepDirection.Next ? STEPDATERANGE : -1 * STEPDATERANGE);
        }

        /// <summary>
        /// Returns early when there is no current account or the view model is destroyed, which
        /// leaves the previous bank values in place.
        /// </summary>
        protected virtual async void OnAccountChanged()
        {
            if (Account is null || IsDestroyed) return;
            // The current flag is saved and restored, so a reset that starts while updates are
            // already paused stays paused.
            bool cachedPauseItemUpdate = pauseItemUpdate;
            IBankService bankService = IoC.Get<IBankService>();
            bank = Account is not null ? bankService.GetByPK(Account.BLZ) : null;
            bankName = bank?.Name;
            iBAN = Account?.IBAN;

            // The period is reset to today minus 30 through today plus 30 only while the selector
            // reports IsButtonCurrentSelected or IsDateInitialState; otherwise the chosen range
            // stays.
            if (PeriodSelectionViewModel.IsButtonCurrentSelected || PeriodSelectionViewModel.IsDateInitialState)
            {
                // Any SelectionUpdated raised while the defaults are applied is ignored, so only
                // the reload at the end runs.
                pauseItemUpdate = true;
                Tuple<DateTime, DateTime> rangeDates = GetPeriodSelectionStartEndDates();
                PeriodSelectionViewModel.InitializeDefault(rangeDates.Item1, rangeDates.Item2, STEPDATERANGE);
                pauseItemUpdate = false;
            }
            pauseItemUpdate = cachedPauseItemUpdate;
            if (!pauseItemUpdate) await LoadData();
        }

        /// <summary>
        /// Both ends fall at midnight, so the window covers 61 calendar days: today minus 30
        /// through today plus 30, counting both ends.
        /// </summary>
        protected virtual Tuple<DateTime, DateTime> GetPeriodSelectionStartEndDates()
        {
            return new Tuple<DateTime, DateTime>(DateTime.Today.AddDays(-1 * STEPDATERANGE), DateTime.Today.AddDays(STEPDATERANGE));
        }
        #endregion        
        #region Event OnAccountCategoryChanging / PeriodSelectionViewModel_SelectionUpdated
        /// <summary>
        /// Called from the AccountCategory setter. The accounts of the new category are listed in
        /// Nr order and the first becomes Account; an empty category sets Account to null, which
        /// OnAccountChanged ignores.
        /// </summary>
        protected virtual void OnAccountCategoryChanging(string newValue)
        {
            // Pauses reloads while ApplicantAccounts is cleared and refilled.
            pauseItemUpdate = true;
            IApplicantAccountService applicantAccountService = IoC.Get<IApplicantAccountService>();
            IEnumerable<IApplicantAccount> applicantAccounts = applicantAccountService.GetByCategory(newValue);

            ApplicantAccounts.Clear();
            ApplicantAccounts.AddRange(applicantAccounts.OrderBy(x => x.Nr));

            // Cleared before Account is assigned, so the OnAccountChanged that the setter starts
            // goes on to reload the grid.
            pauseItemUpdate = false;
            Account = ApplicantAccounts.FirstOrDefault();
            pauseItemUpdate = false;
        }
        #endregion

        #region Methods
        #region Menüoptionen CreateOrder/ShowOrder

        /// <summary>
        /// Erstellt einen Zahlungsauftrag basierend auf der markierten Zahlungsanforderung
        /// und öffnet diesen zum Bearbeiten.
        /// </summary>
        private void CreateOrder()
        {
            // The selection is read once, so the null check and the editor call use the same row.
            IRequestToPayRequestItemViewModel _selectedItemViewModel = SelectedItemViewModel;
            if (_selectedItemViewModel is not null)
            {
                IoC.Get<IMainWindowViewModel>()?.CreateNewPaymentEditorViewFromRTP(_selectedItemViewModel);
            }
        }
        /// <summary>
        /// Counts the open non-default docking views of IAccountListViewModel. Only when at least
        /// one exists and the user answers Yes to the question (Yes is the default) are they all
        /// closed.
        /// </summary>
        private async void ShowOrder()
        {
            IMainWindowViewModel mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
            int v = mainWindowViewModel.GetNonDefaultDockingViewModels(typeof(IAccountListViewModel)).ToList().Count();
            if (v > 0 && mainWindowViewModel.ShowMessageBox("Um das Konto zu ändern, müssen alle offenen Ansichten geschlossen werden.\n\nMöchten Sie fortfahren?", Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                await mainWindowViewModel.CloseAllDockingViews(typeof(IAccountListViewModel));
        }

        /// <summary>
        /// Öffnet den zugehörigen Zahlungsauftrag
        /// </summary>
        public void OpenPayment()
        {
            // Requires exactly one selected row. The order is read by the row's OrderNr, so the
            // editor works on the stored order; a number that matches no order opens nothing.
            if (SelectedItemViewModels.Count != 1) return;

            // OrderNr.Value is read without its own check; CanViewOrder enables the command only
            // for an OrderNr above 1.
            IPaymentOrder cloned = IoC.Get<Interfaces.Services.PaymentOrder.IPaymentOrderService>().GetByPK(SelectedItemViewModel.OrderNr.Value);
            if (cloned is null) return;

            IoC.Get<IMainWindowViewModel>()?.SelectAndAddViewModelIfNotExists<IPaymentOrderEditorViewModel>(vm => vm.InitFromModel(cloned), null, "edit");
        }

        /// <summary>
        /// Öffnet die zugehörige Buchung
        /// </summary>
        public async void OpenHistory()
        {
            IRequestToPayRequestItemViewModel row = SelectedItemViewModels.FirstOrDefault();
            if (row is not null && SelectedItemViewModels.Count == 1)
            {
                // A SENT row's OrderNr is used as the history record key. A missing number and a
                // number with no history record both show the same information message.
                if (row.OrderNr.HasValue)
                {
                    IHistoryService historyService = IoC.Get<IHistoryService>();
                    IHistory historyModel = historyService.GetByPK(row.OrderNr.Value);
                    if (historyModel is null)
                    {
                        var result = IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.RTP_CannotOpenHistorische, Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                    }
                    else
                    {
                        IMainWindowViewModel mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
                        await mainWindowViewModel.SelectAndReplaceViewModelIfExists<IHistoricalOrderEditorViewModel>(vm => vm.InitFromRequestToPay(historyModel));
                    }
                }
                else
                {
                    var result = IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.RTP_CannotOpenHistorische, Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                }
            }
        }

        private void rtpSendresponse()
        {
            if (SelectedItemViewModel == null)
            {
                return;
            }
            IRequestToPayRequestItemViewModel _selectedItemViewModel = SelectedItemViewModel;
            if (_selectedItemViewModel != null)
            {
                // The request's LfdNr, not its OrderNr, is what the response job view model
                // receives, so the dialog opens already initialised for this request.
                long? orderNr = _selectedItemViewModel.LfdNr;
                IJobCreationRequestToPayResponseViewModel viewModel = IoC.Get<IJobCreationRequestToPayResponseViewModel>();
                viewModel.InitFromModel(orderNr);
                IoC.Get<IMainWindowViewModel>().ShowDialog(
                    "Zahlungsanforderungsantwort-Job für EBICS erstellen",
                    viewModel);
            }
        }
        #endregion
        #endregion
    }
}
