/*
 * Drives a dashboard panel that lists foreign payment orders due up to a date taken from per-view
 * user settings. The constructor sets up the refresh and settings caption buttons, builds the grid
 * columns, starts a first load without awaiting it, and subscribes to change notifications from
 * the foreign orders and foreign customer services; OnClosed removes those subscriptions. LoadData
 * computes the due date and then, through the base class's cancellable load, fetches orders on a
 * worker thread, wraps each one in an item view model and replaces the contents of PaymentOrders.
 * CalculateDueDate and SetDisplayName read the same three settings dictionaries, so the caption
 * and the queried date follow the same choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.Dashboard;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Properties;
using ProfiCash.ViewModels.Base;
using Docking = DevExpress.Xpf.LayoutControl;
using Editors = DevExpress.Xpf.Editors;
using Grid = DevExpress.Xpf.Grid;

namespace ProfiCash.ViewModels.Dashboard
{
    [IoCRegistration(typeof(IDueForeignPaymentOrderOverviewViewModel), IoCInstantiationType.InstancePerDependency)]
    public class DueForeignPaymentOrderOverviewViewModel : DashboardItemViewModel, IDueForeignPaymentOrderOverviewViewModel
    {
        /// <summary>
        /// Passed to the base constructor and used as the key into all three
        /// DashboardDuePaymentPeriod settings dictionaries, so changing it leaves previously saved
        /// period settings unread.
        /// </summary>
        private const string VIEWID = "DueForeignPaymentOrderOverview";
        private IDashboardService dashboardService;

        private ObservableRangeCollection<IDashboardForeignPaymentOrderItemViewModel> paymentOrders;
        private ICommand rowDoubleClickCommand;

        private IDashboardForeignPaymentOrderItemViewModel selectedItemViewModel;

        /// <summary>
        /// LoadData recomputes this date on every call; Configure compares a fresh value against it
        /// to decide whether a reload is needed.
        /// </summary>
        private DateTime dueDate;

        /// <summary>
        /// Assigned once by CreateColumns during construction.
        /// </summary>
        public IEnumerable<IColumnInfo> Columns { get; set; }

        /// <summary>
        /// Created on first access and then only cleared and refilled, so bindings keep pointing at
        /// the same collection instance.
        /// </summary>
        public ObservableRangeCollection<IDashboardForeignPaymentOrderItemViewModel> PaymentOrders => this.paymentOrders ?? (this.paymentOrders = new ObservableRangeCollection<IDashboardForeignPaymentOrderItemViewModel>());

        public System.Windows.Input.ICommand RowDoubleClickCommand => this.rowDoubleClickCommand ?? (this.rowDoubleClickCommand = new DelegateCommand(this.OnRowDoubleClick));

        /// <summary>
        /// Bound to the grid's current row; OnRowDoubleClick reads the order from it.
        /// </summary>
        public IDashboardForeignPaymentOrderItemViewModel SelectedItemViewModel
        {
            get { return this.selectedItemViewModel; }
            set { this.selectedItemViewModel = value; this.RaisePropertyChanged(() => this.SelectedItemViewModel); }
        }
        public DueForeignPaymentOrderOverviewViewModel(IDashboardService dashboardService) : base(VIEWID, Docking::Dock.Left, System.Windows.Controls.Orientation.Horizontal)
        {
            this.dashboardService = dashboardService;

            // Sets the caption from the stored period before any data arrives, so the panel title
            // is correct while the first load runs.
            this.SetDisplayName();

            this.CaptionButtonAGlyph = "16px/symbol-refresh.png";
            // The refresh button reruns LoadData, which recomputes the due date from today, so a
            // refresh after midnight shifts the window forward.
            this.CaptionButtonACommand = new DelegateCommand(async () => { await this.LoadData(); });
            this.CaptionButtonATooltip = Captions.Dashboard_DuePaymentOrderOverview_RefreshButtonTooltip;

            this.CaptionButtonBGlyph = "16px/gear.png";
            this.CaptionButtonBCommand = new DelegateCommand(this.Configure);
            this.CaptionButtonBTooltip = Captions.Dashboard_DuePaymentOrderOverview_SettingsButtonTooltip;

            this.CaptionTemplateSelector = new DashboardItemCaptionTemplateSelector { DashboardItemCaptionTemplate = "DashboardItemCaptionTemplate" };

            this.CreateColumns();
            // Init is async void, so the constructor returns before the first load finishes, and
            // exceptions from that load do not reach the code that created this view model.
            this.Init();
            // Both services report through GridDataChanged; OnClosed must remove the same two
            // listeners.
            IoC.Get<IForeignOrdersService>().AddNotifyListener(this.GridDataChanged);
            IoC.Get<IForeignCustomerService>().AddNotifyListener(this.GridDataChanged);
        }

        /// <summary>
        /// Ignores notifications whose PropertyName is not in S_NOTIFY_ALL. For matching ones, it
        /// cancels any load that is still running before it starts a new load.
        /// </summary>
        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                await this.AbortLoading();
                await this.LoadData();
            }
        }
        
        /// <summary>
        /// Unsubscribes from both services before the base close logic runs.
        /// </summary>
        public override void OnClosed()
        {
            IoC.Get<IForeignOrdersService>().RemoveNotifyListener(this.GridDataChanged);
            IoC.Get<IForeignCustomerService>().RemoveNotifyListener(this.GridDataChanged);

            base.OnClosed();
        }

        private async void Init()
        {
            await this.LoadData();
        }

        public override async Task LoadData()
        {
            // Computed before the load starts, so the worker lambda reads one fixed date for the
            // whole fetch.
            this.dueDate = this.CalculateDueDate();

            // The base overload supplies tks, whose Token the worker and the item loop observe;
            // AbortLoading goes through ILoadDataHelper to cancel it.
            await this.LoadData(
                async (tks) =>
                    {
                        var models = new List<IDashboardForeignPaymentOrderItemViewModel>();

                        // The service call and the creation of the item view models run off the
                        // calling thread; passing the token also keeps the task from starting if
                        // cancellation was already requested.
                        await Task.Run(
                            () =>
                                {
                                    var paymentOrderList = this.dashboardService.GetDueForeignPaymentOrders(this.dueDate, tks.Token);

                                    paymentOrderList.ForEach(
                                        x =>
                                            {
                                                var paymentOrderVm =
                                                    IoC.Get<IDashboardForeignPaymentOrderItemViewModel>();

                                                // Fills each of faellig and DueDate from the other
                                                // when it is at or before NullDate. If only one of
                                                // them is set, both end up with that value; if both
                                                // are unset, both stay unset. This changes the model
                                                // objects the service returned.
                                                if (x.faellig <= NullDate)
                                                {
                                                    x.faellig = x.DueDate;
                                                }

                                                if (x.DueDate <= NullDate)
                                                {
                                                    x.DueDate = x.faellig;
                                                }

                                                paymentOrderVm.InitFromModel(x);
                                                models.Add(paymentOrderVm);

                                                // Checked after each item, so an abort stops partway
                                                // through. The exception leaves Task.Run, so the
                                                // Clear and AddRange below are skipped and the rows
                                                // from the previous load stay visible.
                                                tks.Token.ThrowIfCancellationRequested();
                                            });
                                },
                            tks.Token);

                        // Runs only after the whole list has been built, so the grid never shows a
                        // partial result. AddRange adds the new items as one range.
                        this.PaymentOrders.Clear();
                        this.PaymentOrders.AddRange(models);
                    });
        }

        public override async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        /// <summary>
        /// Sorts by DueDate and then by AAlias, both ascending; a SortIndex of -1 leaves a column
        /// unsorted. The widths are star-proportional: 25+40+40+25+20+10 = 160 parts, so the
        /// DueDate column gets 25/160, about 16% of the grid width. All columns are read-only, and
        /// the amount column uses the numeric AmountMask and the AmountCellStyle resource.
        /// </summary>
        private void CreateColumns()
        {
            this.Columns =
                new List<ColumnInfo>
                    {
                        new ColumnInfo
                            {
                                FieldName = nameof(IDashboardForeignPaymentOrder.DueDate),
                                Header = Captions.Dashboard_DuePaymentOrderOverview_faelligHeader,
                                SortIndex = 0,
                                SortOrder = ColumnSortOrder.Ascending,
                                ReadOnly = true,
                                EditSettingsHorizontalAlignment =
                                    Editors.Settings.EditSettingsHorizontalAlignment.Left,
                                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                Width = new Grid.GridColumnWidth(25, Grid.GridColumnUnitType.Star),
                                Mask = FormatStrings.DateMask,
                                MaskType = Editors.MaskType.DateTimeAdvancingCaret,
                                MinWidth = 10
                            },
                        new ColumnInfo
                            {
                                FieldName = nameof(IDashboardForeignPaymentOrder.AAlias),
                                Header = Captions.Dashboard_DuePaymentOrderOverview_AAliasHeader,
                                SortIndex = 1,
                                SortOrder = ColumnSortOrder.Ascending,
                                ReadOnly = true,
                                EditSettingsHorizontalAlignment =
                                    Editors.Settings.EditSettingsHorizontalAlignment.Left,
                                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                Width = new Grid.GridColumnWidth(40, Grid.GridColumnUnitType.Star),
                                MinWidth = 10
                            },
                        new ColumnInfo
                            {
                                FieldName = nameof(IDashboardForeignPaymentOrder.EName),
                                Header = Captions.Dashboard_DuePaymentOrderOverview_EAliasHeader,
                                SortIndex = -1,
                                ReadOnly = true,
                                EditSettingsHorizontalAlignment =
                                    Editors.Settings.EditSettingsHorizontalAlignment.Left,
                                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                Width = new Grid.GridColumnWidth(40, Grid.GridColumnUnitType.Star),
                                MinWidth = 10
                            },
                        new ColumnInfo
                            {
                                FieldName = nameof(IDashboardForeignPaymentOrder.Betrag),
                                Header = Captions.Dashboard_DuePaymentOrderOverview_BetragHeader,
                                SortIndex = -1,
                                ReadOnly = true,
                                EditSettingsHorizontalAlignment =
                                    Editors.Settings.EditSettingsHorizontalAlignment.Right,
                                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                MaskType = Editors.MaskType.Numeric,
                                Mask = FormatStrings.AmountMask,
                                Width = new Grid.GridColumnWidth(25, Grid.GridColumnUnitType.Star),
                                CellStyleKey = "AmountCellStyle",
                                MinWidth = 10
                            },
                        new ColumnInfo
                            {
                                FieldName = nameof(IDashboardForeignPaymentOrder.WKZ),
                                Header = Captions.Dashboard_DuePaymentOrderOverview_WKZHeader,
                                SortIndex = -1,
                                ReadOnly = true,
                                EditSettingsHorizontalAlignment =
                                    Editors.Settings.EditSettingsHorizontalAlignment.Left,
                                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                Width = new Grid.GridColumnWidth(20, Grid.GridColumnUnitType.Star),
                                MinWidth = 10
                            },
                        new ColumnInfo
                            {
                                FieldName = nameof(IDashboardForeignPaymentOrder.TypeAbbreviation),
                                Header = "Typ",
                                SortIndex = -1,
                                ReadOnly = true,
                                EditSettingsHorizontalAlignment = Editors.Settings.EditSettingsHorizontalAlignment.Left,
                                HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                Width = new Grid.GridColumnWidth(10, Grid.GridColumnUnitType.Star),
                                MinWidth = 10
                            }
                    };
        }

        /// <summary>
        /// Awaits the period preference dialog, then always refreshes the caption but reloads only
        /// when the resulting date differs. For example, switching from the OneWeek preset to a
        /// custom 7 days gives Today+7 both times, so the caption changes and no reload happens.
        /// </summary>
        private async void Configure()
        {
            await IoC.Get<IMainWindowViewModel>().ShowDuePaymentPeriodPreferenceView(DueForeignPaymentOrderOverviewViewModel.VIEWID);
            this.SetDisplayName();

            var newDueDate = this.CalculateDueDate();

            if (newDueDate != this.dueDate)
            {
                this.dueDate = newDueDate;
                await this.LoadData();
            }
        }

        /// <summary>
        /// Opens the international payment order view, or selects it if it already exists, and
        /// initializes it for the selected order. Nothing happens if IoC returns no main window
        /// view model.
        /// </summary>
        private void OnRowDoubleClick()
        {
            IoC.Get<IMainWindowViewModel>()
                ?.SelectAndAddViewModelIfNotExists<IInternationalPaymentOrderViewModel>(
                    vm =>
                        {
                            // Builds the init string from a fixed tab-separated prefix followed by
                            // the selected order's AufLfd. SelectedItemViewModel must be set when
                            // the double-click fires.
                            vm.InitFromModel("248\t1055\t " + this.SelectedItemViewModel.PaymentOrder.AufLfd);
                        });
        }

        /// <summary>
        /// Reloads only for the three item add, change and delete property names and ignores every
        /// other notification.
        /// </summary>
        private async void GlobalItemChanged(object sender, ChangeArgs e)
        {
            if (e.PropertyName == "sadditem" || e.PropertyName == "schgitem" || e.PropertyName == "sdelitem")
            {
                await this.LoadData();
            }
        }


        /// <summary>
        /// A null mode dictionary, a missing VIEWID entry or a true entry selects preset mode; only
        /// an explicit false selects a custom day count. In preset mode, OneMonth uses AddMonths,
        /// which clamps to the last day of the shorter month (January 31 becomes February 28 or
        /// 29). An unrecognized stored value falls through to Today.
        /// </summary>
        private DateTime CalculateDueDate()
        {
            if (Settings.Default.DashboardDuePaymentPeriodPreselectionModes == null ||
                !Settings.Default.DashboardDuePaymentPeriodPreselectionModes.ContainsKey(VIEWID) ||
                Settings.Default.DashboardDuePaymentPeriodPreselectionModes[VIEWID])
            {
                var duePeriod = DuePaymentPeriod.Today;
                if (Settings.Default.DashboardDuePaymentPeriodPreselectionValues != null &&
                    Settings.Default.DashboardDuePaymentPeriodPreselectionValues.ContainsKey(VIEWID))
                {
                    // The stored number is cast straight to the enum; values with no matching case
                    // reach the default branch.
                    duePeriod = (DuePaymentPeriod) Settings.Default.DashboardDuePaymentPeriodPreselectionValues[VIEWID];
                }

                switch (duePeriod)
                {
                    case DuePaymentPeriod.Today:
                        return DateTime.Today;
                    case DuePaymentPeriod.OneDay:
                        return DateTime.Today.AddDays(1);
                    case DuePaymentPeriod.OneWeek:
                        return DateTime.Today.AddDays(7);
                    case DuePaymentPeriod.TwoWeeks:
                        return DateTime.Today.AddDays(14);
                    case DuePaymentPeriod.OneMonth:
                        return DateTime.Today.AddMonths(1);
                    default:
                        return DateTime.Today;
                }
            }
            else
            {
                // Defaults to one day when nothing is stored. A stored 0 yields today, and a
                // negative value yields a date in the past.
                var customPeriodSize = 1;
                if (Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues != null && Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues.ContainsKey(VIEWID))
                {
                    customPeriodSize = Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues[VIEWID];
                }

                return DateTime.Today.AddDays(customPeriodSize);
            }
        }

        /// <summary>
        /// Repeats CalculateDueDate's branch logic to choose the caption text, so both methods must
        /// change together.
        /// </summary>
        private void SetDisplayName()
        {
            var periodCaption = string.Empty;

            if (Settings.Default.DashboardDuePaymentPeriodPreselectionModes == null ||
                !Settings.Default.DashboardDuePaymentPeriodPreselectionModes.ContainsKey(VIEWID) ||
                Settings.Default.DashboardDuePaymentPeriodPreselectionModes[VIEWID])
            {
                var duePeriod = DuePaymentPeriod.Today;
                if (Settings.Default.DashboardDuePaymentPeriodPreselectionValues != null &&
                    Settings.Default.DashboardDuePaymentPeriodPreselectionValues.ContainsKey(VIEWID))
                {
                    duePeriod = (DuePaymentPeriod) Settings.Default.DashboardDuePaymentPeriodPreselectionValues[VIEWID];
                }

                switch (duePeriod)
                {
                    case DuePaymentPeriod.Today:
                    default:
                        periodCaption = Captions.Dashboard_DuePaymentOrderOverview_PresetTodayCaption;
                        break;
                    case DuePaymentPeriod.OneDay:
                        periodCaption = Captions.Dashboard_DuePaymentOrderOverview_PresetOneDayCaption;
                        break;
                    case DuePaymentPeriod.OneWeek:
                        periodCaption = Captions.Dashboard_DuePaymentOrderOverview_PresetOneWeekCaption;
                        break;
                    case DuePaymentPeriod.TwoWeeks:
                        periodCaption = Captions.Dashboard_DuePaymentOrderOverview_PresetTwoWeeksCaption;
                        break;
                    case DuePaymentPeriod.OneMonth:
                        periodCaption = Captions.Dashboard_DuePaymentOrderOverview_PresetOneMonthCaption;
                        break;
                }
            }
            else
            {
                var customPeriodSize = 1;
                if (Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues != null && Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues.ContainsKey(VIEWID))
                {
                    customPeriodSize = Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues[VIEWID];
                }

                // Uses the singular word unless the count exceeds 1: a count of 3 gives Days,
                // while 1 or 0 gives Day.
                var dayCaption = customPeriodSize > 1 ? Captions.Days : Captions.Day;
                periodCaption = string.Format(Captions.Dashboard_DuePaymentOrderOverview_CustomCaption, customPeriodSize, dayCaption);
            }

            // Inserts the period caption into the panel's overall caption format string.
            this.DisplayName = string.Format(Captions.Dashboard_DueForeignPaymentOrderOverview_Caption, periodCaption);
        }
    }
}
