/*
 * Lists imputed payment orders in a read-only grid. LoadData fetches the orders from the injected
 * service off the UI thread, wraps each in an item view model with its purpose-code text, and
 * swaps the whole list into the grid in one batched edit. InitializeColumns builds the columns
 * from the current user's settings: columns for disabled features are dropped, and others start
 * hidden. Editing, double-click and deletion all go through a docked editor keyed "edit_imputed".
 * Change notifications trigger a cancel-and-reload; the constructor subscribes and OnClosed
 * unsubscribes the same handler. A custom summary handler keeps debit and transfer totals in
 * shared fields across the grid's Start, Calculate and Finalize calls.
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
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using IColumnInfo = ProfiCash.Interfaces.Common.IColumnInfo;
using IGlobalChangeNotifyRegistry = ProfiCash.Interfaces.Common.IGlobalChangeNotifyRegistry;

namespace ProfiCash.ViewModels.PaymentOrder
{
    /// <summary>
    /// Registered in IoC under IImputedOrderGridViewModel with the NewInstance instantiation type,
    /// so each resolve of that interface is meant to yield a separate grid view model with its own
    /// listeners and totals.
    /// </summary>
    [IoCRegistration(typeof(IImputedOrderGridViewModel), IoCInstantiationType.NewInstance)]
    public class ImputedOrderGridViewModel : BaseEditorViewModel<IPaymentOrderItemViewModel, Interfaces.Models.PaymentOrder.IPaymentOrder>, IImputedOrderGridViewModel
    {
        #region Fields
        /// <summary>
        /// Running total for one group's transfers, reset at each group Start and read at that
        /// group's Finalize; transfers are subtracted, so the value is zero or negative for
        /// non-negative amounts.
        /// </summary>
        protected decimal groupTransferSum;
        /// <summary>
        /// Running total for one group's debits (Typ containing 'L'), reset at each group Start.
        /// </summary>
        protected decimal groupDebitSum;
        /// <summary>
        /// Grand-total counterpart of groupTransferSum; it also accumulates by subtraction.
        /// </summary>
        protected decimal transferSum;
        /// <summary>
        /// Grand-total debit sum; unlike the group version it also counts rows whose Typ is null.
        /// </summary>
        protected decimal debitSum;
        /// <summary>
        /// Backing field for the lazily created GenerateCustomSummaryCommand; it stays null until
        /// the property is first read.
        /// </summary>
        protected ICommand generateCustomSummaryCommand;
        
        /// <summary>
        /// Holds the imputed-order service passed to the constructor; loading, deleting and
        /// listener registration all go through this single instance.
        /// </summary>
        private readonly IPaymentOrderService paymentOrderService;
        #endregion Fields


        #region Constructor
        public ImputedOrderGridViewModel(IImputedOrderService paymentOrderService)
              : base(Captions.ImputedPaymentEntriesCaption)
        {
            // Stored before the listeners are registered, because a notification leads to
            // LoadData, which reads this field.
            this.paymentOrderService = paymentOrderService;
            IsDetailVisible = false;

            // Both registrations use the same GlobalItemChanged delegate and type-name key that
            // OnClosed passes when removing them; if either side changes, the other must change
            // with it.
            paymentOrderService.AddNotifyListener(GlobalItemChanged);
            var globalListener = IoC.Get<IGlobalChangeNotifyRegistry>();
            globalListener.AddListener(GlobalItemChanged, typeof(Interfaces.Models.PaymentOrder.IPaymentOrder).Name);
        }
        #endregion Constructor

        #region ILoadDataViewModel

        /// <summary>
        /// Runs inside ILoadDataHelper.LoadData, which supplies tks; its Token cancels the
        /// background fetch, and AbortLoading in GlobalItemChanged relies on it to stop a load
        /// still in progress.
        /// </summary>
        public override async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                var models = new List<IPaymentOrderItemViewModel>();
                // Read once per load, before the background task, so all items in one load share
                // the same purpose-code map.
                IDictionary<string, string> allowedPurpCodes = IoC.Get<IPurposeCodeService>().GetAllowedPurposeCodesAsMap();
                // The fetch and wrapping run on a worker thread into a local list; ItemViewModels
                // is only touched after the await, back on the calling context.
                await Task.Run(() =>
                {
                    var orders = paymentOrderService.GetAll(tks.Token);
                    orders.ForEach(x =>
                    {
                        var paymentOrder = IoC.Get<IPaymentOrderItemViewModel>();
                        paymentOrder.InitFromModel(x);
                        // A purpose code missing from the map gives the dictionary's default
                        // value, so that row's PurpCodeText is empty rather than an error.
                        paymentOrder.PurpCodeText = allowedPurpCodes.GetValueOrDefault(x.PurpCode);
                        // Parent points back to this grid, so each item can reach its owning view
                        // model.
                        paymentOrder.Parent = this;
                        models.Add(paymentOrder);
                    });
                }, tks.Token);
                // The grid service may be missing (for example before the view is attached); the
                // null-conditional calls then skip batching, and the list is still replaced.
                var gridControlService = ServiceContainer.GetService<IGridControlService>();
                gridControlService?.BeginEdit();
                // BeginEdit and EndEdit bracket the replace so the grid handles the whole new list
                // as one batched edit.
                ItemViewModels.ReplaceRange(models);
                gridControlService?.EndEdit();
                // Selects the first row, or clears the selection (null) when the service returned
                // no orders.
                SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        #endregion ILoadDataViewModel

        #region Methods
        /// <summary>
        /// Rebuilds the columns from scratch on each call, so a change in user settings takes
        /// effect the next time columns are initialized.
        /// </summary>
        protected override void InitializeColumns()
        {
            Columns.Clear();
            ISettingsService settingsService = IoC.Get<ISettingsService>();
            Interfaces.Models.ISettings currentSetting = settingsService.GetSettingsCurrentUser();
            // Each flag decides whether a group of fields gets a column at all; a removed field
            // has no column, while a field hidden by IsVisible below still exists and only starts
            // out hidden.
            var printFullIban = currentSetting.IsCustomerIdEnabled();
            var printCategories = currentSetting.IsCategoriesEnabled();
            var printOrderGroup = currentSetting.IsOrderGrpEnabled();
            var printAlternativeCustomer = currentSetting.IsAlternativeCustomerEnabled();
            var printSkonto = currentSetting.IsSkontoEnabled();
            var printInvoiceNo = currentSetting.IsBelegNrEnabled();
            var printFibu = currentSetting.IsFibuEnabled();

            var translationService = IoC.Get<ITranslationService>();
            // The order of this list is the column order in the grid.
            var fields = new List<string>
            {
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.LfdNr),
                nameof(IPaymentOrderItemViewModel.AuftrGruppe),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.AAlias),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.EAlias),
                nameof(IPaymentOrderItemViewModel.Name),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.EIBAN),
                nameof(IPaymentOrderItemViewModel.Zweck),
                nameof(IPaymentOrderItemViewModel.Typ),
                nameof(IPaymentOrderItemViewModel.Wiederkehrend),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Betrag),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.WKZ),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.faellig),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Brutto),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstpro),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstabs),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontopro),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontoabs),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.BelegNr),
                nameof(IPaymentOrderItemViewModel.PurpCodeText),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Fibu),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Ref_Mandat),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Dat_Mandat),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Beginn),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Ende),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.abweichAG),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.abweichKnd),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Ref_Auftr),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Kategorie),
                nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.UKategorie)
            };

            // Fields listed here get the amount cell and print styles and right alignment; the
            // mask type and mask are decided separately by the switches below.
            var moneyFields = new List<string> { nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Betrag), nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Brutto), nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstabs),
            nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontoabs), nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontopro), nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstpro)};
            // The customer-id setting controls the EAlias column.
            if (!printFullIban)
            {
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.EAlias));
            }

            if (!printOrderGroup)
            {
                fields.Remove(nameof(IPaymentOrderItemViewModel.AuftrGruppe));
            }

            if (!printCategories)
            {
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Kategorie));
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.UKategorie));
            }

            if (!printAlternativeCustomer)
            {
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.abweichAG));
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.abweichKnd));
            }

            // With Skonto off, Skontoabs, Skontopro and Brutto are removed; with it on they still
            // start hidden via IsVisible.
            if (!printSkonto)
            {
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontoabs));
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontopro));
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Brutto));
            }

            if (!printInvoiceNo)
            {
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.BelegNr));
            }

            // With Fibu off, both VAT fields and Fibu are removed, so the six money fields can
            // shrink to Betrag, Brutto, Skontoabs and Skontopro, or just Betrag if Skonto is also
            // off.
            if (!printFibu)
            {
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstabs));
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstpro));
                fields.Remove(nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Fibu));
            }

            // LfdNr is never removed, so it is always the first field and becomes the default
            // ascending sort, while every other column is unsorted (SortIndex -1).
            var firstField = fields.First();
            foreach (var field in fields)
            {
                // Headers come from the translation service under the "Izv" context, with the
                // field name as the key.
                Columns.Add(new ColumnInfo
                {
                    FieldName = field,
                    Header = translationService.GetCaption("Izv", field),
                    SortIndex = field == firstField ? 0 : -1,
                    SortOrder = field == firstField ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
                    ReadOnly = true,
                    CellStyleKey = moneyFields.Contains(field) ? "AmountDetailCellStyle" : null,
                    PrintCellStyleKey = moneyFields.Contains(field) ? "AmountDetailPrintCellStyle" : null,

                    MaskType = new Func<string, MaskType>((columnName) =>
                    {
                        // Money fields get a numeric mask and date fields a date mask that moves
                        // the caret forward as parts are typed; other fields get no mask.
                        switch (columnName)
                        {
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Betrag):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Brutto):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstabs):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstpro):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontoabs):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontopro):
                                return MaskType.Numeric;

                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Beginn):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.faellig):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Dat_Mandat):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Ende):
                                return MaskType.DateTimeAdvancingCaret;

                            default: return MaskType.None;
                        }
                    })(field),
                    Mask = new Func<string, string>((columnName) =>
                    {
                        switch (columnName)
                        {
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Betrag):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Brutto):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstabs):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstpro):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontoabs):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontopro):
                                return FormatStrings.AmountMask;
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Beginn):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.faellig):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Dat_Mandat):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Ende):
                                return FormatStrings.DateMask;
                            default: return null;
                        }
                    })(field),
                    Converter = field == nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.EIBAN) ? new IbanToFormattedIban() : null,
                    EditSettingsHorizontalAlignment = moneyFields.Contains(field) ? EditSettingsHorizontalAlignment.Right : EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = moneyFields.Contains(field) ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                    Width = new GridColumnWidth(50, GridColumnUnitType.Pixel),
                    MinWidth = 50,

                    IsVisible = new Func<string, bool>((columnName) =>
                    {
                        // The blank line after Dat_Mandat does not end the group: all labels down
                        // to Brutto fall through to the same return false, so every listed field
                        // starts hidden.
                        switch (columnName)
                        {                            
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.BelegNr):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstpro):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Mwstabs):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontopro):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Skontoabs):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.abweichAG):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Ref_Auftr):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Kategorie):
                            case nameof(IPaymentOrderItemViewModel.PurpCodeText):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Fibu):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Ende):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Ref_Mandat):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Dat_Mandat):
                                
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.abweichKnd):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.UKategorie):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Beginn):
                            case nameof(Interfaces.Models.PaymentOrder.IPaymentOrder.Brutto):
                                return false;
                            default: return true;
                        }
                    })(field)
                }
            );
            }
        }

        /// <summary>
        /// Closes any open imputed-order editor before deleting, so the editor does not keep
        /// showing an order that no longer exists.
        /// </summary>
        public override void DeleteModel(Interfaces.Models.PaymentOrder.IPaymentOrder model)
        {
            // Same "edit_imputed" key that OpenPayment uses when it opens the editor; the lookup
            // gives null when no such editor is registered.
            var vm = DockingViewModelRegistry.Instance.GetInstance<IPaymentOrderEditorViewModel>(typeof(IPaymentOrderEditorViewModel), "edit_imputed");
            if (vm is not null)
            {
                vm.CloseIfDeleted(model.LfdNr);
            }

            // Delete runs whether or not an editor was found.
            paymentOrderService.Delete(model);
        }

        /// <summary>
        /// Edit and row double-click both lead to OpenPayment, so both obey its single-selection
        /// rule.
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
            // Does nothing for zero or multiple selected rows; only one order can be opened at a
            // time.
            if (SelectedItemViewModels.Count != 1)
            {
                return;
            }

            // The model is captured before the call, so the initializer uses the row selected at
            // this moment.
            var currentPaymentOrder = SelectedItemViewModel.Model;
            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
            mainWindowViewModel?.SelectAndAddViewModelIfNotExists<IPaymentOrderEditorViewModel>((vm) =>
                    {
                        vm.InitFromModel(currentPaymentOrder);
                        // The editor is given the imputed-order service, so its saves and deletes
                        // go to the same store this grid reads.
                        vm.PaymentOrderService = IoC.Get<IImputedOrderService>();

                    }, null, "edit_imputed");
        }

        /// <summary>
        /// async void because it is used as an event-style callback; the caller cannot await it. It
        /// reloads only for payment-order hints or property names in the notify-all set.
        /// </summary>
        private async void GlobalItemChanged(object sender, ChangeArgs e)
        {
            if (e.Hint == typeof(Interfaces.Models.PaymentOrder.IPaymentOrder).Name
                || GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // Cancels any load still running before starting a new one, so two loads do not
                // both replace ItemViewModels.
                await AbortLoading();
                await LoadData();
            }
        }

        /// <summary>
        /// Undoes both registrations made in the constructor, with the same delegate and key,
        /// before the base close logic runs.
        /// </summary>
        public override void OnClosed()
        {
            paymentOrderService.RemoveNotifyListener(GlobalItemChanged);

            var globalListener = IoC.Get<IGlobalChangeNotifyRegistry>();
            globalListener.RemoveListener(GlobalItemChanged, typeof(Interfaces.Models.PaymentOrder.IPaymentOrder).Name);

            base.OnClosed();
        }
        /// <summary>
        /// Creation is delegated to the main window; nothing happens if it cannot be resolved.
        /// </summary>
        public override void New()
        {
            var mainViewModel = IoC.Get<IMainWindowViewModel>();
            mainViewModel?.CreateImputedOrder();
        }

        /// <summary>
        /// The grid service supplies the print link; it is wrapped in a one-item list and passed on
        /// with the imputed-order document title.
        /// </summary>
        protected override void ExecutePrintCommand()
        {
            ServiceContainer.GetService<IGridControlService>().PrintGrid((link) =>
            {
                
                var links = new List<TemplatedLink> { link };
                return AddPrintTemplate(Captions.Izv_Print_Document_Title, links);
            });
        }

        /// <summary>
        /// Created on first read and cached, so the view always binds to the same command instance.
        /// </summary>
        public ICommand GenerateCustomSummaryCommand => generateCustomSummaryCommand ?? (generateCustomSummaryCommand =
            new DelegateCommand<CustomSummaryEventArgs>(x =>
            {
                GenerateCustomSummary(x);
            }));

        /// <summary>
        /// The grid calls this with Start, then Calculate once per row, then Finalize, separately
        /// for total and group summaries; the totals live in fields between those calls. The item's
        /// Tag ("Debit" or "Transfer") picks which total is reported.
        /// </summary>
        protected void GenerateCustomSummary(CustomSummaryEventArgs e)
        {
            var gridSummaryItem = e.Item as GridSummaryItem;
            // On Start and Finalize the row is not used; only Calculate reads model.Typ.
            var model = (PaymentOrderItemViewModel)e.Row;

            if (e.IsTotalSummary)
            {
                switch (e.SummaryProcess)
                {
                    case CustomSummaryProcess.Start:
                        debitSum = new decimal();
                        transferSum = new decimal();
                        break;

                    case CustomSummaryProcess.Calculate:
                        // The && binds tighter than ||, so this reads "Typ is null, or Typ
                        // contains 'L'". Null types count as debits in the grand total but are
                        // skipped in group totals.
                        if (model.Typ == null || model.Typ != null && model.Typ.Contains('L'))
                        {
                            // Unboxing requires FieldValue to be a boxed decimal; any other type
                            // throws here.
                            debitSum += (decimal)e.FieldValue;
                        }
                        else if (model.Typ.Contains('Ü') || model.Typ.Contains('U'))
                        {
                            // Transfers are subtracted. For rows L 100, Ü 40, null 10 and U 5, the
                            // Debit total is 110 and the Transfer total is -45.
                            transferSum -= (decimal)e.FieldValue;
                        }

                        break;

                    case CustomSummaryProcess.Finalize:
                        // Any other Tag, or no Tag, leaves TotalValue as the grid set it.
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
                    // Resets both sums at the start of each group, so one group's totals do not
                    // carry into the next.
                    case CustomSummaryProcess.Start:
                        groupTransferSum = new decimal();
                        groupDebitSum = new decimal();
                        break;

                    case CustomSummaryProcess.Calculate:
                        // Unlike the total branch, a group sum only accumulates when the item's
                        // Tag matches the row type, and null types count for neither. For the same
                        // rows, a Debit item gives 100 and a Transfer item gives -45.
                        if (model.Typ != null && model.Typ.Contains('L'))
                        {
                            if (gridSummaryItem?.Tag == "Debit")
                            {
                                groupDebitSum += (decimal)e.FieldValue;
                            }
                        }
                        else if (model.Typ != null && (model.Typ.Contains('Ü') || model.Typ.Contains('U')))
                        {
                            if (gridSummaryItem?.Tag == "Transfer")
                            {
                                groupTransferSum -= (decimal)e.FieldValue;
                            }
                        }

                        break;

                    case CustomSummaryProcess.Finalize:
                        // Reports the sum matching this item's Tag; the other sum is zero for that
                        // item because it was not accumulated.
                        switch (gridSummaryItem?.Tag)
                        {
                            case "Debit":
                                e.TotalValue = groupDebitSum;
                                break;

                            case "Transfer":
                                e.TotalValue = groupTransferSum;
                                break;
                        }
                        break;
                }
            }
        }
        #endregion Methods
    }
}
