/*
 * Builds the balance overview grid: for a chosen balance date it loads every applicant account
 * with its last booked and value-date balances and its bank name, then filters which rows are
 * shown. LoadData passes a delegate to a LoadData overload that supplies a
 * CancellationTokenSource, fills balancesFromDb on a background task, and ends with
 * RefreshBalances, which projects that list into the bound Balances collection. Changing
 * SaldoDate, or a matching change notification from the account or balance service, aborts any
 * running load before starting a new one. Toggling ShowOnlyBalancedAccounts only re-filters what
 * is already loaded. Custom grid summaries add up only rows whose account currency is EUR.
 */
using System;
using System.Collections.Generic;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Evaluations;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using ProfiCash.Common;
using ProfiCash.Common.Resources;

using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.ViewModels.Base;
using System.Linq;
using Caliburn.Micro;
using ProfiCash.Helpers;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Grid;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Bars;
using DevExpress.Data;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using ProfiCash.Converters;
using DevExpress.Utils.Localization;

namespace ProfiCash.ViewModels.Evaluations
{
    [IoCRegistration (typeof(IBalanceOverviewViewModel), IoCInstantiationType.EachIndividual)]
    public class BalanceOverviewViewModel : DockingViewModel, IBalanceOverviewViewModel, ILoadDataViewModel
    {
        private readonly IApplicantAccountService applicantAccountService;
        private readonly IBalanceService balanceService;
        private readonly IBankService bankService;
        private readonly ITextService textService;

        #region Properties

        /// <summary>
        /// Filled once by CreateColumns from the constructor with ColumnInfo items whose FieldName
        /// paths point into IBalanceViewModel properties.
        /// </summary>
        public IEnumerable<IColumnInfo> Columns { get; set; }
        protected CancellationTokenSource cancelTokenSource;
        /// <summary>
        /// Created in the signaled state, so the first wait on this event returns without blocking.
        /// </summary>
        protected AutoResetEvent loadingCancelledEvent = new AutoResetEvent(true);

        /// <summary>
        /// Backing field for the filtered rows the grid shows; it is replaced with a new collection
        /// on each refresh rather than edited in place.
        /// </summary>
        private ObservableCollection<IBalanceViewModel> balances;

        /// <summary>
        /// Full, unfiltered result of the latest load; RefreshBalances filters this list, so
        /// changing the filter needs no database access.
        /// </summary>
        private List<IBalanceViewModel> balancesFromDb = new List<IBalanceViewModel>();

        /// <summary>
        /// Assigned a whole new ObservableCollection by RefreshBalances, so bindings see a property
        /// change instead of item changes.
        /// </summary>
        public ObservableCollection<IBalanceViewModel> Balances
        {
            get { return balances; }
            set { this.Set(ref balances, value); }
        }

        /// <summary>
        /// Defaults to today, so until the user picks an earlier date RefreshBalances takes its
        /// "today or later" branch.
        /// </summary>
        private DateTime saldoDate = DateTime.Today;

        public DateTime SaldoDate
        {
            get
            {
                return saldoDate;
            }

            set
            {
                // Re-setting the same date returns early and does not abort or reload.
                if(saldoDate != value)
                {
                    this.Set(ref saldoDate, value);
                    // Update is async void, so the setter returns before the new data is loaded.
                    Update();
                }
            }
        }

        /// <summary>
        /// Defaults to true, so accounts without any balance are hidden initially.
        /// </summary>
        private bool showOnlyBalancedAccounts = true;

        public bool ShowOnlyBalancedAccounts
        {
            get
            {
                return showOnlyBalancedAccounts;
            }

            set
            {
                if(showOnlyBalancedAccounts != value)
                {
                    this.Set(ref showOnlyBalancedAccounts, value);
                    // Only re-filters balancesFromDb; no reload happens when this flag changes.
                    RefreshBalances();
                }
            }
        }
        private bool showLoadingPanel;
        /// <summary>
        /// Unlike SaldoDate and ShowOnlyBalancedAccounts, this raises a change notification on
        /// every assignment, even when the value is the same.
        /// </summary>
        public bool ShowLoadingPanel 
        {
            get => showLoadingPanel;
            set
            {
                showLoadingPanel = value;
                RaisePropertyChanged(() => ShowLoadingPanel);
            }
        }

