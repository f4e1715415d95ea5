/*
 * View model for a docked grid of foreign history orders within a date period, with delete, edit,
 * print and activate actions on the selected rows. Init must run first: it sets up the period
 * selection and builds the grid columns from user settings, and LoadData reads that period. Data
 * is reloaded whenever the period changes or the history service reports a matching change, each
 * time cancelling any running load before starting a new one. Editing opens a separate editor view
 * model on a clone of the selected row, and the open editor is tracked so that rows shown in it
 * cannot be deleted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using DelegateCommand = ProfiCash.Common.DelegateCommand;
using StepDirection = ProfiCash.Interfaces.ViewModels.StepDirection;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered per request, so each resolution yields a new grid with its own docking Guid and
    /// its own listener on the history service.
    /// </summary>
    [IoCRegistration(typeof(IForeignHistoricalOrderGridViewModel), IoCInstantiationType.PerRequest)]
    public class ForeignHistoricalOrderGridViewModel : DockingViewModel, IForeignHistoricalOrderGridViewModel
    {
        private static readonly ManualResetEvent loadDataReadyEvent = new ManualResetEvent(false);
        private ICommand activateCommand;
        private ICommand deleteCommand;
        private ICommand rowDoubleClickCommand;
        private ICommand editCommand;
        private bool showLoadingPanel;
        private IPeriodSelectionControlViewModel periodSelection;
        private IForeignHistoryItemViewModel selectedItemViewModel;
        private IForeignHistoryService historyService;
        private IForeignHistoricalOrderEditorViewModel openedEditorViewModel;
        private ObservableRangeCollection<IForeignHistoryItemViewModel> itemViewModels;
        private ObservableRangeCollection<IForeignHistoryItemViewModel> selectedItemViewModels;
        private ObservableCollection<IColumnInfo> columns;

        /// <summary>
        /// Commands are created lazily on first access and then reused, so bindings always see the
        /// same instance.
        /// </summary>
        public ICommand ActivateCommand
        {
            get { return activateCommand ?? (activateCommand = new DelegateCommand(ExecuteActivate, CanExecuteActivate)); }
        }

        public ICommand DeleteCommand
        {
            get { return deleteCommand ?? (deleteCommand = new DelegateCommand(Delete, CanDelete)); }
        }

        public ICommand RowDoubleClickCommand
        {
            get { return rowDoubleClickCommand ?? (rowDoubleClickCommand = new DelegateCommand(OnRowDoubleClick)); }
        }

        public ICommand EditCommand
        {
            // Editing needs exactly one selected row, because OpenHistory works on
            // SelectedItemViewModel alone.
            get { return editCommand ?? (editCommand = new DelegateCommand(Edit, () => SelectedItemViewModels.Count == 1)); }
        }

        public bool ShowLoadingPanel
        {
            get { return showLoadingPanel; }
            set
            {
                // Raises the change on every set, even when the value is unchanged, unlike
                // PeriodSelection which goes through Set.
                showLoadingPanel = value;
                RaisePropertyChanged(() => ShowLoadingPanel);
            }
        }

        public IPeriodSelectionControlViewModel PeriodSelection
        {
            get { return periodSelection; }
            set { Set(ref periodSelection, value, nameof(PeriodSelection)); }
        }

        public IForeignHistoryItemViewModel SelectedItemViewModel
        {
            get { return selectedItemViewModel; }
            set
            {
                selectedItemViewModel = value;
                RaisePropertyChanged(() => SelectedItemViewModel);
            }
        }

        public ObservableRangeCollection<IForeignHistoryItemViewModel> ItemViewModels
        {
            get { return itemViewModels ?? (itemViewModels = new ObservableRangeCollection<IForeignHistoryItemViewModel>()); }
        }

        public ObservableRangeCollection<IForeignHistoryItemViewModel> SelectedItemViewModels
        {
            get { return selectedItemViewModels ?? (selectedItemViewModels = new ObservableRangeCollection<IForeignHistoryItemViewModel>()); }
        }

        public ObservableCollection<IColumnInfo> Columns
        {
            get { return columns ?? (columns = new ObservableCollection<IColumnInfo>()); }
        }

        /// <summary>
        /// Printing is limited to the selection only when more than one row is selected; with zero
        /// or one selected row the whole grid prints.
        /// </summary>
        public bool PrintOnlySelectedRows
        {
            get { return SelectedItemViewModels.Count > 1; }
        }

        public ForeignHistoricalOrderGridViewModel(IForeignHistoryService historyService)
            : base(Guid.NewGuid(), Captions.RibbonButton_ShowInternationalOrderHistoryCaption, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
        {
            this.historyService = historyService;
            // The listener is registered with an empty key here and removed with the same delegate
            // and key in OnClosed; the two calls must stay paired.
            this.historyService.AddNotifyListener(GridDataChanged, "");
        }

        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            // Only change notifications whose property name is in S_NOTIFY_ALL trigger a reload;
            // the others are ignored.
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                await ReloadData();
            }
        }

        /// <summary>
        /// Fired by PeriodSelection after Init subscribes it, so any change to the date range
        /// reloads the grid.
        /// </summary>
        protected virtual async void PeriodSelectionViewModel_SelectionUpdated(object sender, EventArgs e)
        {
            await ReloadData();
        }

        public IForeignHistoryItemViewModel CreateItemViewModel(IForeignHistory model)
        {
            // Each row gets its own view model instance from the container, filled from the model.
            var viewModel = IoC.Get<IForeignHistoryItemViewModel>();
            viewModel.InitFromModel(model);

            return viewModel;
        }

        private async Task ReloadData()
        {
            // Aborting before loading keeps an older load from finishing after a newer one and
            // overwriting its rows.
            await AbortLoading();
            await LoadData();
        }

        public async Task LoadData()
        {
            // The helper receives a delegate with a cancellation token source; the same token is
            // passed to the service query and to Task.Run, so a later AbortLoading can stop either
            // step.
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var tempItems = new List<IForeignHistoryItemViewModel>();

                // The query and the building of row view models run on the thread pool into a
                // local list, so ItemViewModels is not touched off the calling thread.
                await Task.Run(() =>
                {
                    var list = historyService.GetByFaellig(PeriodSelection.StartDate, PeriodSelection.EndDate, tks.Token);
                    foreach (var forMod in list)
                    {
                        tempItems.Add(CreateItemViewModel(forMod));
                    }
                }, tks.Token);

                // When a grid service is registered, the replacement is wrapped in
                // BeginEdit/EndEdit so the grid handles it as one batched update; without a
                // service the rows are still replaced.
                var iGridControlService = ServiceContainer.GetService<IGridControlService>();
                if (iGridControlService != null)
                {
                    iGridControlService.BeginEdit();
                }

                // ReplaceRange swaps all rows at once; an empty query result leaves the grid
                // empty.
                ItemViewModels.ReplaceRange(tempItems);

                if (iGridControlService != null)
                {
                    iGridControlService.EndEdit();
                }
            });
        }

        public async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        public void Init()
        {
            // PeriodSelection must be assigned before any load, since LoadData reads its StartDate
            // and EndDate.
            PeriodSelection = IoC.Get<IPeriodSelectionControlViewModel>();
            PeriodSelection.IsButtonCurrentSelected = true;
            // Starts at the date of the most recent history order, or today when the service
            // returns none.
            PeriodSelection.Current = historyService.GetMostRecentHistoryOrder()?.Date ?? DateTime.Today;
            PeriodSelection.SelectionUpdated += PeriodSelectionViewModel_SelectionUpdated;
            // Day stepping in the period control is redirected to StepDayCallback, so it moves to
            // the next or previous date that has entries rather than by one calendar day.
            PeriodSelection.StepDayCallback += StepDayCallback;

            // Columns is cleared first so that calling Init again does not add the columns twice.
            Columns.Clear();
            var htSettingsService = IoC.Get<ISettingsService>();
            ISettings htUserSettings = htSettingsService.GetSettingsCurrentUser();
            bool htOrderGrpEnabled = htUserSettings.IsOrderGrpEnabled();
            bool htForeignCustomerIdEnabled = htUserSettings.IsForeignCustomerIdEnabled();
            // Rows sort by HisFaell and then HisLfd, both ascending (sort indexes 0 and 1); HisLfd
            // stays hidden but still sets the order.
            var infos = new List<MyColumnInfo>
            {
                new MyColumnInfo { Field = @"HisFaell", TheMaskType = MaskType.DateTimeAdvancingCaret, Mask = FormatStrings.DateMask, SortIndex = 0, ColumnSortOrder = ColumnSortOrder.Ascending },
                new MyColumnInfo { Field = @"HisLfd", SortIndex = 1, ColumnSortOrder = ColumnSortOrder.Ascending, Visible = false},
                new MyColumnInfo { Field = @"HisAuflfd", Visible = false },
                new MyColumnInfo { Field = @"HisAbsId" },
                new MyColumnInfo { Field = @"HisGrp", Visible = false, Enabled = htOrderGrpEnabled },
                new MyColumnInfo { Field = @"HisEmpId", Enabled = htForeignCustomerIdEnabled },
                new MyColumnInfo { Field = @"HisEmpNa", Width = 60, MinWidth = 70 },
                new MyColumnInfo { Field = @"HisEmpSw" },
                new MyColumnInfo { Field = @"HisEmpKt" },
                new MyColumnInfo { Field = @"Zweck" },
                new MyColumnInfo { Field = @"Typ" },
                new MyColumnInfo { Field = @"HisBetr", CellStyleKey = @"AmountDetailCellStyle", PrintCellStyleKey= @"AmountDetailPrintCellStyle", TheMaskType = MaskType.Numeric, Mask = FormatStrings.AmountMask, HorozontalHeaderAlignment = HorizontalAlignment.Right, HorizontalAlignment = EditSettingsHorizontalAlignment.Right},
                new MyColumnInfo { Field = @"HisWkz" },
                new MyColumnInfo { Field = @"HisEurGeg", CellStyleKey = @"AmountDetailCellStyle", PrintCellStyleKey= @"AmountDetailPrintCellStyle", TheMaskType = MaskType.Numeric, Mask = FormatStrings.AmountMask, HorozontalHeaderAlignment = HorizontalAlignment.Right, HorizontalAlignment = EditSettingsHorizontalAlignment.Right},
            };

            // Disabled infos are dropped entirely instead of being hidden, so HisGrp and HisEmpId
            // exist only when the user settings enable them.
            foreach (MyColumnInfo info in infos)
            {
                if (info.Enabled)
                {
                    Columns.Add(info.CreateColumn());
                }
            }

        }

        private DateTime StepDayCallback(DateTime currentDate, StepDirection direction)
        {
            // An empty filter list is passed and true means forward; when the service returns null
            // the date stays where it is.
            return historyService.StepByFaellig(new List<string> (), currentDate, direction == StepDirection.Next) ?? currentDate;
        }

        private void Edit()
        {
            OpenHistory();
        }

        private void OnRowDoubleClick()
        {
            OpenHistory();
        }

        private async void OpenHistory()
        {
            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();

            // The editor works on a clone, while the original row goes along as
            // OriginalItemViewModel, so edits do not touch the grid row directly.
            IForeignHistoryItemViewModel clone = (IForeignHistoryItemViewModel)SelectedItemViewModel.Clone();

            // The result is stored in openedEditorViewModel, which CanDelete and ExecuteActivate
            // consult until the editor reports that it closed.
            openedEditorViewModel = await mainWindowViewModel.SelectAndReplaceViewModelIfExists<IForeignHistoricalOrderEditorViewModel>(vm =>
                {
                    vm.HistoryItem = clone;
                    vm.OriginalItemViewModel = SelectedItemViewModel;
                    vm.Parent = this;
                    // This subscription is the only way openedEditorViewModel is cleared, through
                    // EditorClosed.
                    vm.OnCloseEditorHandler += EditorClosed;
                });
        }

        private void EditorClosed(object sender, EventArgs e)
        {
            openedEditorViewModel = null;
        }

        private bool CanDelete()
        {
            // Blocks deletion while any selected row has the same HisLfd as the item in the open
            // editor; for example, with the editor open on HisLfd 7, selecting rows 5 and 7
            // disables Delete.
            if (openedEditorViewModel != null && SelectedItemViewModels.Where(vm => vm.HisLfd == openedEditorViewModel.HistoryItem.HisLfd).Any())
            {
                return false;
            }

            return SelectedItemViewModels.Any();
        }

        public void Delete()
        {
            // With no main window the result is null, which is not Yes, so nothing is deleted.
            MessageBoxResult? question = IoC.Get<IMainWindowViewModel>()?.ShowDeleteMessage(SelectedItemViewModels.Count);
            if (question == MessageBoxResult.Yes && SelectedItemViewModels.Count > 0)
            {
                // The selection is copied to an array first so that removing rows from
                // ItemViewModels cannot change the collection being iterated.
                SelectedItemViewModels.ToArray().ForEach(itemViewModel =>
                {
                    ItemViewModels.Remove(itemViewModel);
                    // For each row, the row is removed from the grid, its DataStore is undone, and
                    // then the DataStore's model is deleted through the service, in that order.
                    itemViewModel.DataStore.Undo();
                    historyService.Delete(itemViewModel.DataStore.Model);
                });

                // Selection moves to the first remaining row, or to null if the grid is now empty.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            }
        }

        private bool CanExecuteActivate()
        {
            return (SelectedItemViewModels.Count > 0);
        }

        private void ExecuteActivate()
        {
            const int INT_CALLED_FROM_ACTIVATE = 0;
            const int INT_INIT = 1;
            const int INT_FREE = 2;

            // The native routine is called once with mode 0 and argument 0; a zero result ends
            // activation before any row is touched.
            CDatabaseNative objDb = new CDatabaseNative();

            if (objDb.his_2_azv(INT_CALLED_FROM_ACTIVATE, 0) == 0)
                return;

            List<IForeignHistoryItemViewModel> erroneousTransfers = new List<IForeignHistoryItemViewModel>();
            int i = INT_INIT;
            // Rows whose HisLfd maps to no record number are skipped without a call and without
            // being added to the list.
            foreach (var item in SelectedItemViewModels)
            {
                int? htRecordNr = historyService.GetRecordNo(item.HisLfd.Value);
                if (htRecordNr != null)
                {
                    // Each row is passed as its record number with the mode 1 held in i; any
                    // nonzero return code puts the row into erroneousTransfers.
                    int htErrorCode = objDb.his_2_azv(htRecordNr.Value, i);
                    if (htErrorCode != 0)
                    {
                        erroneousTransfers.Add(item);
                    }
                }
            }
            i = INT_FREE;
            // A closing call with mode 2 follows the loop whatever the per-row results were.
            objDb.his_2_azv(INT_CALLED_FROM_ACTIVATE, i);

            erroneousTransfers.Apply(oldVm =>
            {
                // First() requires that the row is still in ItemViewModels; a row removed
                // meanwhile would throw here.
                var itemViewModel = ItemViewModels.Where(m => m.HisLfd.Value == oldVm.HisLfd.Value).First();
                ItemViewModels.Remove(itemViewModel);

                // If the open editor shows a row removed here, the editor is removed from the main
                // window's docking views.
                if (openedEditorViewModel != null && openedEditorViewModel.HistoryItem.HisLfd == itemViewModel.HisLfd)
                {
                    var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
                    mainWindowViewModel.DockingViewModels.Remove(openedEditorViewModel);
                }
            });

            var globalChangeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
            // Signals a list change for IPaymentOrder through the global registry so that
            // listeners for that type can refresh.
            globalChangeNotifyRegistry.RaisePropertyChanged("list", null, "IPaymentOrder", "");
        }

        protected override void ExecutePrintCommand()
        {
            // The grid service supplies the grid's print link, which is wrapped in a list and
            // passed with the history document title to AddPrintTemplate.
            ServiceContainer.GetService<IGridControlService>().PrintGrid
                (link =>
                    {
                        var links = new List<TemplatedLink>();
                        links.Add(link);
                        return AddPrintTemplate(Captions.Hist_Print_Document_Title, links);
                    });
        }

        public override void OnClosed()
        {
            // Unregisters with the same delegate and key used in the constructor before the base
            // class finishes closing.
            this.historyService.RemoveNotifyListener(GridDataChanged, "");

            base.OnClosed();
        }

        /// <summary>
        /// Holds one column's settings and turns them into a read-only ColumnInfo; Enabled only
        /// decides whether Init keeps the column at all.
        /// </summary>
        private class MyColumnInfo
        {
            private string field;
            private readonly ITranslationService translationService;

            public string Field
            {
                get { return field; }
                set
                {
                    field = value;
                    // The header is looked up under the "AHis" key each time Field is set, which
                    // relies on the constructor having set translationService before the object
                    // initializer assigns Field.
                    Header = translationService.GetCaption("AHis", field);
                }
            }

            public MaskType TheMaskType { get; set; }
            public EditSettingsHorizontalAlignment HorizontalAlignment { get; set; }

            public HorizontalAlignment HorozontalHeaderAlignment { get; set; }

            public string Mask { get; set; }

            public bool First { get; set; }

            public string CellStyleKey { get; set; }

            public string PrintCellStyleKey { get; set; }

            public string Header { get; set; }

            public ColumnSortOrder ColumnSortOrder { get; set; }

            public double? Width { get; set; }

            public double? MinWidth { get; set; }

            public bool Visible { get; set; } = true;

            public bool Enabled { get; set; } = true;

            public int SortIndex { get; set; } = -1;

            public MyColumnInfo()
            {
                // Assigned in the constructor, which runs before the initializer properties, so
                // the Field setter can already use it.
                translationService = IoC.Get<ITranslationService>();
            }

            public ColumnInfo CreateColumn()
            {
                // Widths are star-sized: an explicit Width such as 60 becomes 60 star, otherwise
                // 50 star, and MinWidth falls back to 50 when unset.
                return new ColumnInfo
                {
                    FieldName = Field,
                    Header = Header,
                    SortIndex = SortIndex,
                    SortOrder = ColumnSortOrder,
                    ReadOnly = true,
                    CellStyleKey = CellStyleKey,
                    PrintCellStyleKey = PrintCellStyleKey,
                    MaskType = TheMaskType,
                    Mask = Mask,
                    EditSettingsHorizontalAlignment = HorizontalAlignment,
                    HorizontalHeaderContentAlignment = HorozontalHeaderAlignment,
                    Width = Width != null ? new GridColumnWidth(Width.Value, GridColumnUnitType.Star) : new GridColumnWidth(50, GridColumnUnitType.Star),
                    MinWidth = MinWidth ?? 50,
                    IsVisible = Visible
                };
            }
        }
    }
}
