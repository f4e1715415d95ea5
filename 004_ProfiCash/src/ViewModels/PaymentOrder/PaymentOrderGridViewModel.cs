/*
 * Shows all payment orders in a read-only grid and keeps the grid current. LoadData fetches the
 * orders on a worker task, wraps each in an item view model carrying its purpose-code text, and
 * swaps the grid's collection in one batch; InitializeColumns builds the column set from the
 * current user's settings. The constructor subscribes GlobalItemChanged to both the payment-order
 * service and the global change registry, so relevant changes abort any running load and reload;
 * OnClosed removes both subscriptions. Edit and double-click open a cloned order in the editor
 * registered as "edit", and DeleteModel closes that editor for a deleted order.
 * GenerateCustomSummary computes signed transfer and debit totals for the whole grid and for each
 * group.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Grid;
using ProfiCash.Common.Attributes;
using ProfiCash.Common;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ProfiCash.Converters;
using ProfiCash.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using Caliburn.Micro;
using DevExpress.Xpf.Printing;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using DevExpress.Data;

namespace ProfiCash.ViewModels.PaymentOrder
{
    [IoCRegistration(typeof(IPaymentOrderGridViewModel), IoCInstantiationType.Transient)]
    public class PaymentOrderGridViewModel : BaseEditorViewModel<IPaymentOrderItemViewModel, IPaymentOrder>, IPaymentOrderGridViewModel
    {
        /// <summary>
        /// Running sums shared across the grid's summary callbacks. Start resets them, Calculate
        /// adds to them row by row, and Finalize reads them. The group pair serves group summaries
        /// and the other pair the grand total.
        /// </summary>
        protected decimal groupTransferSum;
        protected decimal groupDebitSum;
        protected decimal transferSum;
        protected decimal debitSum;
        /// <summary>
        /// Backing field for GenerateCustomSummaryCommand, created on first access and then reused.
        /// </summary>
        protected ICommand generateCustomSummaryCommand;

        private readonly IPaymentOrderService _paymentOrderService;

        public PaymentOrderGridViewModel(IPaymentOrderService paymentOrderService) : base(Captions.PaymentEntriesCaption)
        {
            _paymentOrderService = paymentOrderService;
            IsDetailVisible = false;
            _paymentOrderService.AddNotifyListener(GlobalItemChanged);
            var changeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
            changeNotifyRegistry.AddListener(GlobalItemChanged, "IPaymentOrder");
            // XtraLocalizer<GridControlStringId>.Active is a static setting, so replacing it here
            // affects every DevExpress grid in the process, not only this one.
            DevExpress.Utils.Localization.XtraLocalizer<DevExpress.Xpf.Grid.GridControlStringId>.Active = new GridControlLocalizerEx();
        }

        public override async Task LoadData()
        {
            // The helper supplies tks, whose Token cancels both GetAll and the worker task.
            // AbortLoading in GlobalItemChanged relies on this to stop a load that is under way.
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                // The list is filled inside Task.Run and handed to ItemViewModels only after the
                // await, so the bound collection is not touched from the worker task.
                var models = new List<IPaymentOrderItemViewModel>();
                var purpCodeSvc = IoC.Get<IPurposeCodeService>();
                // The purpose-code map is fetched once, before the loop. GetValueOrDefault returns
                // null for a code missing from the map, which leaves PurpCodeText empty for that
                // row.
                var purpMap = purpCodeSvc.GetAllowedPurposeCodesAsMap();
                await Task.Run(() =>
                {
                    var entries = _paymentOrderService.GetAll(tks.Token);
                    entries.ForEach(x =>
                    {
                        var itemViewModel = IoC.Get<IPaymentOrderItemViewModel>();
                        itemViewModel.InitFromModel(x);
                        itemViewModel.Parent = this;
                        itemViewModel.PurpCodeText = purpMap.GetValueOrDefault(x.PurpCode);
                        models.Add(itemViewModel);
                    });
                }, tks.Token);
                // BeginEdit/EndEdit wrap ReplaceRange so the grid treats the whole replacement as
                // one update. The null-conditional calls skip both when no grid service is
                // registered.
                var gridControlService = ServiceContainer.GetService<IGridControlService>();
                gridControlService?.BeginEdit();
                ItemViewModels.ReplaceRange(models);
                gridControlService?.EndEdit();
                // Selects the first row after a reload, or null when no orders were returned.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        protected override void InitializeColumns()
        {
            // Clearing first lets this method run again, for example after settings change,
            // without duplicating columns.
            Columns.Clear();
            var settingsService = IoC.Get<ISettingsService>();
            var settings = settingsService.GetSettingsCurrentUser();
            var customerIdEnabled = settings.IsCustomerIdEnabled();
            var categoriesEnabled = settings.IsCategoriesEnabled();
            var orderGroupEnabled = settings.IsOrderGrpEnabled();
            var alternativeCustomerEnabled = settings.IsAlternativeCustomerEnabled();
            var skontoEnabled = settings.IsSkontoEnabled();
            var belegNrEnabled = settings.IsBelegNrEnabled();
            var fibuEnabled = settings.IsFibuEnabled();

            var translationSvc = IoC.Get<ITranslationService>();
            // Order in this list is the grid's column order. Feature settings only remove entries;
            // they never reorder them.
            var columns = new List<string>
            {
                nameof(IPaymentOrderItemViewModel.LfdNr),
                nameof(IPaymentOrderItemViewModel.AuftrGruppe),
                nameof(IPaymentOrderItemViewModel.AAlias),
                nameof(IPaymentOrderItemViewModel.EAlias),
                nameof(IPaymentOrderItemViewModel.Name),
                nameof(IPaymentOrderItemViewModel.Zusatz),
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
                nameof(IPaymentOrderItemViewModel.UKategorie),
            };

            // Amount and percentage columns are right-aligned and get the amount cell styles, both
            // on screen and in print.
            var amountAlignRightColumns = new List<string>
            {
                nameof(IPaymentOrderItemViewModel.Betrag),
                nameof(IPaymentOrderItemViewModel.Brutto),
                nameof(IPaymentOrderItemViewModel.Mwstabs),
                nameof(IPaymentOrderItemViewModel.Skontoabs),
                nameof(IPaymentOrderItemViewModel.Skontopro),
                nameof(IPaymentOrderItemViewModel.Mwstpro),
            };

            // Each disabled setting removes its columns. For example, with skonto and fibu both
            // disabled, Brutto, Skontoabs, Skontopro, Mwstabs, Mwstpro and Fibu are gone, and
            // Betrag is the only amount column left.
            if (!customerIdEnabled)
            {
                columns.Remove(nameof(IPaymentOrderItemViewModel.EAlias));
            }

            if (!orderGroupEnabled)
            {
                columns.Remove(nameof(IPaymentOrderItemViewModel.AuftrGruppe));
            }

            if (!categoriesEnabled)
            {
                columns.Remove(nameof(IPaymentOrderItemViewModel.Kategorie));
                columns.Remove(nameof(IPaymentOrderItemViewModel.UKategorie));

            }

            if (!alternativeCustomerEnabled)
            {
                columns.Remove(nameof(IPaymentOrderItemViewModel.abweichAG));
                columns.Remove(nameof(IPaymentOrderItemViewModel.abweichKnd));

            }

            if (!skontoEnabled)
            {
                columns.Remove(nameof(IPaymentOrderItemViewModel.Skontoabs));
                columns.Remove(nameof(IPaymentOrderItemViewModel.Skontopro));
                columns.Remove(nameof(IPaymentOrderItemViewModel.Brutto));
            }

            if (!belegNrEnabled)
            {
                columns.Remove(nameof(IPaymentOrderItemViewModel.BelegNr));
            }

            if (!fibuEnabled)
            {
                columns.Remove(nameof(IPaymentOrderItemViewModel.Mwstabs));
                columns.Remove(nameof(IPaymentOrderItemViewModel.Mwstpro));
                columns.Remove(nameof(IPaymentOrderItemViewModel.Fibu));
            }

            // LfdNr is first in the list and no setting removes it, so the grid starts sorted
            // ascending by LfdNr alone. Every other column gets SortIndex -1 and no sort order.
            var sortCol = columns.First();
            foreach (var column in columns)
            {
                // Headers come from the translation service's "Izv" section, keyed by field name.
                // Every column is read-only and starts 50 pixels wide, which is also its minimum
                // width.
                Columns.Add(new ColumnInfo
                {
                    FieldName = column,
                    Header = translationSvc.GetCaption("Izv", column),
                    SortIndex = column == sortCol ? 0 : -1,
                    SortOrder = column == sortCol ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    CellStyleKey = amountAlignRightColumns.Contains(column) ? nameof(GridControlStyleDictionary.AmountDetailCellStyle) : null,
                    PrintCellStyleKey = amountAlignRightColumns.Contains(column) ? nameof(GridControlStyleDictionary.AmountDetailPrintCellStyle) : null,
                    MaskType = new Func<string, DevExpress.Xpf.Editors.MaskType>(columnName =>
                    {
                        // Date columns get the advancing-caret date mask. Amount and percentage
                        // columns get a numeric mask; all other columns get none.
                        switch (columnName)
                        {
                            case nameof(IPaymentOrderItemViewModel.Beginn):
                            case nameof(IPaymentOrderItemViewModel.faellig):
                            case nameof(IPaymentOrderItemViewModel.Dat_Mandat):
                            case nameof(IPaymentOrderItemViewModel.Ende):
                                return DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret;
                            case nameof(IPaymentOrderItemViewModel.Betrag):
                            case nameof(IPaymentOrderItemViewModel.Brutto):
                            case nameof(IPaymentOrderItemViewModel.Mwstabs):
                            case nameof(IPaymentOrderItemViewModel.Mwstpro):
                            case nameof(IPaymentOrderItemViewModel.Skontoabs):
                            case nameof(IPaymentOrderItemViewModel.Skontopro):
                                return DevExpress.Xpf.Editors.MaskType.Numeric;
                            default:
                                return DevExpress.Xpf.Editors.MaskType.None;
                        }
                    }).Invoke(column),
                    Mask = new Func<string, string>(columnName =>
                    {
                        // Mirrors the MaskType switch case for case. A column added to one switch
                        // needs the same case in the other, or it gets a mask type without a mask
                        // string, or the reverse.
                        switch (columnName)
                        {
                            case nameof(IPaymentOrderItemViewModel.Beginn):
                            case nameof(IPaymentOrderItemViewModel.faellig):
                            case nameof(IPaymentOrderItemViewModel.Dat_Mandat):
                            case nameof(IPaymentOrderItemViewModel.Ende):
                                return FormatStrings.DateMask;
                            case nameof(IPaymentOrderItemViewModel.Betrag):
                            case nameof(IPaymentOrderItemViewModel.Brutto):
                            case nameof(IPaymentOrderItemViewModel.Mwstabs):
                            case nameof(IPaymentOrderItemViewModel.Mwstpro):
                            case nameof(IPaymentOrderItemViewModel.Skontoabs):
                            case nameof(IPaymentOrderItemViewModel.Skontopro):
                                return FormatStrings.AmountMask;
                            default:
                                return null;
                        }
                    }).Invoke(column),
                    Converter = column == nameof(IPaymentOrderItemViewModel.EIBAN) ? new IbanToFormattedIban() : null,
                    EditSettingsHorizontalAlignment = amountAlignRightColumns.Contains(column) ? DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right : DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Default,
                    HorizontalHeaderContentAlignment = amountAlignRightColumns.Contains(column) ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                    Width = new GridColumnWidth(50, GridColumnUnitType.Pixel),
                    MinWidth = 50,
                    IsVisible = new Func<string, bool>(columnName =>
                    {
                        // The listed columns start hidden, and every other column that survived
                        // the settings filter starts visible. Hidden columns stay in Columns,
                        // unlike the ones removed above.
                        switch (columnName)
                        {
                            case nameof(IPaymentOrderItemViewModel.Zusatz):
                            case nameof(IPaymentOrderItemViewModel.BelegNr):
                            case nameof(IPaymentOrderItemViewModel.Brutto):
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
                                return false;
                            default:
                                return true;
                        }
                    }).Invoke(column)
                });
            }
        }

        /// <summary>
        /// Deletes one order and follows it up: first it lets an open editor drop the order, then
        /// it deletes, then it updates a linked request-to-pay record when the purpose marks one.
        /// </summary>
        public override void DeleteModel(IPaymentOrder model)
        {
            // The editor is looked up under the same "edit" key that OpenPayment uses.
            // CloseIfDeleted receives only the LfdNr and is called before the delete is attempted.
            if (DockingViewModelRegistry.Instance.GetInstance<IPaymentOrderEditorViewModel>(typeof(IPaymentOrderEditorViewModel), "edit") is { } viewModel)
            {
                viewModel.CloseIfDeleted(model.LfdNr);
            }
            // Zweck14 is read before Delete, and null becomes "" so StartsWith can be called on
            // it.
            var purpCode = model.Zweck14 ?? "";
            var result = _paymentOrderService.Delete(model);
            if (result)
            {
                // The status update runs only when Delete returns true. For Zweck14 "RTPREQ:abc"
                // and LfdNr 12, the tag is "PAYORDDEL:RTPREQ:abc:12", and null is passed as the
                // status.
                if (purpCode.StartsWith("RTPREQ:"))
                {
                    var rtpReqService = IoC.Get<IRequestToPayRequestService>();
                    var tag = $"PAYORDDEL:{purpCode}:{model.LfdNr}";
                    rtpReqService.UpdateStatus(tag, null);
                }
            }
        }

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
            // Does nothing when no row or several rows are selected.
            if (SelectedItemViewModels.Count != 1)
            {
                return;
            }
            // Passes a Clone() of the selected model to the editor rather than the grid's own
            // instance. The "edit" key is the one DeleteModel looks up.
            var paymentOrder = (IPaymentOrder)SelectedItemViewModel.Model.Clone();
            IoC.Get<IMainWindowViewModel>()?.SelectAndAddViewModelIfNotExists<IPaymentOrderEditorViewModel>(vm => vm.InitFromModel(paymentOrder), null, "edit");
        }

        /// <summary>
        /// Subscribed twice, to the service and to the registry. It reloads when the hint is
        /// "IPaymentOrder" or the property name is in S_NOTIFY_ALL, and awaits AbortLoading before
        /// starting the new load. As an async void handler, exceptions from the reload are not
        /// returned to the caller.
        /// </summary>
        private async void GlobalItemChanged(object sender, ChangeArgs e)
        {
            if (e.Hint == "IPaymentOrder" || GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                await AbortLoading();
                await LoadData();
            }
        }

        public override void OnClosed()
        {
            // Mirrors both registrations made in the constructor; each listener has to be removed
            // from its own source.
            _paymentOrderService.RemoveNotifyListener(GlobalItemChanged);
            var changeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
            changeNotifyRegistry.RemoveListener(GlobalItemChanged, "IPaymentOrder");
            base.OnClosed();
        }

        public override void New()
        {
            IoC.Get<IMainWindowViewModel>()?.CreateNewPaymentEditorView();
        }

        protected override void ExecutePrintCommand()
        {
            // PrintGrid hands over the grid's print link; the callback wraps it in a one-item list
            // and adds the print template with the payment-order title.
            ServiceContainer.GetService<IGridControlService>().PrintGrid(
                                link =>
                                {
                                    var links = new List<TemplatedLink>();
                                    links.Add(link);
                                    return AddPrintTemplate(Captions.Izv_Print_Document_Title, links);
                                }, false);
        }

        public ICommand GenerateCustomSummaryCommand
        {
            get
            {
                return generateCustomSummaryCommand ?? (generateCustomSummaryCommand =
                    new DelegateCommand<CustomSummaryEventArgs>(e => GenerateCustomSummary(e)));
            }
        }
        protected void GenerateCustomSummary(CustomSummaryEventArgs e)
        {
            // The grid calls this for each custom summary item: once with Start, once per row with
            // Calculate, and once with Finalize. The item's Tag, "Transfer" or "Debit", selects
            // which sum it reports.
            GridSummaryItem gridItem = e.Item as GridSummaryItem;
            PaymentOrderItemViewModel row = e.Row as PaymentOrderItemViewModel;
            // In the grand total, both sums accumulate on every pass regardless of Tag; only
            // Finalize looks at Tag.
            if (e.IsTotalSummary)
            {
                switch (e.SummaryProcess)
                {
                    case CustomSummaryProcess.Start:

                        debitSum = 0;
                        transferSum = 0;
                        break;
                    case CustomSummaryProcess.Calculate:

                        // Rows with a null Typ are counted as transfers in the grand total, and
                        // the group branch below does the same.
                        if (row.Typ != null)
                        {
                            // 'L' is tested first, so a Typ containing both 'L' and 'U' counts as
                            // a debit only, and a Typ with neither letter adds to no sum.
                            // Transfers are subtracted and so come out negative. For example, rows
                            // L 100, Ü 40 and a null Typ 10 give debitSum 100 and transferSum -50.
                            if (row.Typ.Contains('L'))
                            {
                                // FieldValue is unboxed as decimal, so the summary's field must
                                // hold decimal values.
                                debitSum += (decimal)e.FieldValue;
                            }
                            else if (row.Typ.Contains('Ü') || row.Typ.Contains("U"))
                            {
                                transferSum -= (decimal)e.FieldValue;
                            }
                        }
                        else
                        {
                            transferSum -= (decimal)e.FieldValue;
                        }

                        break;
                    case CustomSummaryProcess.Finalize:

                        // A Tag other than "Transfer" or "Debit" leaves TotalValue unset.
                        switch (gridItem?.Tag)
                        {
                            case "Transfer":
                                e.TotalValue = transferSum;
                                break;
                            case "Debit":
                                e.TotalValue = debitSum;
                                break;

                        }

                        break;
                    default:
                        break;
                }
            }

            // Group sums are reset at each group's Start, so each group reports only its own rows.
            if (e.IsGroupSummary)
            {
                switch (e.SummaryProcess)
                {
                    case CustomSummaryProcess.Start:

                        groupTransferSum = 0;
                        groupDebitSum = 0;
                        break;
                    case CustomSummaryProcess.Calculate:

                        // Here each summary item adds only to the sum that matches its own Tag. A
                        // Typ containing both 'L' and 'U' therefore counts in the Debit item and
                        // also in the Transfer item.
                        if (row.Typ != null && row.Typ.Contains('L'))
                        {
                            if (gridItem?.Tag as string == "Debit")
                            {
                                groupDebitSum += (decimal)e.FieldValue;
                            }
                        }
                        if ((row.Typ == null || row.Typ.Contains('Ü') || row.Typ.Contains("U")) && gridItem?.Tag as string == "Transfer")
                        {
                            groupTransferSum -= (decimal)e.FieldValue;
                        }

                        break;
                    case CustomSummaryProcess.Finalize:

                        switch (gridItem?.Tag)
                        {
                            case "Transfer":
                                e.TotalValue = groupTransferSum;
                                break;
                            case "Debit":
                                e.TotalValue = groupDebitSum;
                                break;

                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
