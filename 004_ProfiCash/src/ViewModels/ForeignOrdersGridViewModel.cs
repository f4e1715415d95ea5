/*
 * Shows foreign payment orders in a read-only grid, either all of them or only those due as of
 * today, and keeps the grid in step with the order service. The constructor subscribes to the
 * service's change notifications and OnClosed removes that subscription; a matching notification
 * aborts any running load and starts a new one. LoadData fetches orders and customer names on a
 * worker thread, builds one item view model per order, then swaps the whole set into the grid
 * inside a begin/end edit pair. InitializeColumns builds the columns from the current user's
 * settings through the nested column description class. Editing or double-clicking a row opens the
 * selected order in a separate order view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using Caliburn.Micro;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IForeignOrdersGridViewModel), IoCInstantiationType.InstancePerDependency)]
    public class ForeignOrdersGridViewModel : BaseEditorViewModel<IForeignOrdersItemViewModel, IForeignOrders>,
        IForeignOrdersGridViewModel
    {
        private readonly IForeignOrdersService foreignOrdersService;
        /// <summary>
        /// Set by Init: false lists every order, true only orders due as of today. getOrders reads
        /// it, so Init has to run before LoadData or the grid shows all orders.
        /// </summary>
        private bool showOnlyDueOrders;

        public ForeignOrdersGridViewModel(IForeignOrdersService foreignOrdersService) : base("")
        {
            this.foreignOrdersService = foreignOrdersService;
            this.IsDetailVisible = false; //prevent that detail rows are hidden on container resize
            // OnClosed removes this same handler again, so the grid stops reloading once it is
            // closed.
            foreignOrdersService.AddNotifyListener(this.GridDataChanged);
        }

        /// <summary>
        /// Only notifications whose property name is in the shared notify-all set trigger a reload;
        /// any other change is ignored.
        /// </summary>
        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // The running load is aborted before the new one starts, so an older load cannot
                // finish after it and overwrite fresher rows.
                await AbortLoading();
                await LoadData();
            }
        }

        /// <summary>
        /// Sets both the filter mode and the tab caption; it does not load anything by itself.
        /// </summary>
        public void Init(bool isDueOrders)
        {
            showOnlyDueOrders = isDueOrders;
            DisplayName = isDueOrders
                ? Captions.RibbonButton_ShowDueInternationalOrdersCaption
                : Captions.RibbonButton_EditInternationalOrderCaption;
        }

        private IEnumerable<IForeignOrders> getOrders()
        {
            if (!showOnlyDueOrders)
                return foreignOrdersService.GetAll();
            return foreignOrdersService.GetAllDueOrders(DateTime.Today);
        }

        /// <summary>
        /// The helper supplies tks, whose token is handed to the customer name lookup, so an abort
        /// can stop that lookup part way.
        /// </summary>
        public override async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var models = new List<IForeignOrdersItemViewModel>();
                var foreignCustomerService = IoC.Get<IForeignCustomerService>();
                // Fetching and building the rows runs on a worker thread; models is only read
                // after this await, so it is not touched by two threads at once.
                await Task.Run(() =>
                {
                    var allOrders = getOrders();
                    // Names for all customer ids are fetched in one batch call instead of one
                    // query per order.
                    var customerNames = foreignCustomerService.GetCustomerNames(allOrders.Select(x => x.AufEmpId), tks.Token);
                    // A DateTime of 0 ticks is the earliest value, 1 Jan 0001, so the test below
                    // treats any next due date at or before it as unset.
                    var zeroDate = new DateTime(0);
                    allOrders.ForEach(x =>
                    {
                        var vm = IoC.Get<IForeignOrdersItemViewModel>();
                        vm.InitFromModel(x);
                        vm.Typ = this.foreignOrdersService.GetTypeAbbreviationFromOrder(x); 
                        vm.AufEmpName = customerNames[vm.AufEmpId];
                        vm.Parent = this;
                        // Example: an order due on 15 March with no next due date gets 15 March as
                        // its next due date, so that hidden column never shows an empty or
                        // year-one date.
                        if (!vm.AufNFael.HasValue || vm.AufNFael.Value <= zeroDate)
                            vm.AufNFael = vm.AufFaell;
                        models.Add(vm);
                    });
                });

                // The grid service may not be there, for example before a view is attached; then
                // the rows are replaced without the begin/end edit batching.
                var gridControlService = ServiceContainer.GetService<IGridControlService>();
                gridControlService?.BeginEdit();
                ItemViewModels.ReplaceRange(models);
                gridControlService?.EndEdit();
                // Selects the first row, or null when there are no orders.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        protected override void InitializeColumns()
        {
            Columns.Clear();
            var settingsSvc = IoC.Get<ISettingsService>();
            ISettings settings = settingsSvc.GetSettingsCurrentUser();
            // These two user settings decide whether the group and customer id columns exist at
            // all.
            bool groupEnabled = settings.IsOrderGrpEnabled();
            bool foreignCustomerIdEnabled = settings.IsForeignCustomerIdEnabled();
            var cols = new List<MyColumnInfo>
            {
                new()
                {
                    // The only column with First set, so the grid starts sorted by this date in
                    // descending order, newest first.
                    Field = "AufFaell",
                    TheMaskType = MaskType.DateTimeAdvancingCaret,
                    Mask = FormatStrings.DateMask,
                    First = true,
                    FirstSortOrder = ColumnSortOrder.Descending
                },
                new() {Field = "AufAbsId"},
                new() {Field = "AufGrp", Enabled = groupEnabled, Visible = false},
                new() {Field = "AufEmpId", Enabled = foreignCustomerIdEnabled},
                new() {Field = "AufEmpName"},
                new() {Field = "AufEmpSw", Visible = false},
                new() {Field = "AufEmpKt", Visible = false},
                new() {Field = "Zweck"},
                new() {Field = "Typ"},
                new()
                {
                    Field = "AufBetr",
                    CellStyleKey = "AmountDetailCellStyle",
                    PrintCellStyleKey = "AmountDetailPrintCellStyle",
                    TheMaskType = MaskType.Numeric,
                    Mask = FormatStrings.AmountMask,
                    HorozontalHeaderAlignment = System.Windows.HorizontalAlignment.Right,
                    HorizontalAlignment = EditSettingsHorizontalAlignment.Right
                },
                new() {Field = "AufWkz"},
                new()
                {
                    Field = "AufEurGeg",
                    CellStyleKey = "AmountDetailCellStyle",
                    PrintCellStyleKey = "AmountDetailPrintCellStyle",
                    TheMaskType = MaskType.Numeric,
                    Mask = FormatStrings.AmountMask,
                    HorozontalHeaderAlignment = System.Windows.HorizontalAlignment.Right,
                    HorizontalAlignment = EditSettingsHorizontalAlignment.Right
                },
                new()
                {
                    Field = "AufNFael",
                    TheMaskType = MaskType.DateTimeAdvancingCaret,
                    Mask = FormatStrings.DateMask,
                    Visible = false
                },
                new() {Field = "AufLfd"}
            };
            // A column with Enabled false is never created, while Visible false still creates the
            // column but hides it.
            foreach (var col in cols)
            {
                if (col.Enabled)
                {
                    Columns.Add(col.CreateColumn());
                }
            }
        }

        public override void DeleteModel(IForeignOrders model)
        {
            // If an order view is open, it is told about the deleted order before the service
            // deletes it, so it can close if it shows that order.
            if (DockingViewModelRegistry.Instance.GetInstance<IInternationalPaymentOrderViewModel>(
                typeof(IInternationalPaymentOrderViewModel), string.Empty) is { } ipo)
            {
                ipo.CloseIfDeleted(model.AufLfd);
            }

            this.foreignOrdersService.Delete(model);
        }

        protected override void Edit()
        {
            OpenForeignOrder();
        }

        protected override void OnRowDoubleClick()
        {
            OpenForeignOrder();
        }

        public void OpenForeignOrder()
        {
            // Only the selection collection is checked; the order number itself comes from the
            // single selected row.
            if (SelectedItemViewModels == null) return;
            // An existing order view is reused and re-initialised if there is one; the string
            // passed ends with the selected order's AufLfd.
            IoC.Get<IMainWindowViewModel>()?.SelectAndReplaceViewModelIfExists<IInternationalPaymentOrderViewModel>(
                vm => { vm.InitFromModel("248\t1055\t " + SelectedItemViewModel.AufLfd); });
        }

        public override void New()
        {
        }

        protected override void ExecutePrintCommand()
        {
            var gridControlService = ServiceContainer.GetService<IGridControlService>();
            gridControlService.PrintGrid(
                link =>
                {
                    // The grid's single print link is wrapped in a list and printed with the grid
                    // caption through the shared print template.
                    var linksToPrint = new List<TemplatedLink> {link};
                    return AddPrintTemplate(DisplayName, linksToPrint);
                }, false);
        }

        public override void OnClosed()
        {
            this.foreignOrdersService.RemoveNotifyListener(this.GridDataChanged);
            base.OnClosed();
        }

        /// <summary>
        /// Describes one grid column through object initializers and turns it into a ColumnInfo;
        /// unset widths fall back to 50.
        /// </summary>
        private class MyColumnInfo
        {
            private string field;

            private readonly ITranslationService translationService;

            public string Field
            {
                get => this.field;
                // Setting Field also sets Header from the translation service under the "Auf"
                // group, so an explicit Header has to be assigned after Field or it is
                // overwritten.
                set
                {
                    this.field = value;
                    this.Header = this.translationService.GetCaption("Auf", this.field);
                }
            }

            public MaskType TheMaskType { get; set; }
            public EditSettingsHorizontalAlignment HorizontalAlignment { get; set; }
            public System.Windows.HorizontalAlignment HorozontalHeaderAlignment { get; set; }
            public string Mask { get; set; }
            public bool First { get; set; }
            public string CellStyleKey { get; set; }
            public string PrintCellStyleKey { get; set; }
            public string Header { get; set; }
            public double? Width { get; set; }
            public double? MinWidth { get; set; }
            public bool Visible { get; set; } = true;
            public bool Enabled { get; set; } = true;
            public ColumnSortOrder FirstSortOrder { get; set; } = ColumnSortOrder.Ascending;

            public MyColumnInfo()
            {
                // The translation service is resolved here, before any object initializer runs,
                // because the Field setter needs it.
                this.translationService = IoC.Get<ITranslationService>();
            }

            /// <summary>
            /// Every column is read-only. Only the First column gets sort index 0 and its
            /// FirstSortOrder; every other column gets -1 and no sort order.
            /// </summary>
            public ColumnInfo CreateColumn()
            {
                return new ColumnInfo
                {
                    FieldName = Field,
                    Header = Header,
                    SortIndex = First ? 0 : -1,
                    SortOrder = First ? FirstSortOrder : ColumnSortOrder.None,
                    ReadOnly = true,
                    CellStyleKey = CellStyleKey,
                    PrintCellStyleKey = PrintCellStyleKey,
                    MaskType = TheMaskType,
                    Mask = Mask,
                    EditSettingsHorizontalAlignment = HorizontalAlignment,
                    HorizontalHeaderContentAlignment = HorozontalHeaderAlignment,
                    Width = Width.HasValue ? new GridColumnWidth(Width.Value) : new GridColumnWidth(50),
                    MinWidth = MinWidth.HasValue ? MinWidth.Value : 50,
                    IsVisible = Visible
                };
            }
        }
    }
}