        /// <summary>
        /// Running accumulators for GenerateCustomSummary; they are fields because the grid calls
        /// that method once per step (start, each row, finalize) and the sum must survive between
        /// calls.
        /// </summary>
        protected decimal totalSum;
        protected decimal groupSum;
        /// <summary>
        /// Lazily created command cached by the GenerateCustomSummaryCommand getter.
        /// </summary>
        protected ICommand generateCustomSummaryCommand;

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Passes an empty Guid, the overview caption, client docking and vertical orientation to
        /// the base. Both services get GridDataChanged as a listener here; OnClosed removes them
        /// again.
        /// </summary>
        public BalanceOverviewViewModel(IBalanceService balanceService, IApplicantAccountService applicantAccountService, IBankService bankService, ITextService textService)
            : base(Guid.Empty, Captions.BalanceOverview_Caption, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Vertical)
        {
            this.applicantAccountService = applicantAccountService;
            this.balanceService = balanceService;
            this.bankService = bankService;
            this.textService = textService;

            applicantAccountService.AddNotifyListener(GridDataChanged);
            balanceService.AddNotifyListener(GridDataChanged);

            CreateColumns();

            // XtraLocalizer<GridControlStringId>.Active is static, so this replaces the grid text
            // localizer for every DevExpress grid in the process, not only this view.
            XtraLocalizer<GridControlStringId>.Active = new GridControlLocalizerEx();
        }

        /// <summary>
        /// Async void event handler; it reloads only when the notified property name is one that
        /// GlobalConstants.S_NOTIFY_ALL contains, and ignores every other notification.
        /// </summary>
        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            if ((GlobalConstants.S_NOTIFY_ALL).Contains(e.PropertyName))
            {
                // The running load is aborted and awaited first so the reload starts from a
                // stopped state instead of overlapping it.
                await AbortLoading();
                await LoadData();
            }
        }

        /// <summary>
        /// Builds the grid column definitions. Only the alias column has SortIndex 0 with ascending
        /// order, so the grid initially sorts by alias; all others have no sort. Columns with
        /// IsVisible false are still defined so they can be shown later.
        /// </summary>
        private void CreateColumns()
        {
            Columns = new List<ColumnInfo>
            {
                new ColumnInfo
                {
                    FieldName = "ApplicantAccount.Alias",
                    Header = Captions.BalanceOverview_AccountCaption,
                    SortIndex = 0,
                    SortOrder = DevExpress.Data.ColumnSortOrder.Ascending,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new GridColumnWidth(1, GridColumnUnitType.Star),
                    MinWidth = 40
                }, 
                new ColumnInfo
                {
                    IsVisible = false,
                    FieldName = "ApplicantAccount.BLZ",
                    Header = Captions.BalanceOverview_BLZCaption,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,

                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new GridColumnWidth(80),
                    MinWidth = 40
                }, 
                new ColumnInfo
                {
                    FieldName = "ApplicantAccount.IBAN",
                    Header = Captions.BalanceOverview_IBANCaption,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new GridColumnWidth(160),
                    MinWidth = 40,
                    Converter = new IbanToFormattedIban(),

                }, 
                new ColumnInfo
                {
                    FieldName = "BankName",
                    Header = Captions.Acc_Bankname,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,

                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new GridColumnWidth(160),
                    MinWidth = 40
                },
                new ColumnInfo
                {
                    FieldName = "ApplicantAccount.Inhaber",
                    Header = Captions.BalanceOverview_AccountOwnerCaption,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new GridColumnWidth(1, GridColumnUnitType.Star),
                    MinWidth = 50,
                },
                new ColumnInfo
                {
                    FieldName = "ApplicantAccount.Zusatz",
                    Header = Captions.BalanceOverview_ZusatzCaption,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new GridColumnWidth(1, GridColumnUnitType.Star),
                    MinWidth = 50,
                    IsVisible = false,
                }, 
                new ColumnInfo
                {
                    IsVisible = false,
                    FieldName = "ValutenSaldo.Datum",
                    Header = Captions.BalanceOverview_DateValutaCaption,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Mask = FormatStrings.DateMask,
                    MaskType = DevExpress.Xpf.Editors.MaskType.DateTime,
                    DisplayFormat = FormatStrings.DateMask,
                    Width = new GridColumnWidth(150),
                    MinWidth = 20,
                }, 
                new ColumnInfo
                {
                    IsVisible = false,
                    FieldName = "ValutenSaldo.EndSldAsDecimal",
                    Header = Captions.BalanceOverview_ValutaCaption,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Right,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Mask = FormatStrings.AmountMask,
                    MaskType = DevExpress.Xpf.Editors.MaskType.Numeric,
                    Width = new GridColumnWidth(100),
                    MinWidth = 50,
                }, 
                new ColumnInfo
                {
                    FieldName = "BuchSaldo.Datum",
                    Header = Captions.BalanceOverview_DateBuchCaption,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Mask = FormatStrings.DateMask,
                    MaskType = DevExpress.Xpf.Editors.MaskType.DateTime,
                    DisplayFormat = FormatStrings.DateMask,
                    Width = new GridColumnWidth(150),
                    MinWidth = 20,
                },
                new ColumnInfo
                {
                    FieldName = "BuchSaldo.EndSldAsDecimal",
                    CellStyleKey = "AmountCellStyle",
                    PrintCellStyleKey = "AmountPrintCellStyle",
                    Header = Captions.BalanceOverview_BuchCaption,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Right,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Mask = FormatStrings.AmountMask,
                    MaskType = DevExpress.Xpf.Editors.MaskType.Numeric,
                    Width = new GridColumnWidth(100),
                    MinWidth = 80,
                },
                new ColumnInfo
                {
                    FieldName = "BuchSaldo.WKZ",
                    Header = Captions.BalanceOverview_WKZCaption,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new GridColumnWidth(70),
                    MinWidth = 50,
                },
                new ColumnInfo()
                {
                    IsVisible = false,
                    FieldName = "ApplicantAccount.Nr",
                    Header = Captions.Acc_Nr
                },
                new ColumnInfo()
                {
                    IsVisible = false,
                    FieldName = "ApplicantAccount.BIC",
                    Header = Captions.Acc_BIC
                },
                new ColumnInfo()
                {
                    IsVisible = false,
                    FieldName = "ApplicantAccount.Kategorie",
                    Header = Captions.Acc_Kategorie
                },
                new ColumnInfo()
                {
                    IsVisible = false,
                    FieldName = "ApplicantAccount.KtoArt",
                    Header = Captions.Acc_AccountType,
                }
            };

            // The explicit ColumnInfo loop variable casts each IColumnInfo element, which works
            // because the list was built from ColumnInfo objects only.
            foreach(ColumnInfo column in Columns)
            {
                // Hidden columns lose their fixed widths (for example BLZ's 80 or the value-date
                // column's 150) and get star weight 10 with MinWidth 10, so if one is shown it
                // shares the remaining space with weight 10 against the weight 1 of the visible
                // star columns.
                if(!column.IsVisible)
                {
                    column.Width = new GridColumnWidth(10, GridColumnUnitType.Star);
                    column.MinWidth = 10;
                }
            }
        }

