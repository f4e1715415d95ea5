/*
 * Shows the order history in a dockable grid. It loads history records for the period chosen in a
 * period-selection control, wraps each record in an item view model and builds the grid's columns.
 * Init must run before LoadData, because loading reads PeriodSelection and Init creates it. Change
 * notifications from the history service and period changes both go through ReloadData, which
 * aborts a running load before it starts a new one. Commands open the focused row in an editor,
 * delete rows, pass selected rows to a native routine, print the grid, or, in split-entry mode,
 * hand the selected models to a callback; custom summaries split amounts into debit and transfer
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Converters;
using ProfiCash.Helpers;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered as a singleton, so one instance is reused each time the view opens, and its mode,
    /// filter and listener state carry over until OnClosed resets them.
    /// </summary>
    [IoCRegistration(typeof(IHistoricalOrderGridViewModel), IoCInstantiationType.Singleton)]
    public class HistoricalOrderGridViewModel : DockingViewModel, IHistoricalOrderGridViewModel
    {
        #region Fields

        private ICommand activateCommand;
        private ICommand deleteCommand;
        private ICommand rowDoubleClickCommand;
        private ICommand editCommand;

        private bool showLoadingPanel;
        private IPeriodSelectionControlViewModel periodSelection;
        private IHistoryItemViewModel selectedItemViewModel;
        private ObservableRangeCollection<IHistoryItemViewModel> itemViewModels;
        private ObservableRangeCollection<IHistoryItemViewModel> selectedItemViewModels;
        private ObservableCollection<IColumnInfo> columns;

        private readonly IHistoryService historyService;

        /// <summary>
        /// Set by OpenHistory and cleared by EditorClosed; CanDelete and ExecuteActivate compare
        /// its item's LfdNr with grid rows to protect or close the open editor.
        /// </summary>
        private IHistoricalOrderEditorViewModel openedEditorViewModel;

        /// <summary>
        /// Both the flag and the callback are set only by InitForSplitEntryCreation; OnClosed
        /// clears the flag but leaves the callback in place.
        /// </summary>
        private bool isForSplitEntryCreationMode;
        private Action<IEnumerable<IHistory>> splitEntryCreationCallback;

        /// <summary>
        /// Used by Init to pick the starting date and by LoadData as the alias filter in split
        /// mode; OnClosed resets it to null.
        /// </summary>
        private string accountAliasFilter;
        #endregion

        #region Properties

        /// <summary>
        /// Each command is created on first read and then cached, so the view binds to one instance
        /// for the life of the singleton.
        /// </summary>
        public ICommand ActivateCommand => activateCommand ?? (activateCommand = new DelegateCommand(ExecuteActivate, CanExecuteActivate));

        public ICommand DeleteCommand => deleteCommand ?? (deleteCommand = new DelegateCommand(Delete, CanDelete));

        public ICommand RowDoubleClickCommand => rowDoubleClickCommand ?? (rowDoubleClickCommand = new DelegateCommand(OnRowDoubleClick));

        /// <summary>
        /// Enabled only for exactly one selected row, yet OpenHistory works on
        /// SelectedItemViewModel, the focused row, rather than on the selection collection.
        /// </summary>
        public ICommand EditCommand => editCommand ?? (editCommand = new DelegateCommand(Edit, () => SelectedItemViewModels.Count == 1));

        public bool ShowLoadingPanel
        {
            get { return showLoadingPanel; }
            set
            {
                showLoadingPanel = value;
                RaisePropertyChanged(() => ShowLoadingPanel);
            }
        }

        public IPeriodSelectionControlViewModel PeriodSelection
        {
            get { return periodSelection; }
            set { Set(ref periodSelection, value); }
        }

        public IHistoryItemViewModel SelectedItemViewModel
        {
            get { return selectedItemViewModel; }
            set
            {
                selectedItemViewModel = value;
                RaisePropertyChanged(() => SelectedItemViewModel);
            }
        }

        public ObservableRangeCollection<IHistoryItemViewModel> ItemViewModels
        {
            get
            {
                return itemViewModels ??
                       (itemViewModels = new ObservableRangeCollection<IHistoryItemViewModel>());
            }
        }

        public ObservableRangeCollection<IHistoryItemViewModel> SelectedItemViewModels
        {
            get
            {
                return selectedItemViewModels ??
                       (selectedItemViewModels = new ObservableRangeCollection<IHistoryItemViewModel>());
            }
        }

        public ObservableCollection<IColumnInfo> Columns
        {
            get { return columns ?? (columns = new ObservableCollection<IColumnInfo>()); }
        }

        /// <summary>
        /// True from two selected rows upward, so a single selected row still prints the whole
        /// grid.
        /// </summary>
        public bool PrintOnlySelectedRows => SelectedItemViewModels.Count > 1;

        public bool IsForSplitEntryCreationMode
        {
            get { return isForSplitEntryCreationMode; }
            set
            {
                isForSplitEntryCreationMode = value;
                RaisePropertyChanged(() => IsForSplitEntryCreationMode);
            }
        }

        private ICommand createSplitEntriesCommand;

        public ICommand CreateSplitEntriesCommand => createSplitEntriesCommand ?? (createSplitEntriesCommand = new DelegateCommand(CreateSplitEntries, CanCreateSplitEntries));

        #endregion

        #region CTOR / Init

        /// <summary>
        /// Each instance gets a fresh Guid as its docking identity and docks in the client area;
        /// the listener added here is added again by Init after a removal, so it is not registered
        /// twice.
        /// </summary>
        public HistoricalOrderGridViewModel(IHistoryService historyService) : base(Guid.NewGuid(), Captions.RibbonButton_ShowOrderHistoryCaption, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
        {
            this.historyService = historyService;
            this.historyService.AddNotifyListener(GridDataChanged);
        }

        /// <summary>
        /// Reloads only when the notified property name is in GlobalConstants.S_NOTIFY_ALL; other
        /// change notifications are ignored.
        /// </summary>
        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                await ReloadData();
            }
        }

        protected virtual async void PeriodSelectionViewModel_SelectionUpdated(object sender, EventArgs e)
        {
            await ReloadData();
        }

        /// <summary>
        /// Awaits the abort of any load in progress and only then starts a fresh load for the
        /// current period.
        /// </summary>
        private async Task ReloadData()
        {
            await AbortLoading();
            await LoadData();
        }

        #endregion

        #region Load / Abort Load

        public async Task LoadData()
        {

            // The helper supplies the token source tks; the query and the building of view models
            // run on a pool thread, while ItemViewModels is replaced after the await, back on the
            // calling context.
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                List<IHistoryItemViewModel> tempItems = new List<IHistoryItemViewModel>();

                // The purpose-code map and the alias list are fetched before Task.Run, so the pool
                // thread uses only these local copies.
                var allowedPurpCodes = IoC.Get<IPurposeCodeService>().GetAllowedPurposeCodesAsMap();
                var aliasList = IoC.Get<IApplicantAccountService>().GetAllAlias().ToList();

                await Task.Run(() =>
                {
                    IEnumerable<IHistory> historyItems = null;
                    // Split mode narrows the query to the stored alias; in normal mode a null
                    // filter leaves the query to every alias in aliasList.
                    if (IsForSplitEntryCreationMode)
                    {
                        historyItems = this.historyService.GetByFaellig(PeriodSelection.StartDate, PeriodSelection.EndDate, aliasList, accountAliasFilter, tks.Token);
                    }
                    else
                    {
                        historyItems = this.historyService.GetByFaellig(PeriodSelection.StartDate, PeriodSelection.EndDate, aliasList, null, tks.Token);
                    }
                    
                    historyItems.ForEach(x =>
                    {
                        var vm = IoC.Get<IHistoryItemViewModel>();
                        vm.InitFromModel(x);
                        // A purpose code missing from the map gives the value type's default as
                        // the displayed text instead of an exception.
                        vm.PurpCodeText = allowedPurpCodes.GetValueOrDefault(x.VerwSchl);
                        tempItems.Add(vm);
                    });

                },tks.Token);

                // The grid service is optional: when a view provides it, BeginEdit and EndEdit
                // bracket the bulk replacement; without it the collection is still replaced.
                IGridControlService gridControlService = ServiceContainer.GetService<IGridControlService>(DevExpress.Mvvm.ServiceSearchMode.PreferLocal);
                if (gridControlService != null)
                {
                    gridControlService.BeginEdit();
                }
                // The whole content is swapped in one range operation, so the grid receives one
                // replacement rather than one change per row.
                ItemViewModels.ReplaceRange(tempItems);
                if (gridControlService != null)
                {
                    gridControlService.EndEdit();
                }
            });
        }

        public async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        /// <summary>
        /// Rebuilds the period selection and the columns. It must run before LoadData, and it
        /// subscribes to SelectionUpdated on the new selection object.
        /// </summary>
        public void Init()
        {
            PeriodSelection = IoC.Get<IPeriodSelectionControlViewModel>();
            PeriodSelection.IsButtonCurrentSelected = true;
            // Starts on the date of the most recent history order for the alias filter (null in
            // normal mode), or on today when there is none.
            PeriodSelection.Current = historyService.GetMostRecentHistoryOrder(accountAliasFilter)?.Date ?? DateTime.Today;
            PeriodSelection.SelectionUpdated += PeriodSelectionViewModel_SelectionUpdated;
            PeriodSelection.StepDayCallback = StepDayCallback;

            // Removing before adding keeps exactly one registration even though the constructor
            // already added the listener and Init may run many times.
            historyService.RemoveNotifyListener(GridDataChanged);
            historyService.AddNotifyListener(GridDataChanged);

            // Columns are rebuilt from scratch on every Init, so switching the category or
            // order-group settings takes effect on the next Init.
            Columns.Clear();

            var translationService = IoC.Get<ITranslationService>();

            var settingsService = IoC.Get<ISettingsService>();
            var settings = settingsService.GetSettingsCurrentUser();

            var isCategoriesEnabled = settings.IsCategoriesEnabled();
            var isOrderGrpEnabled = settings.IsOrderGrpEnabled();

            // The order of this list is the column order, and its first entry becomes the only
            // sorted column.
            var catList = new List<string>()
                              {
                                    "faellig",
                                    "LfdNr",
                                    "LfdNrIZV",
                                    "AuftrGruppe",
                                    "AAlias",
                                    "EName",
                                    "EIBAN",
                                    "Zweck",
                                    "Typ",
                                    "Wiederkehrend",
                                    "Betrag",
                                    "WKZ",
                                    "Brutto", 
                                    "Mwstpro",
                                    "Mwstabs",
                                    "Skontopro",
                                    "Skontoabs",
                                    "BelegNr",
                                    "PurpCodeText",
                                    "Fibu",
                                    "Ref_Mandat",
                                    "abweichAG",
                                    "abweichKnd",
                                    "Ref_Auftr",
                                    "Kategorie",
                                    "UKategorie"
                              };

            // Amount and percentage fields; these get amount cell styles and right alignment for
            // both cell and header.
            var currencyList = new List<string>()
            {
                "Betrag",
                "Brutto",
                "Mwstabs",
                "Skontoabs",
                "Skontopro",
                "Mwstpro"
            };

            // Disabled columns are removed before firstSortColumn is taken, so the sort column is
            // always one that is actually shown; "faellig" stays first either way.
            if (!isOrderGrpEnabled)
            {
                catList.Remove("AuftrGruppe");
            }

            if (!isCategoriesEnabled)
            {
                catList.Remove("Kategorie");
                catList.Remove("UKategorie");
            }

            var firstSortColumn = catList.First();

            foreach (var columnName in catList)
            {
                // Headers come from the translation service under "His". Every column is
                // read-only, and the equal star width of 50 shares the grid width evenly with a
                // floor of 50.
                Columns.Add(new ColumnInfo()
                {
                    FieldName = columnName,
                    Header = translationService.GetCaption("His", columnName),
                    SortIndex = columnName == firstSortColumn ? 0 : -1,
                    SortOrder = columnName == firstSortColumn ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
                    ReadOnly = true,
                    CellStyleKey = currencyList.Contains(columnName) ? "AmountDetailCellStyle" : null,
                    PrintCellStyleKey = currencyList.Contains(columnName) ? "AmountDetailPrintCellStyle" : null,
                    MaskType = new Func<string, MaskType>((name) =>
                    {
                        // Amount and percentage fields get a numeric mask, the due-date field a
                        // date mask, and all other fields none; the mask strings below follow the
                        // same split.
                        switch (name)
                        {
                            case "Betrag":
                            case "Brutto":
                            case "Mwstabs":
                            case "Mwstpro":
                            case "Skontoabs":
                            case "Skontopro":
                                return MaskType.Numeric;
                            case "faellig":
                                return MaskType.DateTimeAdvancingCaret;
                            default:
                                return MaskType.None;
                        }
                    }).Invoke(columnName),
                    Mask = new Func<string, string>((name) =>
                    {
                        switch (name)
                        {
                            case "Betrag":
                            case "Brutto":
                            case "Mwstabs":
                            case "Mwstpro":
                            case "Skontoabs":
                            case "Skontopro":
                                return FormatStrings.AmountMask;
                            case "faellig":
                                return FormatStrings.DateMask;
                            default:
                                return null;
                        }
                    }).Invoke(columnName),

                    Converter = columnName == "EIBAN" ? new IbanToFormattedIban() : null,
                    EditSettingsHorizontalAlignment = currencyList.Contains(columnName) ? EditSettingsHorizontalAlignment.Right : EditSettingsHorizontalAlignment.Default,
                    HorizontalHeaderContentAlignment = currencyList.Contains(columnName) ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                    Width = new GridColumnWidth(50.0D, GridColumnUnitType.Star),
                    MinWidth = 50.0D,
                    IsVisible = new Func<string, bool>((columName) =>
                    {
                        // Fields listed here start hidden and all others start visible; for
                        // example "Betrag" is shown and "Brutto" is hidden until the user enables
                        // it.
                        switch (columnName)
                        {
                            case "BelegNr":
                            case "Mwstpro":
                            case "Mwstabs":
                            case "Skontopro":
                            case "Skontoabs":
                            case "abweichAG":
                            case "Ref_Auftr":
                            case "Kategorie":
                            case "PurpCodeText":
                            case "Fibu":
                            case "Ref_Mandat":
                            case "abweichKnd":
                            case "UKategorie":
                            case "Brutto":
                                return false;
                        }

                        return true;

                    }).Invoke(columnName)
                });
            }

        }

        /// <summary>
        /// Asks the service for the next or previous due date from currentDate, passing an empty
        /// field-name list; a null answer keeps the current date, so stepping past the last order
        /// stays put.
        /// </summary>
        private DateTime StepDayCallback(DateTime currentDate, StepDirection direction)
        {
            var fieldnames = new List<string>();

            return historyService.StepByFaellig(fieldnames, currentDate, direction == StepDirection.Next) ?? currentDate;
        }

        #endregion

        #region Split Entry Creation
        /// <summary>
        /// The mode, the alias and the callback are stored before Init, because Init reads the
        /// alias for its start date and LoadData checks the mode. Being async void, the caller
        /// cannot await the load.
        /// </summary>
        public async void InitForSplitEntryCreation(string alias, Action<IEnumerable<IHistory>> callback)
        {
            IsForSplitEntryCreationMode = true;
            this.accountAliasFilter = alias;
            this.splitEntryCreationCallback = callback;
            Init();
            await LoadData();
        }

        /// <summary>
        /// The models are copied into a list before Close, so the callback receives a fixed
        /// snapshot of the selection; the callback then runs on a pool thread.
        /// </summary>
        private async void CreateSplitEntries()
        {
            var selectedModels = SelectedItemViewModels.Select(x => x.Model).ToList();
            Close();
            await Task.Run(() =>
            {
                splitEntryCreationCallback?.Invoke(selectedModels);
            });
        }

        private bool CanCreateSplitEntries()
        {
            return SelectedItemViewModels.Count > 0;
        }

        #endregion

        #region Commands

        public void Edit()
        {
            OpenHistory();
        }

        public void OnRowDoubleClick()
        {
            OpenHistory();
        }

        /// <summary>
        /// Does nothing in split mode. The editor edits a clone while also receiving the original
        /// row, and the close handler clears openedEditorViewModel when the editor shuts.
        /// </summary>
        public async void OpenHistory()
        {
            if (!IsForSplitEntryCreationMode)
            {
                var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
                var clone = (IHistoryItemViewModel) SelectedItemViewModel.Clone();
                openedEditorViewModel = await mainWindowViewModel.SelectAndReplaceViewModelIfExists<IHistoricalOrderEditorViewModel>(vm =>
                                                                                                                {
                                                                                                                    vm.HistoryItem = clone;
                                                                                                                    vm.OriginalItemViewModel = SelectedItemViewModel;
                                                                                                                    vm.Parent = this;
                                                                                                                    vm.OnCloseEditorHandler += EditorClosed;
                                                                                                                });
            }
        }

        public override ViewMode ViewMode
        {
            get
            {
                return base.ViewMode;
            }
            set
            {
                // A dialog window gets a fixed size of 1200 by 700 before the mode changes.
                if (value == ViewMode.Dialog)
                {
                    Width = 1200;
                    Height = 700;
                }
                base.ViewMode = value;
            }

        }

        /// <summary>
        /// Clearing the reference re-enables deletion of the row that was being edited.
        /// </summary>
        private void EditorClosed(object sender, EventArgs e)
        {
            openedEditorViewModel = null;
        }

        /// <summary>
        /// Returns false when any selected row has the LfdNr of the item in the open editor;
        /// otherwise true when at least one row is selected.
        /// </summary>
        private bool CanDelete()
        {
            //Editoransicht darf nicht aufgerufen sein 
            if (openedEditorViewModel != null)
            {
                if (SelectedItemViewModels.Where(vm => vm.LfdNr == openedEditorViewModel.HistoryItem.LfdNr).Any())
                {
                    return false;
                }
            }

            return SelectedItemViewModels.Any();
        }

        /// <summary>
        /// The confirmation shows the number of selected rows; if the main window view model cannot
        /// be resolved, the null result is not Yes and nothing is deleted.
        /// </summary>
        public void Delete()
        {
            var result = IoC.Get<IMainWindowViewModel>()?.ShowDeleteMessage(SelectedItemViewModels.Count);
            if (MessageBoxResult.Yes == result && SelectedItemViewModels.Count > 0)
            {
                // The selection is copied to an array so the loop works on a fixed list while rows
                // leave ItemViewModels.
                SelectedItemViewModels.ToArray().ForEach(itemViewModel =>
                {
                ItemViewModels.Remove(itemViewModel);
                    itemViewModel.DataStore.Undo();
                    historyService.Delete(itemViewModel.DataStore.Model);
                    // Orders created from a request to pay carry "RTPREQ:<id>" in Zweck14. The id
                    // is parsed from the part after the first colon; a non-numeric or non-positive
                    // id leaves the request as it is. A null Zweck14 is skipped.
                    if (itemViewModel.Zweck14?.StartsWith("RTPREQ:") == true)
                    {
                        var rtpSplit = itemViewModel.Zweck14.Split(':');
                        long.TryParse(rtpSplit[1], out long reqId);
                        if(reqId > 0)
                        {
                            var rtpReqService = IoC.Get<IRequestToPayRequestService>();
                            var resDelRefFromRtp = rtpReqService.ResetOrderId(reqId);
                        }
                    }
                });

                // Focus moves to the first remaining row, or to null when the grid is now empty.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            }
        }

        private bool CanExecuteActivate()
        {
            return SelectedItemViewModels.Count > 0;
        }

        /// <summary>
        /// Calls his_2_izv in three phases: an opening call with record 0 and runMode, one call per
        /// selected record with runModeElement, and a closing call with runModeEnd. Nothing else
        /// happens unless the opening call returns non-zero.
        /// </summary>
        private void ExecuteActivate()
        {
            const int runMode = 0;
            var database = new DatabaseNative.CDatabaseNative();
            if (database.his_2_izv(0, runMode) != 0)
            {
                var failedList = new List<IHistoryItemViewModel>();

                var runModeElement = 1;

                foreach (var historyItemViewModel in SelectedItemViewModels)
                {
                    // LfdNr is read through Value, so each selected row is expected to carry one;
                    // a row with no record number is skipped without a call.
                    var recordNo = historyService.GetRecordNo(historyItemViewModel.LfdNr.Value);
                    if (recordNo != null)
                    {
                        var result = database.his_2_izv(recordNo.Value, runModeElement);

                        // Rows whose per-record call returns non-zero are collected and removed
                        // from the grid below.
                        if (result != 0)
                        {
                            failedList.Add(historyItemViewModel);
                        }
                    }

                }

                const int runModeEnd = 2;

                // The closing call runs whatever the per-record results were.
                database.his_2_izv(0, runModeEnd);

                // Each collected row is looked up again in ItemViewModels by LfdNr and removed.
                // Its request to pay is reset just as in Delete, and an open editor showing the
                // same LfdNr is removed from the docking views.
                failedList.Apply(
                    oldVm =>
                    {
                        // Find the corresponding history item and remove it.
                        var vm = ItemViewModels.Where(m => m.LfdNr.Value == oldVm.LfdNr.Value).First();
                        ItemViewModels.Remove(vm);
                        if (vm.Zweck14?.StartsWith("RTPREQ:") == true)
                        {
                            var rtpSplit = vm.Zweck14.Split(':');
                            long.TryParse(rtpSplit[1], out long reqId);
                            if (reqId > 0)
                            {
                                var rtpReqService = IoC.Get<IRequestToPayRequestService>();
                                var resDelRefFromRtp = rtpReqService.ResetOrderId(reqId);
                            }
                        }

                        // Close if editing.
                        if (openedEditorViewModel != null && openedEditorViewModel.HistoryItem.LfdNr == vm.LfdNr)
                        {
                            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
                            mainWindowViewModel.DockingViewModels.Remove(openedEditorViewModel);
                        }
                    });

                // After the loop a "list" change is raised under the name of IPaymentOrder, so
                // listeners registered for payment orders are notified of the change.
                var notifyService = IoC.Get<IGlobalChangeNotifyRegistry>();
                notifyService.RaisePropertyChanged("list", null,
                    typeof(IPaymentOrder).Name);
            }
        }

        protected override void ExecutePrintCommand()
        {
            // The print callback wraps the grid's link in a one-element list and returns the
            // document built from the history print template and title.
            ServiceContainer.GetService<IGridControlService>(DevExpress.Mvvm.ServiceSearchMode.PreferLocal).PrintGrid(
                link =>
                    {
                        var links = new List<TemplatedLink> { link };
                        return AddPrintTemplate(
                            Captions.Hist_Print_Document_Title, links);
                    });
        }

        protected override void ExecuteCancelCommand()
        {
            Close();
        }
        #endregion

        public override void OnClosed()
        {
            // Removes the listener added in the constructor and in Init; the view model is registered as a
            // singleton, so without this, notifications would keep reloading a closed view.
            historyService.RemoveNotifyListener(GridDataChanged);
            // Resets the mode and filter so the singleton opens in normal mode next time.
            IsForSplitEntryCreationMode = false;
            accountAliasFilter = null;
            base.OnClosed();
        }

        #region Summary

        /// <summary>
        /// Running sums shared across the grid's Start, Calculate and Finalize calls; total and
        /// group summaries use separate pairs so one does not reset the other.
        /// </summary>
        protected decimal groupTransferSum;
        protected decimal groupDebitSum;
        protected decimal transferSum;
        protected decimal debitSum;

        protected ICommand generateCustomSummaryCommand;

        public ICommand GenerateCustomSummaryCommand => generateCustomSummaryCommand ??
            (generateCustomSummaryCommand = new DelegateCommand<CustomSummaryEventArgs>((x) => GenerateCustomSummary(x)));
        /// <summary>
        /// Each summary item is built in three phases: Start zeroes the sums, Calculate runs once
        /// per row, and Finalize writes the sum chosen by the item's Tag.
        /// </summary>
        protected void GenerateCustomSummary(CustomSummaryEventArgs e)
        {
            GridSummaryItem gridSummaryItem = e.Item as GridSummaryItem;
            HistoryItemViewModel currentModel = e.Row as HistoryItemViewModel;
            if (e.IsTotalSummary)
            {
                switch (e.SummaryProcess)
                {
                    case CustomSummaryProcess.Start:
                        debitSum = 0;
                        transferSum = 0;
                        break;
                    case CustomSummaryProcess.Calculate:
                        // The first two characters of TxtSchl decide the side: "05" parses to 5
                        // and adds the amount to debitSum, while "51" subtracts it from
                        // transferSum. A null or non-numeric key parses to 0 and counts as debit.
                        int.TryParse(currentModel.TxtSchl?.Substring(0, 2), out var num1);
                        // Transfers accumulate negatively, so amounts of 100 and 40 with key "51"
                        // give a transferSum of -140, while a debit of 20 gives a debitSum of 20.
                        if (num1 < 50)
                            debitSum += (decimal)e.FieldValue;
                        else
                            transferSum -= (decimal)e.FieldValue;
                        break;
                    case CustomSummaryProcess.Finalize:
                        // Only the "Transfer" and "Debit" tags set a value; a summary item with
                        // any other tag gets no total from this method.
                        switch (gridSummaryItem?.Tag)
                        {
                            case "Transfer":
                                e.TotalValue = transferSum;
                                break;
                            case "Debit":
                                e.TotalValue = debitSum;
                                break;
                        }
                        break;
                }
            }
            else if (e.IsGroupSummary)
            {
                switch (e.SummaryProcess)
                {
                    case CustomSummaryProcess.Start:
                        groupTransferSum = 0;
                        groupDebitSum = 0;
                        break;
                    case CustomSummaryProcess.Calculate:
                        int.TryParse(currentModel.TxtSchl?.Substring(0, 2), out var num2);
                        // Unlike the total summary, a group summary adds a row only to the sum its
                        // Tag asks for; for example a "51" row under a "Debit" item is skipped.
                        if (num2 < 50 && (string)gridSummaryItem?.Tag == "Debit")
                            groupDebitSum += (decimal)e.FieldValue;
                        else if (num2 >= 50 && (string)gridSummaryItem?.Tag == "Transfer")
                            groupTransferSum -= (decimal)e.FieldValue;
                        break;
                    case CustomSummaryProcess.Finalize:
                        switch (gridSummaryItem?.Tag)
                        {
                            case "Transfer":
                                e.TotalValue = groupTransferSum;
                                break;
                            case "Debit":
                                e.TotalValue = groupDebitSum;
                                break;
                        }
                        break;
                }
            }
        }

        #endregion

    }
}
