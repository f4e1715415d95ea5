/*
 * Drives the transaction volume screen for one account. It derives the default period from the
 * account's latest balance, loads booked items with their split entries, VHU entries and opening
 * and closing balances, and builds the VHU grid columns. LoadData makes the service calls on a
 * background task under the cancellation token from ILoadDataHelper and gathers the results in
 * local lists. Only afterwards does it swap them into the bound collections between BeginEdit and
 * EndEdit on the named grid services. LoadData returns at once unless isInitialized is set and
 * IsDestroyed is not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Converters;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.Properties;

namespace ProfiCash.ViewModels.TransactionVolume
{
    [IoCRegistration(typeof(ITransactionVolumeMainViewModel))]
    public class TransactionVolumeMainViewModel : TransactionVolumeMainBaseViewModel, ITransactionVolumeMainViewModel
    {
        public TransactionVolumeMainViewModel(ITransactionVolumeService transactionVolumeService, IBalanceService balanceService,
            IVhuService vhuService)
            : base(Captions.Ums_View_Caption, transactionVolumeService, balanceService, vhuService)
        {
            PrintDocumentTitle = Captions.Ums_Print_DocumentTitle;
        }

        protected override Tuple<DateTime, DateTime> GetPeriodSelectionStartEndDates()
        {
            IBalance lastBalance = null;
            if (Account != null)
            {
                // Querying with DateTime.MaxValue asks for the account's most recent balance.
                lastBalance = balanceService.GetLastBalanceBuByDateAndAlias(Account.Alias, DateTime.MaxValue);
            }

            var configurationService = IoC.Get<IConfigurationService>();
            // The INI value Tabelle_Von_Datum is added to the balance date, so a negative value
            // puts the start before it: with dayCount -30 and a last balance on day D, the period
            // runs from D-30 to D. Without an account or a balance, the base default period is
            // used.
            var dayCount = configurationService.GetValue<int>("Tabelle_Von_Datum", "INI", ConfigFile.Ini);
            return lastBalance == null
                ? base.GetPeriodSelectionStartEndDates()
                : new Tuple<DateTime, DateTime>(lastBalance.Datum.AddDays(dayCount), lastBalance.Datum);
        }

        protected override DateTime StepDayCallback(DateTime currentDate, StepDirection direction)
        {
            // Account must be set here. When the service finds no booking date in the requested
            // direction it returns null, and the current date is kept.
            return balanceService.StepBuDate(new List<string> { Account.Alias }, currentDate, direction == StepDirection.Next)
                ?? currentDate;
        }

        public override async Task LoadData()
        {
            if (!isInitialized || IsDestroyed)
            {
                return;
            }

            await ILoadDataHelper.LoadData(this, async tks =>
            {
                // Local lists leave the bound collections untouched until all background work is
                // done; with no Account they stay empty, so the grids are cleared.
                var tempItems = new List<ITransactionVolumeItemViewModel>();
                var tempVhuItems = new List<IVhuItemViewModel>();

                if (Account != null)
                {

                    await Task.Run(() =>
                    {
                        var vhuData = vhuService.GetByAlias(Account.Alias, tks.Token);
                        foreach (var value in vhuData)
                        {
                            var vm = IoC.Get<IVhuItemViewModel>();
                            vm.InitFromModel(value);
                            tempVhuItems.Add(vm);
                        }

                        decimal startSaldo = 0, endSaldo = 0;
                        var startBalance = balanceService.GetLastBalanceBuByDateAndAlias(Account.Alias, PeriodSelectionViewModel.StartDate);
                        var endBalance = balanceService.GetLastBalanceBuByDateAndAlias(Account.Alias, PeriodSelectionViewModel.EndDate);
                        if (startBalance != null)
                        {
                            // A balance dated before StartDate closed before the period began, so
                            // its end balance is the opening amount. A balance on StartDate itself
                            // contributes its start balance, and without any balance the amount
                            // stays 0.
                            if (startBalance.Datum < PeriodSelectionViewModel.StartDate)
                            {
                                startSaldo = startBalance.EndSldAsDecimal;
                            }
                            else
                            {
                                startSaldo = startBalance.StartSldAsDecimal;
                            }
                        }
                        if (endBalance != null)
                        {
                            // The closing amount is the end balance of the balance found for
                            // EndDate, or 0 if there is none.
                            endSaldo = endBalance.EndSldAsDecimal;
                        }

                        // The fourth argument is true only when the INI value UMS_OHNE_BEZEICHNER
                        // equals 1; ConvertMethod turns each model into an item view model.
                        tempItems = transactionVolumeService.FilterBu(Account.Alias, PeriodSelectionViewModel.StartDate,
                            PeriodSelectionViewModel.EndDate,
                            IoC.Get<IConfigurationService>().GetValue<int>("UMS_OHNE_BEZEICHNER", "INI", ConfigFile.Ini) == 1,
                            ConvertMethod, tks.Token).ToList();
                        tks.Token.ThrowIfCancellationRequested();

                        if (tempItems != null && tempItems.Any())
                        {
                            if (HasSplitEntriesPermission)
                            {
                                // Split entries are fetched for all items in one call and come
                                // back by position, so splitEntries[i] belongs to tempItems[i].
                                // That is why the list is sorted by BuDat only afterwards, and the
                                // loop assumes there are no more entry lists than items.
                                var splitEntries = splitEntryService.GetSplitEntriesForTransactionVolumes(tempItems.Select(x => x.DataStore.Model),
                                    ConvertSubItemMethod, tks.Token);
                                if (splitEntries != null)
                                {
                                    for (var i = 0; i < splitEntries.Count(); i++)
                                    {
                                        var item = tempItems[i];
                                        item.SubItemViewModels.AddRange(splitEntries[i]);
                                        // HasSubItems is true only for items that received at
                                        // least one split entry.
                                        item.HasSubItems = item.SubItemViewModels.Any();
                                        tks.Token.ThrowIfCancellationRequested();
                                    }
                                }
                            }

                            tempItems = tempItems.OrderBy(x => x.BuDat).ToList();
                        }

                        StartSaldo = startSaldo;
                        EndSaldo = endSaldo;
                    }, tks.Token);

                }

                // The grid services are looked up by name and may be missing, so every call on
                // them is null-conditional. BeginEdit and EndEdit bracket the bulk replacement of
                // the items.
                var service = ServiceContainer.GetService<IGridControlService>("TransactionsGridService");
                service?.BeginEdit();

                ItemViewModels.Clear();
                ItemViewModels.AddRange(tempItems);
                // SortedItemViewModels gets the same sorted items in one ReplaceRange call.
                SortedItemViewModels.ReplaceRange(tempItems);

                service?.EndEdit();

                if (HasSplitEntriesPermission && Settings.Default.SplitEntriesVisibleChecked)
                {
                    // The expanded-change handling is detached while all master rows are expanded
                    // and reattached afterwards, so the bulk expansion does not run through it.
                    ChangeExpandedChangeEventHandler(ItemViewModels, false);
                    service?.ExpandAllMasterRows();
                    ChangeExpandedChangeEventHandler(ItemViewModels, true);
                }

                UpdateSplitEntriesVisibleState();

                service = ServiceContainer.GetService<IGridControlService>("VhuGridService");
                service?.BeginEdit();

                VhuItemViewModels.Clear();
                VhuItemViewModels.AddRange(tempVhuItems);

                // Selects the first VHU entry, or null when there are none.
                selectedVhuItemViewModel = VhuItemViewModels.FirstOrDefault();

                service?.EndEdit();
            });
        }

        protected override void InitializeColumns()
        {
            // Base columns come first; the VHU columns are then cleared and rebuilt, so repeated
            // calls do not duplicate them.
            base.InitializeColumns();

            VhuColumns.Clear();

            var translationService = IoC.Get<Services.ITranslationService>();
            // Key order is column order. The first key, Datum, gets SortIndex 0 with ascending
            // sort, and every other key gets -1 with no sort.
            var keys = new List<string> { "Datum", "Info", "Verwendungszweck", "Saldo_EUR", "Waehrung", "U_EBLZ", "U_EIBAN", "U_EKtoNr" };
            var firstProperty = keys.First();
            keys.ForEach(x =>
            {
                var columnInfo = new Common.ColumnInfo()
                {
                    FieldName = x,
                    Header = translationService.GetCaption("Vhu", x),
                    SortIndex = x == firstProperty ? 0 : -1,
                    SortOrder = x == firstProperty ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    MaskType = DevExpress.Xpf.Editors.MaskType.None,
                    TextWrapping = System.Windows.TextWrapping.Wrap
                };

                // The case labels use nameof on IVhu and IVhuItemViewModel, so they must stay
                // equal to the key strings above. U_EBLZ and U_EKtoNr have no case and fall to the
                // hidden, 50-wide default.
                switch (x)
                {
                    case nameof(IVhu.Datum):
                        columnInfo.MaskType = DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret;
                        columnInfo.Mask = FormatStrings.DateMask;
                        columnInfo.MinWidth = 100;
                        columnInfo.Width = 100;
                        columnInfo.IsVisible = true;
                        break;
                    case nameof(IVhuItemViewModel.Info):
                        // Info and Verwendungszweck each take one star, so they split the
                        // remaining width evenly.
                        columnInfo.Width = new GridColumnWidth(1, GridColumnUnitType.Star);
                        columnInfo.IsVisible = true;
                        break;
                    case nameof(IVhuItemViewModel.Verwendungszweck):
                        columnInfo.Width = new GridColumnWidth(1, GridColumnUnitType.Star);
                        columnInfo.IsVisible = true;
                        break;
                    case nameof(IVhu.Saldo_EUR):
                        columnInfo.EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                        columnInfo.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                        columnInfo.Mask = FormatStrings.AmountMask;
                        columnInfo.CellStyleKey = "AmountCellStyle";
                        columnInfo.PrintCellStyleKey = "AmountPrintCellStyle";
                        columnInfo.MinWidth = 80;
                        columnInfo.Width = 80;
                        columnInfo.IsVisible = true;
                        break;
                    case nameof(IVhuItemViewModel.Waehrung):
                        columnInfo.MinWidth = 50;
                        columnInfo.Width = 70;
                        columnInfo.IsVisible = true;
                        break;
                    case nameof(IVhu.U_EIBAN):
                        // The IBAN column is hidden by default but formats its values through
                        // IbanToFormattedIban when shown.
                        columnInfo.Converter = new IbanToFormattedIban();
                        columnInfo.MinWidth = 50;
                        columnInfo.Width = 50;
                        columnInfo.IsVisible = false;
                        break;
                    default:
                        columnInfo.Width = 50;
                        columnInfo.IsVisible = false;
                        break;
                }

                VhuColumns.Add(columnInfo);
            });
        }
    }
}
