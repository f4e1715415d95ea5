/*
 * Shows the payment orders that are due today in a read-only grid, loaded through the dashboard
 * service and wrapped one by one in item view models. The constructor subscribes GlobalItemChanged
 * to both the global change registry and the payment order service, so any payment order change
 * cancels the running load and reloads the grid; OnClosed removes both subscriptions.
 * InitializeColumns builds the column set from the current user's settings. Edit, double-click and
 * New open the payment editor. GenerateCustomSummary keeps running debit and transfer totals in
 * instance fields across the grid's Start, Calculate and Finalize summary calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.Dashboard;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using FormatStrings = ProfiCash.Common.Resources.FormatStrings;

namespace ProfiCash.ViewModels.PaymentOrder
{
    [IoCRegistration(typeof(IDueOrdersGridViewModel), IoCInstantiationType.Instance)]
    public class DueOrdersGridViewModel :
        BaseEditorViewModel<IPaymentOrderItemViewModel, Interfaces.Models.PaymentOrder.IPaymentOrder>,
        IDueOrdersGridViewModel
    {
        /// <summary>
        /// Running totals for group summaries; reset at each group's Start call and read at its
        /// Finalize call, so they are only valid within one summary pass.
        /// </summary>
        protected decimal groupTransferSum;
        protected decimal groupDebitSum;
        /// <summary>
        /// Running totals for the total summary. Transfers are subtracted, so transferSum ends up
        /// zero or negative for positive amounts.
        /// </summary>
        protected decimal transferSum;
        protected decimal debitSum;
        /// <summary>
        /// Cached by GenerateCustomSummaryCommand so the grid always binds to the same command
        /// instance.
        /// </summary>
        protected ICommand generateCustomSummaryCommand;
        
        private IPaymentOrderService paymentOrderService;
        private readonly IDashboardService dashboardService;

        public DueOrdersGridViewModel(IPaymentOrderService paymentOrderService                                                                                                                                                                                                                                                                                                                                                                                                                            , IDashboardService dashBoardService) : base(Captions.RibbonButton_ShowDueOrdersCaption)
        {
            this.paymentOrderService = paymentOrderService;
            dashboardService         = dashBoardService;
            IsDetailVisible          = false;

            // Both subscriptions below use the same handler and must stay paired with the two
            // removals in OnClosed, or a closed grid would keep reloading on changes.
            var changeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
            changeNotifyRegistry.AddListener(GlobalItemChanged, nameof(IPaymentOrder));
            paymentOrderService.AddNotifyListener(GlobalItemChanged);
        }

        public override async Task LoadData()
        {
            // The helper supplies the cancellation source tks; AbortLoading in GlobalItemChanged
            // relies on this token to stop an earlier load.
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                // Items are collected in a local list and swapped into ItemViewModels in one step,
                // so the grid never shows a half-filled list.
                var models         = new List<IPaymentOrderItemViewModel>();
                // Fetched before Task.Run and then only read inside the loop. A purpose code
                // missing from the map gives the map's default value as PurpCodeText.
                var allowedPurpCodes = IoC.Get<IPurposeCodeService>().GetAllowedPurposeCodesAsMap();

                // The service query and view model creation run off the calling thread; the grid
                // update below runs after the await.
                await Task.Run(() =>
                {
                    // Local calendar date without time, taken when the background task starts.
                    var date = DateTime.Today;

                    var paymentOrders = dashboardService.GetDuePaymentOrders(date, tks.Token);
                    paymentOrders.ForEach(x =>
                    {
                        var vm = IoC.Get<IPaymentOrderItemViewModel>();
                        vm.InitFromModel(x.PaymentOrder);
                        // Copies the due date reported by the dashboard service into faellig,
                        // because the order model itself may not carry it.
                        vm.faellig = x.DueDate;
                        vm.PurpCodeText = allowedPurpCodes.GetValueOrDefault(x.PaymentOrder.PurpCode);
                        vm.Parent = this;

                        models.Add(vm);

                        // Checked after each item, so a cancelled load stops at the next order and
                        // the exception ends the load before the grid is touched.
                        tks.Token.ThrowIfCancellationRequested();
                    });
                }, tks.Token);

                // The grid service may be absent, for example before the view is attached; the
                // null checks then let ReplaceRange run without the edit bracket.
                var s = ServiceContainer.GetService<IGridControlService>();
                s?.BeginEdit();
                // BeginEdit and EndEdit wrap the replacement so the grid applies the whole batch
                // at once instead of refreshing per item.
                ItemViewModels.ReplaceRange(models);
                s?.EndEdit();

                // Selects the first row, or null when no orders are due.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        protected override void InitializeColumns()
        {
            // Cleared first so repeated calls rebuild the column set instead of appending
            // duplicates.
            Columns.Clear();
            var settingsService = IoC.Get<ISettingsService>();
            var settings = settingsService.GetSettingsCurrentUser();
            var showCustomerId = settings.IsCustomerIdEnabled();
            var showCategories = settings.IsCategoriesEnabled();
            var showOrderGrp = settings.IsOrderGrpEnabled();
            var showAlternativeCustomers = settings.IsAlternativeCustomerEnabled();
            var showSkonto = settings.IsSkontoEnabled();
            var showBelegNr = settings.IsBelegNrEnabled();
            var showFibu = settings.IsFibuEnabled();

            var translationService = IoC.Get<ITranslationService>();
            // Display order of the grid columns. Entries removed below are not created at all,
            // while the IsVisible switch only hides columns the user can still show.
            var columnNames = new List<string>
            {
                nameof(IPaymentOrderItemViewModel.LfdNr),
                nameof(IPaymentOrderItemViewModel.AuftrGruppe),
                nameof(IPaymentOrderItemViewModel.AAlias),
                nameof(IPaymentOrderItemViewModel.EAlias),
                nameof(IPaymentOrderItemViewModel.Name),
                nameof(IPaymentOrderItemViewModel.EIBAN),
                nameof(IPaymentOrderItemViewModel.Zweck),
                nameof(IPaymentOrderItemViewModel.Typ),
                nameof(IPaymentOrderItemViewModel.Wiederkehrend),
                nameof(IPaymentOrderItemViewModel.Betrag),
                nameof(IPaymentOrderItemViewModel.WKZ),
                nameof(IPaymentOrderItemViewModel.faellig),
                nameof(IPaymentOrderItemViewModel.Brutto),
                nameof(IPaymentOrderItemViewModel.Mwstpro),
                nameof(IPaymentOrderItemViewModel.Mwstabs),
                nameof(IPaymentOrderItemViewModel.Skontopro),
                nameof(IPaymentOrderItemViewModel.Skontoabs),
                nameof(IPaymentOrderItemViewModel.BelegNr),
                nameof(IPaymentOrderItemViewModel.PurpCodeText),
                nameof(IPaymentOrderItemViewModel.Fibu),
                nameof(IPaymentOrderItemViewModel.Ref_Mandat),
                nameof(IPaymentOrderItemViewModel.Dat_Mandat),
                nameof(IPaymentOrderItemViewModel.Beginn),
                nameof(IPaymentOrderItemViewModel.Ende),
                nameof(IPaymentOrderItemViewModel.abweichAG),
                nameof(IPaymentOrderItemViewModel.abweichKnd),
                nameof(IPaymentOrderItemViewModel.Ref_Auftr),
                nameof(IPaymentOrderItemViewModel.Kategorie),
                nameof(IPaymentOrderItemViewModel.UKategorie)
            };

            // Columns that get right alignment and the amount cell styles; this includes the
            // percentage fields Skontopro and Mwstpro.
            var amountColumns = new List<string>
            {
                nameof(IPaymentOrderItemViewModel.Betrag),
                nameof(IPaymentOrderItemViewModel.Brutto),
                nameof(IPaymentOrderItemViewModel.Mwstabs),
                nameof(IPaymentOrderItemViewModel.Skontoabs),
                nameof(IPaymentOrderItemViewModel.Skontopro),
                nameof(IPaymentOrderItemViewModel.Mwstpro)
            };

            // Each disabled setting removes its columns entirely. Brutto belongs to the Skonto
            // group and Mwstabs and Mwstpro to the Fibu group.
            if(!showCustomerId)
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.EAlias));
            if(!showOrderGrp)
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.AuftrGruppe));
            if(!showCategories)
            {
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.Kategorie));
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.UKategorie));
            }
            if(!showAlternativeCustomers)
            {
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.abweichAG));
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.abweichKnd));
            }
            if(!showSkonto)
            {
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.Skontoabs));
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.Skontopro));
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.Brutto));
            }
            if(!showBelegNr)
            {
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.BelegNr));
            }
            if(!showFibu)
            {
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.Mwstabs));
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.Mwstpro));
                columnNames.Remove(nameof(IPaymentOrderItemViewModel.Fibu));
            }

            // LfdNr is never removed, so it is always the first column and becomes the default
            // ascending sort; every other column gets SortIndex -1.
            var firstVisibleColumn = columnNames.First();
            foreach (var name in columnNames)
            {
                var columnInfo = new ColumnInfo
                {
                    FieldName = name,
                    Header = translationService.GetCaption("Izv", name),
                    SortIndex = name == firstVisibleColumn ? 0 : -1,
                    SortOrder = name == firstVisibleColumn ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
                    ReadOnly = true,
                    CellStyleKey = amountColumns.Contains(name) ? "AmountDetailCellStyle" : null,
                    PrintCellStyleKey = amountColumns.Contains(name) ? "AmountDetailPrintCellStyle" : null,
                    MaskType = new Func<string, MaskType>(columnName =>
                    {
                        // Amount and percentage columns get a numeric mask, the four date columns
                        // a date mask, and all others no mask.
                        switch (columnName)
                        {
                            case nameof(IPaymentOrderItemViewModel.Betrag):
                            case nameof(IPaymentOrderItemViewModel.Brutto):
                            case nameof(IPaymentOrderItemViewModel.Mwstabs):
                            case nameof(IPaymentOrderItemViewModel.Mwstpro):
                            case nameof(IPaymentOrderItemViewModel.Skontoabs):
                            case nameof(IPaymentOrderItemViewModel.Skontopro):
                                return MaskType.Numeric;
                            case nameof(IPaymentOrderItemViewModel.Beginn):
                            case nameof(IPaymentOrderItemViewModel.faellig):
                            case nameof(IPaymentOrderItemViewModel.Dat_Mandat):
                            case nameof(IPaymentOrderItemViewModel.Ende):
                                return MaskType.DateTimeAdvancingCaret;
                            default:
                                return MaskType.None;
                        }
                    })(name),
                    Mask = new Func<string, string>(columnName =>
                    {
                        // Must stay in step with the MaskType switch above: a column with a mask
                        // type needs a matching mask string, and unmasked columns get null.
                        switch (columnName)
                        {
                            case nameof(IPaymentOrderItemViewModel.Betrag):
                            case nameof(IPaymentOrderItemViewModel.Brutto):
                            case nameof(IPaymentOrderItemViewModel.Mwstabs):
                            case nameof(IPaymentOrderItemViewModel.Mwstpro):
                            case nameof(IPaymentOrderItemViewModel.Skontoabs):
                            case nameof(IPaymentOrderItemViewModel.Skontopro):
                                return FormatStrings.AmountMask;
                            case nameof(IPaymentOrderItemViewModel.Beginn):
                            case nameof(IPaymentOrderItemViewModel.faellig):
                            case nameof(IPaymentOrderItemViewModel.Dat_Mandat):
                            case nameof(IPaymentOrderItemViewModel.Ende):
                                return FormatStrings.DateMask;
                            default:
                                return null;
                        }
                    })(name),
                    Converter = name == nameof(IPaymentOrderItemViewModel.EIBAN) ? new IbanToFormattedIban() : null,
                    EditSettingsHorizontalAlignment = !amountColumns.Contains(name) ? EditSettingsHorizontalAlignment.Default : EditSettingsHorizontalAlignment.Right,
                    HorizontalHeaderContentAlignment = !amountColumns.Contains(name) ? HorizontalAlignment.Left : HorizontalAlignment.Right,
                    Width = new GridColumnWidth(50, GridColumnUnitType.Pixel),
                    MinWidth = 50,
                    IsVisible = new Func<string, bool>(columnName =>
                    {
                        // Columns listed here exist in the grid but start hidden; any column not
                        // listed starts visible.
                        switch (columnName)
                        {
                            case nameof(IPaymentOrderItemViewModel.BelegNr):
                            case nameof(IPaymentOrderItemViewModel.Mwstpro):
                            case nameof(IPaymentOrderItemViewModel.Mwstabs):
                            case nameof(IPaymentOrderItemViewModel.Skontopro):
                            case nameof(IPaymentOrderItemViewModel.Skontoabs):
                            case nameof(IPaymentOrderItemViewModel.abweichAG):
                            case nameof(IPaymentOrderItemViewModel.Ref_Auftr):
                            case nameof(IPaymentOrderItemViewModel.Kategorie):
                            case nameof(IPaymentOrderItemViewModel.PurpCodeText):
                            case nameof(IPaymentOrderItemViewModel.Fibu):
                            case nameof(IPaymentOrderItemViewModel.Ende):
                            case nameof(IPaymentOrderItemViewModel.Ref_Mandat):
                            case nameof(IPaymentOrderItemViewModel.Dat_Mandat):
                            case nameof(IPaymentOrderItemViewModel.abweichKnd):
                            case nameof(IPaymentOrderItemViewModel.UKategorie):
                            case nameof(IPaymentOrderItemViewModel.Beginn):
                            case nameof(IPaymentOrderItemViewModel.Brutto):
                                return false;
                            default:
                                return true;
                        }
                    })(name),
                };

                Columns.Add(columnInfo);
            }
        }

        public override void DeleteModel(IPaymentOrder model)
        {
            // Looks up the docked editor registered under the key "edit" and, if one exists,
            // passes it the deleted order's LfdNr before the delete runs.
            if (DockingViewModelRegistry.Instance.GetInstance<IPaymentOrderEditorViewModel>(typeof(IPaymentOrderEditorViewModel), "edit") is
                { } editorViewModel)
                editorViewModel.CloseIfDeleted(model.LfdNr);

            // The delete is expected to raise a change notification, which reaches
            // GlobalItemChanged and reloads the grid.
            paymentOrderService.Delete(model);
        }

        /// <summary>
        /// Edit and row double-click share one path so both open the editor under the same rules.
        /// </summary>
        protected override void Edit()
        {
            OpenPayment();
        }

        protected override void OnRowDoubleClick()
        {
            OpenPayment();
        }

        public void OpenPayment()
        {
            // Does nothing unless exactly one row is selected, so multi-selection or no selection
            // never opens an editor.
            if(SelectedItemViewModels.Count != 1) return;

            var paymentOrder = SelectedItemViewModel.Model;
            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
            // The callback initializes the editor with the selected order; without a main window
            // view model nothing opens.
            mainWindowViewModel?.SelectAndAddViewModelIfNotExists<IPaymentOrderEditorViewModel>(vm =>
            {
                vm.InitFromModel(paymentOrder);
            });
        }

        /// <summary>
        /// Called both by the global registry and by the payment order service, so a single change
        /// may trigger more than one reload.
        /// </summary>
        async private void GlobalItemChanged(object sender, ChangeArgs e)
        {
            // Reloads when the change is tagged for payment orders or when the property name is
            // one of the global notify-all values.
            if (e.Hint == nameof(IPaymentOrder) || GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // Cancels any load still running before starting a new one, so two loads never
                // write ItemViewModels in unknown order.
                await AbortLoading();
                await LoadData();
            }
        }

        public override void OnClosed()
        {
            // Undoes both subscriptions made in the constructor before the base class finishes
            // closing.
            paymentOrderService.RemoveNotifyListener(GlobalItemChanged);
            var changeNotifyRegistry= IoC.Get<IGlobalChangeNotifyRegistry>();
            changeNotifyRegistry.RemoveListener(GlobalItemChanged, nameof(IPaymentOrder));
            base.OnClosed();
        }

        public override void New()
        {
            // New orders are created in a separate editor view; this grid only lists existing due
            // orders.
            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
            mainWindowViewModel?.CreateNewPaymentEditorView();
        }

        protected override void ExecutePrintCommand()
        {
            // The grid's print link is wrapped in a one-item list and given the due-orders
            // document title by AddPrintTemplate.
            ServiceContainer.GetService<IGridControlService>().PrintGrid(link =>
            {
                var tl = new List<TemplatedLink> { link };
                return AddPrintTemplate(Captions.Izv_Print_Due_Document_Title, tl);
            }, false);
        }

        public ICommand GenerateCustomSummaryCommand
        {
            get
            {
                // Created on first access and then reused.
                return generateCustomSummaryCommand ?? (generateCustomSummaryCommand = new DelegateCommand<CustomSummaryEventArgs>(x =>
                {
                    GenerateCustomSummary(x);
                }));
            }
        }

        protected void GenerateCustomSummary(CustomSummaryEventArgs e)
        {
            // Both casts use as, so item or row are null when the grid passes other types.
            GridSummaryItem item = e.Item as GridSummaryItem;
            PaymentOrderItemViewModel row = e.Row as PaymentOrderItemViewModel;

            if (e.IsTotalSummary)
            {
                // The total summary adds every row to one of the two sums and only chooses by the
                // summary item's Tag at Finalize.
                switch (e.SummaryProcess)
                {
                    case CustomSummaryProcess.Start:
                        this.debitSum = 0;
                        this.transferSum = 0;
                        break;
                    case CustomSummaryProcess.Calculate:
                        // A Typ containing L counts as a debit and is checked first, so a Typ with
                        // both L and Ü is a debit. Example: rows L 100, Ü 40 and null 10 give
                        // debitSum 100 and transferSum -50.
                        if (row.Typ != null && row.Typ.Contains('L'))
                        {
                            debitSum += (decimal)e.FieldValue;
                        }
                        else
                        {
                            if (row.Typ != null && (row.Typ.Contains('Ü') || row.Typ.Contains("U")))
                            {
                                transferSum -= (decimal)e.FieldValue;
                            }
                            else
                            {
                                transferSum -= (decimal)e.FieldValue;
                            }
                        }
                        break;
                    case CustomSummaryProcess.Finalize:
                        // Tag "Transfer" or "Debit" picks the matching sum; any other tag leaves
                        // the grid's TotalValue unchanged.
                        var tag = item.Tag;
                        switch (tag)
                        {
                            case "Transfer":
                                e.TotalValue = transferSum;
                                break;
                            case "Debit":
                                e.TotalValue = debitSum;
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }

            // Unlike the total summary, group summaries only count rows whose type matches the
            // summary item's Tag, so rows of other types add nothing.
            if (e.IsGroupSummary)
            {
                switch (e.SummaryProcess)
                {
                    case CustomSummaryProcess.Start:
                        this.groupTransferSum = 0;
                        this.groupDebitSum = 0;
                        break;
                    case CustomSummaryProcess.Calculate:

                        // handle debit summary
                        if ((row.Typ != null && row.Typ.Contains('L') && item?.Tag as string == "Debit"))
                        {
                            groupDebitSum += (decimal)e.FieldValue;                        
                        }
                        else
                        {
                            // handle transfer summary
                            if (row.Typ != null && (row.Typ.Contains('Ü') || row.Typ.Contains("U")) && item?.Tag as string == "Transfer"){
                                groupTransferSum -= (decimal)e.FieldValue;
                            }
                        }
                        break;
                    case CustomSummaryProcess.Finalize:

                        // The null-conditional access keeps a summary item without a Tag on the
                        // default branch, which leaves TotalValue unchanged.
                        var tag = item?.Tag;
                        switch (tag)
                        {
                            case "Debit":
                                e.TotalValue = this.groupDebitSum;
                                break;
                            case "Transfer":
                                e.TotalValue = this.groupTransferSum;
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }
        }
    }
}