        /// <summary>
        /// Reads SaldoDate inside the background task, so the load uses whatever date is set when
        /// the task runs.
        /// </summary>
        public async Task LoadData()
        {
            await this.LoadData(async (CancellationTokenSource tks) =>
            {
                // From here until the loop ends, RefreshBalances (for example from the filter
                // toggle) sees this new, possibly partial list.
                balancesFromDb = new List<IBalanceViewModel>();

                // Passing the token means the task does not start at all if cancellation was
                // requested before it was scheduled.
                await Task.Run(() =>
                {
                    balancesFromDb.Clear();

                    // OrderBy is deferred, so the sort runs again each time applicantAccounts is
                    // enumerated: for each Select handed to the balance service and once more in
                    // the loop.
                    var applicantAccounts = applicantAccountService.GetAll(tks.Token).OrderBy(x => x.Nr);
                    // Booked and value-date balances are fetched in two batch calls for all
                    // aliases and then indexed by account alias in the loop below.
                    var buchSaldi = balanceService.GetLastBalancesBuByDateAndAliases(applicantAccounts.Select(x => x.Alias), SaldoDate);
                    var valutenSaldi = balanceService.GetLastBalancesVaByDateAndAliases(applicantAccounts.Select(x => x.Alias), SaldoDate);

                    foreach (var applicantAccount in applicantAccounts)
                    {
                        // Checked once per account, so an abort stops the loop between accounts by
                        // throwing OperationCanceledException.
                        tks.Token.ThrowIfCancellationRequested();
                        // Each row gets its own IBalanceViewModel from the IoC container.
                        var tmpBalVm = IoC.Get<IBalanceViewModel>();
                        tmpBalVm.ApplicantAccount = applicantAccount;
                        // Overwrites KtoArt on the account object assigned just above with the
                        // text the text service returns for it, so the hidden account-type column
                        // shows that text.
                        tmpBalVm.ApplicantAccount.KtoArt = textService.GetTextFromKontoArt(applicantAccount.KtoArt);
                        tmpBalVm.BuchSaldo = buchSaldi[applicantAccount.Alias];
                        tmpBalVm.ValutenSaldo = valutenSaldi[applicantAccount.Alias];
                        // Looks up the bank name by BLZ for the BankName column.
                        tmpBalVm.BankName = bankService.GetBankName(applicantAccount.BLZ);
                        balancesFromDb.Add(tmpBalVm);
                    }

                    // Runs inside Task.Run, so Balances is assigned from a thread-pool thread.
                    RefreshBalances();
                }, tks.Token);
            });
        }

        /// <summary>
        /// Created on first access and reused; each grid custom-summary event's arguments are
        /// passed to GenerateCustomSummary.
        /// </summary>
        public ICommand GenerateCustomSummaryCommand
        {
            get
            {
                return generateCustomSummaryCommand = generateCustomSummaryCommand ?? new DelegateCommand<CustomSummaryEventArgs>((x) =>
                {
                    GenerateCustomSummary(x);
                });
            }
        }

