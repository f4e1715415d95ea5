/*
 * Shows the jobs due today in a dashboard grid and lets a double-click hand the selected job to
 * job execution. The constructor sets the caption, refresh button and column layout, starts the
 * first load and subscribes to change notifications from the jobs and applicant-account services.
 * OnClosed removes those subscriptions. LoadData builds one item view model per due job on a
 * worker thread, then swaps the whole list into Jobs in one range replacement. A matching change
 * notification aborts any running load before starting a new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using JetBrains.Annotations;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using ProfiCash.Behaviors;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.Dashboard;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Models;
using DelegateCommand = ProfiCash.Common.DelegateCommand;

namespace ProfiCash.ViewModels.Dashboard
{
    [IoCRegistration(typeof(IDueJobsOverviewViewModel)), UsedImplicitly]
    public class DueJobsOverviewViewModel : DashboardItemViewModel, IDueJobsOverviewViewModel
    {
        #region Private Properties

        private ICommand rowDoubleClickCommand;
        private IDashboardService dashboardService;
        /// <summary>
        /// Created lazily by the Jobs getter; afterwards the same instance is kept and refilled
        /// through ReplaceRange, so bindings to it stay valid across reloads.
        /// </summary>
        private ObservableRangeCollection<IDashboardJobItemViewModel> jobs;
        private IDashboardJobItemViewModel selectedItemViewModel;

        #endregion

        #region Public Properties

        /// <summary>
        /// Grid column definitions, assigned once by CreateColumns during construction.
        /// </summary>
        public IEnumerable<IColumnInfo> Columns { get; set; }
        public ObservableRangeCollection<IDashboardJobItemViewModel> Jobs {
            get { return jobs ?? (jobs = new ObservableRangeCollection<IDashboardJobItemViewModel>()); }
        }

        public ICommand RowDoubleClickCommand {
            get {
                // Built on first access and cached, so every read of the property returns the same
                // command instance.
                return rowDoubleClickCommand ?? (rowDoubleClickCommand = new DelegateCommand(OnRowDoubleClick));
            }
        }

        /// <summary>
        /// Set from the grid's selection and read by OnRowDoubleClick to find which job to execute.
        /// </summary>
        public IDashboardJobItemViewModel SelectedItemViewModel {
            get { return selectedItemViewModel; }
            set {
                selectedItemViewModel = value;
                RaisePropertyChanged(() => SelectedItemViewModel);
            }
        }

        #endregion

        public DueJobsOverviewViewModel(IDashboardService dashboardService):
                base(nameof(DueJobsOverviewViewModel), DevExpress.Xpf.LayoutControl.Dock.Left, Orientation.Horizontal)
        {
            this.dashboardService = dashboardService;
            DisplayName = Captions.Dashboard_DueJobsOverview_Caption;
            CaptionButtonAGlyph = "16px/symbol-refresh.png";
            // The refresh button calls LoadData directly, without the AbortLoading step that
            // GridDataChanged performs first.
            CaptionButtonACommand = new DelegateCommand(async () => { await LoadData(); });
            CaptionButtonATooltip = Captions.Dashboard_DueJobsOverview_RefreshButtonTooltip;

            CaptionTemplateSelector = new DashboardItemCaptionTemplateSelector
            {
                DashboardItemCaptionTemplate = "DashboardItemCaptionTemplate"
            };
            // Columns must be filled before Init starts loading. Init is async void, so the
            // constructor continues as soon as LoadData reaches its first await.
            CreateColumns();
            Init();
            // Both services call GridDataChanged. OnClosed must unregister with the same handler
            // and the same key to remove these subscriptions.
            IoC.Get<IJobsService>().AddNotifyListener(GridDataChanged,"");
            IoC.Get<IApplicantAccountService>().AddNotifyListener(GridDataChanged, "");
        }

        /// <summary>
        /// Reloads only when the notified property name is contained in
        /// GlobalConstants.S_NOTIFY_ALL. The abort is awaited first so that a running load is
        /// cancelled before the next one begins.
        /// </summary>
        private async void GridDataChanged(object sender, ChangeArgs e) {
              if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName)) {
                await AbortLoading();
                await LoadData();
            }
        }

        /// <summary>
        /// Unsubscribes so the services stop invoking GridDataChanged on a closed panel. Base
        /// OnClosed runs afterwards.
        /// </summary>
        public override void OnClosed() {
            IoC.Get<IJobsService>().RemoveNotifyListener(GridDataChanged, "");
            IoC.Get<IApplicantAccountService>().RemoveNotifyListener(GridDataChanged, "");
            base.OnClosed();
        }

        private async void Init() {
            await LoadData();
        }

        public override async Task LoadData() {
            // The helper supplies tks, whose token cancels this load. AbortLoading goes through
            // the same helper for this instance.
            await ILoadDataHelper.LoadData(this, async tks => {
                var models = new List<IDashboardJobItemViewModel>();

                // Building the item view models runs off the calling thread. The token is checked
                // after each item, so a cancel stops within one item. Jobs is left unchanged
                // because the replacement happens only after this task completes.
                await Task.Run(() => {
                    // DateTime.Today is midnight of the current local date, so the due date passed
                    // does not change with the time of day.
                    var jobcollection = dashboardService.GetDueJobs(DateTime.Today, tks.Token);
                    jobcollection.ForEach(x => {
                       var model = IoC.Get<IDashboardJobItemViewModel>();
                        model.InitFromModel(x);
                        models.Add(model);
                        tks.Token.ThrowIfCancellationRequested();
                    });
                }, tks.Token);

                // Looks up the grid service on this view model first. It may be absent, for
                // example before a view is attached, which is why the next calls use the
                // null-conditional operator.
                var gridDataController = ServiceContainer.GetService<IGridControlService>(
                    ServiceSearchMode.PreferLocal);

                // Brackets the list swap with the grid's BeginEdit and EndEdit calls when a grid
                // service is available.
                gridDataController?.BeginEdit();
                // Replaces the entire contents. An empty result from GetDueJobs therefore clears
                // the grid instead of keeping the previous rows.
                Jobs.ReplaceRange(models);
                gridDataController?.EndEdit();
            });
        }

        /// <summary>
        /// Cancels the load started through ILoadDataHelper for this instance, as used by
        /// GridDataChanged before reloading.
        /// </summary>
        public override async Task AbortLoading() {
            await ILoadDataHelper.AbortLoading(this);
        }

        void CreateColumns() {
            // Only JobNr is sorted (SortIndex 0, ascending); SortIndex -1 with SortOrder None
            // leaves the other columns unsorted. Star widths 10, 40, 40, 25, 25 and 20 sum to 160,
            // so JobNr gets 10/160, one sixteenth, of the spare width and Alias and IBAN a quarter
            // each. MinWidth 10 applies to every column. The two amount columns use the numeric
            // amount mask, right-aligned cells and separate cell style keys. IBAN values go
            // through IbanToFormattedIban for display.
            Columns = new List<ColumnInfo> {

                 new ColumnInfo {FieldName = "JobNr",
                                 Header = Captions.Dashboard_DueJobsOverview_JobNrHeader,
                                 SortIndex = 0,
                                 SortOrder = ColumnSortOrder.Ascending,
                                 ReadOnly = true,
                                 EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                                 HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                 Width = new GridColumnWidth(10, GridColumnUnitType.Star),
                                 MinWidth = 10},
                 new ColumnInfo {FieldName = "Alias",
                                 Header = Captions.Dashboard_DueJobsOverview_AliasHeader,
                                 SortIndex = -1,
                                 SortOrder = ColumnSortOrder.None,
                                 ReadOnly = true,
                                 EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                                 HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                 Width = new GridColumnWidth(40, GridColumnUnitType.Star),
                                 MinWidth = 10},
                 new ColumnInfo {FieldName = "IBAN",
                                 Header = Captions.Dashboard_DueJobsOverview_IBANHeader,
                                 SortIndex = -1,
                                 SortOrder = ColumnSortOrder.None,
                                 ReadOnly = true,
                                 EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                                 HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                 Width = new GridColumnWidth(40, GridColumnUnitType.Star),
                                 MinWidth = 10,
                                 Converter = new Converters.IbanToFormattedIban()},
                 new ColumnInfo {FieldName = "SumUeb",
                                 Header = Captions.Dashboard_DueJobsOverview_SumUebHeader,
                                 SortIndex = -1,
                                 SortOrder = ColumnSortOrder.None,
                                 ReadOnly = true,
                                 EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Right,
                                 HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                 MaskType = MaskType.Numeric,
                                 Mask = FormatStrings.AmountMask,
                                 Width = new GridColumnWidth(25, GridColumnUnitType.Star),
                                 CellStyleKey= "AmountCellStyleUeb",
                                 MinWidth = 10},
                new ColumnInfo {FieldName = "SumLast",
                                 Header = Captions.Dashboard_DueJobsOverview_SumLastHeader,
                                 SortIndex = -1,
                                 SortOrder = ColumnSortOrder.None,
                                 ReadOnly = true,
                                 EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Right,
                                 HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                 MaskType = MaskType.Numeric,
                                 Mask = FormatStrings.AmountMask,
                                 Width = new GridColumnWidth(25, GridColumnUnitType.Star),
                                 CellStyleKey= "AmountCellStyleLast",
                                 MinWidth = 10},
                new ColumnInfo {FieldName = "WkzAsCaption",
                                 Header = Captions.Dashboard_DueJobsOverview_WKZHeader,
                                 SortIndex = -1,
                                 SortOrder = ColumnSortOrder.None,
                                 ReadOnly = true,
                                 EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                                 HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                                 Width = new GridColumnWidth(20, GridColumnUnitType.Star),
                                 MinWidth = 10}
            };

        }

        /// <summary>
        /// Needs a selected row whose JobNr has a value, since it reads
        /// SelectedItemViewModel.JobNr.Value directly.
        /// </summary>
        void OnRowDoubleClick() {
            // The execution view model is resolved from the container at click time, not held by
            // this class.
            var viewModel = IoC.Get<IJobExecutionViewModel>();
            viewModel.ExecuteDashboardAction(SelectedItemViewModel.JobNr.Value);
        }
    }
}
