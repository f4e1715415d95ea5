/*
 * Dashboard tile that lists payment orders due up to a date taken from per-view settings and
 * reloads that list when payment orders change. The constructor sets up the refresh and settings
 * caption buttons, builds the grid columns, starts the first load and subscribes GridDataChanged
 * to three change sources. OnClosed removes those same subscriptions. LoadData works out the due
 * date, fetches and wraps the orders on a worker thread under a cancellation token, then swaps
 * them into PaymentOrders on the calling context. CalculateDueDate and SetDisplayName read the
 * same settings dictionaries keyed by VIEWID, so the query date and the caption follow the same
 * choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Properties;

namespace ProfiCash.ViewModels.Dashboard
{
    /// <summary>
    /// Registered as transient, so each resolution yields a separate tile instance that holds its
    /// own listener registrations.
    /// </summary>
    [IoCRegistration(typeof(IDuePaymentOrderOverviewViewModel), IoCInstantiationType.Transient)]
    public class DuePaymentOrderOverviewViewModel : DashboardItemViewModel, IDuePaymentOrderOverviewViewModel
    {
        #region Constants

        /// <summary>
        /// Used as the key into every settings dictionary read here, as the base view id, and as
        /// the argument to the preference dialog; a different value would no longer find previously
        /// stored settings.
        /// </summary>
        private const string VIEWID = @"DuePaymentOrderOverview";

        #endregion Constants

        #region Fields

        private readonly IDashboardService dashboardService;

        /// <summary>
        /// Created lazily by the PaymentOrders getter, and ReplaceRange in LoadData is the only
        /// place this class changes its contents.
        /// </summary>
        private ObservableRangeCollection<IDashboardPaymentOrderItemViewModel> paymentOrders;

        private ICommand rowDoubleClickCommand;

        private IDashboardPaymentOrderItemViewModel selectedItemViewModel;

        /// <summary>
        /// Holds the date used by the last query; Configure compares a freshly calculated date
        /// against it to decide whether a reload is needed.
        /// </summary>
        private DateTime dueDate;

        #endregion Fields

        #region Properties

        /// <inheritdoc />
        public IEnumerable<IColumnInfo> Columns { get; set; }

        /// <inheritdoc />
        public ObservableRangeCollection<IDashboardPaymentOrderItemViewModel> PaymentOrders => paymentOrders ?? (paymentOrders = new ObservableRangeCollection<IDashboardPaymentOrderItemViewModel>());

        /// <inheritdoc />
        public ICommand RowDoubleClickCommand => rowDoubleClickCommand ?? (rowDoubleClickCommand = new DelegateCommand(OnRowDoubleClick));

        /// <inheritdoc />
        public IDashboardPaymentOrderItemViewModel SelectedItemViewModel
        {
            get => selectedItemViewModel;
            set
            {
                selectedItemViewModel = value;
                // Change notification is raised on every set, even when the same item is assigned
                // again.
                RaisePropertyChanged(() => SelectedItemViewModel);
            }
        }

        #endregion Properties

        #region Constructor

        public DuePaymentOrderOverviewViewModel(IDashboardService dashboardService)
            : base(VIEWID, DevExpress.Xpf.LayoutControl.Dock.Left, Orientation.Horizontal)
        {
            this.dashboardService = dashboardService;

            // Called before the buttons and the first load so that the caption already reflects
            // the stored period choice.
            SetDisplayName();
            CaptionButtonAGlyph = "16px/symbol-refresh.png";
            CaptionButtonACommand = new DelegateCommand(async () => await LoadData());
            CaptionButtonATooltip = Captions.Dashboard_DuePaymentOrderOverview_RefreshButtonTooltip;
            CaptionButtonBGlyph = "16px/gear.png";
            CaptionButtonBCommand = new DelegateCommand(Configure);
            CaptionButtonBTooltip = Captions.Dashboard_DuePaymentOrderOverview_SettingsButtonTooltip;
            CaptionTemplateSelector = new DashboardItemCaptionTemplateSelector { DashboardItemCaptionTemplate = @"DashboardItemCaptionTemplate" };

            // Columns are built synchronously before Init runs; Init is async void, so the
            // constructor returns while the first load is still in progress.
            CreateColumns();
            Init();

            // These three registrations must match the removals in OnClosed exactly, otherwise
            // GridDataChanged would keep being called after the tile is closed.
            IoC.Get<IPaymentOrderService>().AddNotifyListener(GridDataChanged);
            IoC.Get<IApplicantAccountService>().AddNotifyListener(GridDataChanged);
            var globalChangeNotifyService = IoC.Get<Interfaces.Common.IGlobalChangeNotifyRegistry>();
            globalChangeNotifyService.AddListener(GridDataChanged, "IPaymentOrder");
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Reloads when the hint is "IPaymentOrder" or the property name is in S_NOTIFY_ALL; any
        /// other notification is ignored. Being async void, a failure here cannot be observed by
        /// whoever raised the notification.
        /// </summary>
        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            if (e.Hint == "IPaymentOrder" || GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // A running load is aborted first because LoadData is not meant to run alongside
                // itself.
                await this.AbortLoading();
                await this.LoadData();
            }
        }

        /// <inheritdoc />
        public override void OnClosed()
        {
            // Mirrors the registrations made in the constructor, with the same handler and the
            // same "IPaymentOrder" hint.
            IoC.Get<IPaymentOrderService>().RemoveNotifyListener(GridDataChanged);
            IoC.Get<IApplicantAccountService>().RemoveNotifyListener(GridDataChanged);
            var globalChangeNotifyService = IoC.Get<Interfaces.Common.IGlobalChangeNotifyRegistry>();
            globalChangeNotifyService.RemoveListener(GridDataChanged, "IPaymentOrder");

            base.OnClosed();
        }

        /// <summary>
        /// Async void wrapper that lets the constructor start loading without awaiting.
        /// </summary>
        private async void Init()
        {
            await LoadData();
        }

        /// <inheritdoc />
        public override async Task LoadData()
        {
            // we silently assume that this routine is not running concurrently with itself( e.g. call from
            // `Init` and user input).
            dueDate = CalculateDueDate();
            // The base overload supplies the token source tks that the worker code and the
            // cancellation checks use.
            await this.LoadData(async (tks) =>
            {
                var models = new List<IDashboardPaymentOrderItemViewModel>();

                // The service query and the per-item view model creation run off the calling
                // thread; models is only read again after this await completes.
                await Task.Run(() =>
                {
                    var data = dashboardService.GetDuePaymentOrders(dueDate, tks.Token);
                    data.ForEach((x) =>
                    {
                        var vm = IoC.Get<IDashboardPaymentOrderItemViewModel>();
                        vm.InitFromModel(x);
                        models.Add(vm);
                        // Checked after each item, so an abort stops the loop partway and throws,
                        // ReplaceRange below is not reached, and the grid keeps its previous rows.
                        tks.Token.ThrowIfCancellationRequested();
                    });
                }, tks.Token);

                // The grid service can be null, for example when no view is attached, hence the
                // null-conditional calls; BeginEdit and EndEdit bracket the bulk replacement.
                var grid = ServiceContainer.GetService<IGridControlService>();
                grid?.BeginEdit();
                // Replaces the whole contents; an empty query result leaves the list empty.
                PaymentOrders.ReplaceRange(models);
                grid?.EndEdit();
            });
        }

        /// <inheritdoc />
        public override async Task AbortLoading()
        {
            // Delegates to the shared static helper with this instance.
            await ILoadDataHelper.AbortLoading(this);
        }

        /// <summary>
        /// Rows sort ascending by DueDate first and then by AAlias; SortIndex -1 leaves a column
        /// out of the sort. Star widths are relative: 25+40+40+25+20+10 = 160, so DueDate gets
        /// 25/160, about 16% of the width.
        /// </summary>
        private void CreateColumns()
        {
            Columns = new List<ColumnInfo>
            {
                new ColumnInfo
                {
                    FieldName = @"DueDate",
                    Header = Captions.Dashboard_DuePaymentOrderOverview_faelligHeader,
                    SortIndex = 0,
                    SortOrder = ColumnSortOrder.Ascending,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new GridColumnWidth(25, GridColumnUnitType.Star),
                    Mask = FormatStrings.DateMask,
                    MaskType = DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret,
                    MinWidth = 10
                },
                new ColumnInfo
                {
                    FieldName = @"AAlias",
                    Header = Captions.Dashboard_DuePaymentOrderOverview_AAliasHeader,
                    SortIndex = 1,
                    SortOrder = ColumnSortOrder.Ascending,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new GridColumnWidth(40, GridColumnUnitType.Star),
                    MinWidth = 10
                },
                new ColumnInfo
                {
                    FieldName = @"EName",
                    Header = Captions.Dashboard_DuePaymentOrderOverview_EAliasHeader,
                    SortIndex = -1,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new GridColumnWidth(40, GridColumnUnitType.Star),
                    MinWidth = 10
                },
                new ColumnInfo
                {
                    FieldName = @"Betrag",
                    Header = Captions.Dashboard_DuePaymentOrderOverview_BetragHeader,
                    SortIndex = -1,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    MaskType = DevExpress.Xpf.Editors.MaskType.Numeric,
                    Mask = FormatStrings.AmountMask,
                    Width = new GridColumnWidth(25, GridColumnUnitType.Star),
                    CellStyleKey = @"AmountCellStyle",
                    MinWidth = 10
                },
                new ColumnInfo
                {
                    FieldName = @"WKZ",
                    Header = Captions.Dashboard_DuePaymentOrderOverview_WKZHeader,
                    SortIndex = -1,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new GridColumnWidth(20, GridColumnUnitType.Star),
                    MinWidth = 10
                },
                new ColumnInfo
                {
                    FieldName = @"TypeAbbreviation",
                    Header = @"Typ",
                    SortIndex = -1,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new GridColumnWidth(10, GridColumnUnitType.Star),
                    MinWidth = 10
                }
            };
        }

        /// <summary>
        /// Opens the period dialog, refreshes the caption, and reloads only when the resulting date
        /// differs. For example, switching from Today to OneWeek moves the date by 7 days and
        /// reloads, while switching from OneWeek to a custom value of 7 days yields the same date,
        /// so only the caption changes.
        /// </summary>
        private async void Configure()
        {
            // open just the payment period dialog
            await IoC.Get<IMainWindowViewModel>().ShowDuePaymentPeriodPreferenceView(VIEWID);

            // update display name if required
            SetDisplayName();

            // check and possibly update selected payment period
            var newDueDate = CalculateDueDate();
            // Comparing against the stored date avoids a needless reload when the user confirms an
            // unchanged setting.
            if (newDueDate != dueDate)
            {
                dueDate = newDueDate;
                await LoadData();
            }
        }

        /// <summary>
        /// The editor receives a clone of the selected order, so it works on a copy rather than on
        /// the instance shown in this grid.
        /// </summary>
        private void OnRowDoubleClick()
        {
            IoC.Get<IMainWindowViewModel>()
               ?.SelectAndAddViewModelIfNotExists<IPaymentOrderEditorViewModel>(vm => { vm.InitFromModel((IPaymentOrder)SelectedItemViewModel.PaymentOrder.Clone()); }, null, @"edit");
        }

        private async void GlobalItemChanged(object sender, ChangeArgs e)
        {
            // Only these three item-change property names trigger a reload.
            if (e.PropertyName == "sadditem" || e.PropertyName == "schgitem" || e.PropertyName == "sdelitem")
            {
                await this.LoadData();
            }
        }

        /// <summary>
        /// Calculates the due date based on the user settings.
        /// </summary>
        /// <returns>the date at which all due payment orders should be included</returns>
        private DateTime CalculateDueDate()
        {
            // either the user selection SHALL be used or the preselection.
            if (Settings.Default.DashboardDuePaymentPeriodPreselectionModes == null ||
                !Settings.Default.DashboardDuePaymentPeriodPreselectionModes.ContainsKey(VIEWID) ||
                Settings.Default.DashboardDuePaymentPeriodPreselectionModes[VIEWID])
            {
                // Reached when the mode dictionary is missing, the key is missing or the mode is
                // true; only an explicit false falls through to the custom day count below. Today
                // is the default when no preset is stored.
                var payValue = DuePaymentPeriod.Today;
                if (Settings.Default.DashboardDuePaymentPeriodPreselectionValues != null &&
                    Settings.Default.DashboardDuePaymentPeriodPreselectionValues.ContainsKey(VIEWID))
                {
                    var cast = Settings.Default.DashboardDuePaymentPeriodPreselectionValues[VIEWID];
                    // The stored number is cast to the enum; a value matching no case falls to the
                    // default branch and yields today.
                    payValue = (DuePaymentPeriod)cast;
                }

                switch (payValue)
                {
                    case DuePaymentPeriod.Today: return DateTime.Today;
                    case DuePaymentPeriod.OneDay: return DateTime.Today.AddDays(1);
                    case DuePaymentPeriod.OneWeek: return DateTime.Today.AddDays(7);
                    case DuePaymentPeriod.TwoWeeks: return DateTime.Today.AddDays(14);
                    // AddMonths clamps to the month's last day, so 31 January gives 28 or 29
                    // February.
                    case DuePaymentPeriod.OneMonth: return DateTime.Today.AddMonths(1);
                    default: return DateTime.Today;
                }
            }

            // The custom day count defaults to 1, giving tomorrow; a stored 0 gives today and a
            // negative value gives a past date.
            var customValue = 1;
            if (Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues != null &&
                Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues.ContainsKey(VIEWID))
            {
                customValue = Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues[VIEWID];
            }

            return DateTime.Today.AddDays(customValue);
        }

        /// <summary>
        /// Repeats the branch tests of CalculateDueDate so the caption names the same period the
        /// query uses; both methods must change together.
        /// </summary>
        private void SetDisplayName()
        {
            var displayCaption = String.Empty;
            if (Settings.Default.DashboardDuePaymentPeriodPreselectionModes == null ||
                !Settings.Default.DashboardDuePaymentPeriodPreselectionModes.ContainsKey(VIEWID) ||
                Settings.Default.DashboardDuePaymentPeriodPreselectionModes[VIEWID])
            {
                var payValue = DuePaymentPeriod.Today;
                if (Settings.Default.DashboardDuePaymentPeriodPreselectionValues != null &&
                    Settings.Default.DashboardDuePaymentPeriodPreselectionValues.ContainsKey(VIEWID))
                {
                    var cast = Settings.Default.DashboardDuePaymentPeriodPreselectionValues[VIEWID];
                    payValue = (DuePaymentPeriod)cast;
                }

                switch (payValue)
                {
                    case DuePaymentPeriod.OneDay:
                        displayCaption = Captions.Dashboard_DuePaymentOrderOverview_PresetOneDayCaption;
                        break;
                    case DuePaymentPeriod.OneWeek:
                        displayCaption = Captions.Dashboard_DuePaymentOrderOverview_PresetOneWeekCaption;
                        break;
                    case DuePaymentPeriod.TwoWeeks:
                        displayCaption = Captions.Dashboard_DuePaymentOrderOverview_PresetTwoWeeksCaption;
                        break;
                    case DuePaymentPeriod.OneMonth:
                        displayCaption = Captions.Dashboard_DuePaymentOrderOverview_PresetOneMonthCaption;
                        break;
                    // Covers Today as well as any stored value that matches none of the cases
                    // above.
                    default:
                        displayCaption = Captions.Dashboard_DuePaymentOrderOverview_PresetTodayCaption;
                        break;
                }
            }
            else
            {
                var customValue = 1;
                if (Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues != null &&
                    Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues.ContainsKey(VIEWID))
                {
                    customValue = Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues[VIEWID];
                }

                // Only counts above 1 take the plural word, so 1, 0 and negative counts use the
                // singular; for example 3 is formatted with Days.
                var plural = customValue > 1 ? Captions.Days : Captions.Day;
                displayCaption = string.Format(Captions.Dashboard_DuePaymentOrderOverview_CustomCaption,
                    customValue,
                    plural);
            }

            // The period text from either branch is inserted into the outer caption template.
            DisplayName = string.Format(Captions.Dashboard_DuePaymentOrderOverview_Caption, displayCaption);
        }

        #endregion Methods
    }
}