        public async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        #endregion Constructors

        #region Methode

        /// <summary>
        /// Three cases. With the filter on and a past SaldoDate, a row stays if either balance
        /// exists and is dated on or before that date: for SaldoDate yesterday, a booked balance
        /// dated today with no value balance is dropped, while one dated two days ago is kept. With
        /// the filter on and SaldoDate today or later, any row with at least one balance stays.
        /// With the filter off, every loaded account is shown, including those without balances.
        /// </summary>
        private void RefreshBalances()
        {
            if(ShowOnlyBalancedAccounts)
            {
                // Compares calendar dates only, so the time of day of SaldoDate or of a balance
                // date has no effect.
                if(SaldoDate.Date < DateTime.Today.Date)
                    Balances = new ObservableCollection<IBalanceViewModel>(balancesFromDb.Where(b => (b.BuchSaldo != null && b.BuchSaldo.Datum.Date <= SaldoDate.Date)
                                                                                                   || (b.ValutenSaldo != null && b.ValutenSaldo.Datum.Date <= SaldoDate.Date)));
                else
                    Balances = new ObservableCollection<IBalanceViewModel>(balancesFromDb.Where(b => b.BuchSaldo != null || b.ValutenSaldo != null));
            }
            else
            {
                Balances = new ObservableCollection<IBalanceViewModel>(balancesFromDb);
            }
        }

        /// <summary>
        /// This is async void because the SaldoDate setter cannot await. Any running load is
        /// aborted first so that two loads do not write balancesFromDb at the same time.
        /// </summary>
        private async void Update()
        {
            // Because the reload reads SaldoDate, which the setter has already stored, it uses the
            // newly chosen date.
            await AbortLoading();
            await LoadData();
        }

        protected override void ExecutePrintCommand()
        {
            // The grid service hands over the grid's printable link; it is wrapped in a one-item
            // list and combined with the overview print title by AddPrintTemplate.
            ServiceContainer.GetService<Interfaces.Behaviors.IGridControlService>().PrintGrid((link) =>
            {
                var links = new List<TemplatedLink>();
                links.Add(link);
                return AddPrintTemplate(Captions.BalanceOverview_Print_Document_Title, links);
            }, false);
        }

        /// <summary>
        /// Removing both listeners registered in the constructor stops notifications from reloading
        /// a closed view; this runs before the base close logic.
        /// </summary>
        public override void OnClosed()
        {
            applicantAccountService.RemoveNotifyListener(GridDataChanged);
            balanceService.RemoveNotifyListener(GridDataChanged);

            base.OnClosed();
        }

        /// <summary>
        /// The grid calls this in three phases: Start resets the accumulator, Calculate runs per
        /// row, Finalize writes the result. Only rows whose ApplicantAccount.WKZ equals "EUR" are
        /// added; other currencies and rows without an account add nothing, and a null field value
        /// counts as 0. Example: rows EUR 100.50, USD 200 and EUR with no value give 100.50. The
        /// currency comes from the account, not from the booked balance's WKZ column.
        /// </summary>
        protected void GenerateCustomSummary(CustomSummaryEventArgs e)
        {
            GridSummaryItem item = e.Item as GridSummaryItem;
            if(e.IsTotalSummary)
            {
                switch(e.SummaryProcess)
                {
                    case CustomSummaryProcess.Start:
                        totalSum = 0.0M;
                        break;

                    case CustomSummaryProcess.Calculate:
                        var tmpBal = (IBalanceViewModel)e.Row;
                        // The cast unboxes, so the field value must be a boxed decimal; any other
                        // boxed numeric type throws InvalidCastException.
                        if(tmpBal?.ApplicantAccount?.WKZ == "EUR")
                            totalSum += (decimal)(e.FieldValue ?? 0.0M);
                        break;

                    case CustomSummaryProcess.Finalize:
                        e.TotalValue = totalSum;
                        break;

                    default:
                        break;
                }
            }
            // Checked separately rather than as an else branch, and with its own accumulator, so
            // group and total summaries never reset each other's sums.
            if(e.IsGroupSummary)
            {
                switch(e.SummaryProcess)
                {
                    case CustomSummaryProcess.Start:
                        groupSum = 0.0M;
                        break;

                    case CustomSummaryProcess.Calculate:
                        var tmpBal = (IBalanceViewModel)e.Row;
                        if(tmpBal?.ApplicantAccount?.WKZ == "EUR")
                            groupSum += (decimal)(e.FieldValue ?? 0.0M);
                        break;

                    case CustomSummaryProcess.Finalize:
                        e.TotalValue = groupSum;
                        break;

                    default:
                        break;
                }
            }
        }

        #endregion Methode
    }
}
