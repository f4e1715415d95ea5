/*
 * Shows transaction volume across every eligible account, with EUR totals. Init collects the
 * eligible aliases, runs the base setup and then loads. The default period comes from the newest
 * balance among those aliases, and day stepping moves between dates known to the balance service.
 * LoadData does the balance sums, item fetch and split-entry matching on a worker task, then
 * refills the grid collections after the await. Printing puts a period header before the grid and
 * can add a balance footer, and custom summaries skip non-EUR rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.Models.TransactionVolume;
using ProfiCash.Properties;
using ProfiCash.Services;
using ProfiCash.Common;

namespace ProfiCash.ViewModels.TransactionVolume
{
    [IoCRegistration(typeof(ITransactionVolumeAllAccountsMainViewModel), IoCInstantiationType.InstancePerDependency)]
    public class TransactionVolumeAllAccountsMainViewModel : TransactionVolumeMainBaseViewModel, ITransactionVolumeAllAccountsMainViewModel
    {
        /// <summary>
        /// Stays null until Init fills it. GetPeriodSelectionStartEndDates falls back to the base
        /// range while it is null or empty, and LoadData then leaves both totals at zero with no
        /// items.
        /// </summary>
        private List<string> eligibleAliases;

        /// <summary>
        /// Fixed to EUR, matching the "EUR" filters in the balance sums and in
        /// GenerateCustomSummary.
        /// </summary>
        public override string WKZ => Captions.EUR;

        /// <summary>
        /// Create a new overview list.
        /// </summary>
        public TransactionVolumeAllAccountsMainViewModel(
            ITransactionVolumeService transactionVolumeService,
            IBalanceService balanceService,
            IVhuService vhuService)
            : base(Captions.Ums_AllAccounts_View_Caption, transactionVolumeService, balanceService, vhuService)
        {
            // ExecutePrintCommand passes this title to AddPrintTemplate.
            PrintDocumentTitle = Captions.Ums_AllAccounts_Print_DocumentTitle;
        }

        /// <summary>
        /// Because it is async void, the caller gets control back at the first await and does not
        /// wait for the data.
        /// </summary>
        public override async void Init()
        {
            // Filled before base.Init, so code reached during base setup that reads the aliases,
            // such as the period default below, already sees the list.
            eligibleAliases = new List<string>(transactionVolumeService.GetEligibleAccounts(null).Select(x => x.Alias));

            base.Init();

            // LoadData returns at once unless isInitialized is set and the view model is not
            // destroyed.
            await LoadData();
        }

        protected override void InitializeColumns()
        {
            base.InitializeColumns();

            // Inserting at index 0 puts the read-only Alias column before all base columns,
            // unsorted at first and best-fitted over all rows.
            Columns.Insert(0, new ColumnInfo
            {
                FieldName = nameof(ITransactionVolume.Alias),
                ReadOnly = true,
                Header = Captions.Ums_Alias,
                GroupValueTemplateKey = "BankIdentifierGroupValueTemplate",
                SortIndex = -1,
                SortOrder = ColumnSortOrder.None,
                HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                MinWidth = 60,
                Width = 120,
                TextWrapping = System.Windows.TextWrapping.Wrap,
                CellStyleKey = null,
                PrintCellStyleKey = null,
                BestFit = DevExpress.Xpf.Core.BestFitMode.AllRows
            });
        }

        protected override void InitializeHeader()
        {
            PeriodSelectionViewModel = IoC.Get<IPeriodSelectionControlViewModel>();
            // The default start and end dates are computed before InitializeDefault receives them,
            // and the handler and step callback are attached afterwards.
            var dates = GetPeriodSelectionStartEndDates();
            PeriodSelectionViewModel.InitializeDefault(dates.Item1, dates.Item2, 0);
            PeriodSelectionViewModel.SelectionUpdated += PeriodSelectionViewModel_SelectionUpdated;
            PeriodSelectionViewModel.StepDayCallback = StepDayCallback;
        }

        protected override Tuple<DateTime, DateTime> GetPeriodSelectionStartEndDates()
        {
            if (eligibleAliases != null && eligibleAliases.Any())
            {
                IBalance firstBalanceEC = null;
                try
                {
                    // With DateTime.MaxValue as the cutoff, each alias yields its latest balance.
                    // Null values are dropped and the rest are ordered by Datum descending, so the
                    // first one is the newest across all accounts.
                    firstBalanceEC = balanceService.GetLastBalancesBuByDateAndAliases(eligibleAliases, DateTime.MaxValue, default(CancellationToken))
                        .Where(x => x.Value != null)
                        .Select(x => x.Value)
                        .OrderByDescending(x => x.Datum)
                        .FirstOrDefault();
                }
                catch (OperationCanceledException)
                {

                }

                // A cancellation exception leaves firstBalanceEC null, which selects the base
                // range. Otherwise the end date is the newest balance date and the start is that
                // date shifted by the INI value. For example, a date of 10 March with a setting of
                // -30 gives 8 February to 10 March.
                var configurationService = IoC.Get<IConfigurationService>();
                var neededDays = configurationService.GetValue<int>("Tabelle_Von_Datum", "INI");
                return firstBalanceEC == null ? base.GetPeriodSelectionStartEndDates() : new Tuple<DateTime, DateTime>(firstBalanceEC.Datum.AddDays(neededDays), firstBalanceEC.Datum);
            }

            return base.GetPeriodSelectionStartEndDates();
        }

        protected override DateTime StepDayCallback(DateTime currentDate, StepDirection direction)
        {
            // The bool asks for the next date when true and the previous one otherwise. A null
            // result keeps the current date unchanged.
            var result = balanceService.StepBuDate(eligibleAliases, currentDate, direction == StepDirection.Next);
            return result ?? currentDate;
        }

        public override async Task LoadData()
        {
            if (!isInitialized || IsDestroyed)
            {
                return;
            }

            // The helper supplies tks. Its token is passed to every service call and checked
            // between steps, so a cancelled load stops before the collections are touched.
            await ILoadDataHelper.LoadData(this, async tks =>
            {
                List<ITransactionVolumeItemViewModel> tempItems = new List<ITransactionVolumeItemViewModel>();
                await Task.Run(() =>
                {
                    decimal startSaldo = default(decimal);
                    decimal endSaldo = default(decimal);
                    if (eligibleAliases != null && eligibleAliases.Any())
                    {
                        var lastBalancesBudByDateAndAliasesUntilStartDate = balanceService.GetLastBalancesBuByDateAndAliases(eligibleAliases, PeriodSelectionViewModel.StartDate, tks.Token);
                        var lastBalancesBuByDateAndAliasesUntilEndDate = balanceService.GetLastBalancesBuByDateAndAliases(eligibleAliases, PeriodSelectionViewModel.EndDate, tks.Token);
                        // For each alias, a last balance dated before StartDate contributes its
                        // closing balance, otherwise its opening balance. With a start of 1
                        // February, a balance dated 31 January closing at 500 adds 500, while one
                        // dated 1 February opening at 480 adds 480. Null and non-EUR balances are
                        // skipped.
                        foreach (var balance in lastBalancesBudByDateAndAliasesUntilStartDate)
                        {
                            if (balance.Value is { WKZ: "EUR" })
                            {
                                if (balance.Value.Datum < PeriodSelectionViewModel.StartDate)
                                {
                                    startSaldo += balance.Value.EndSldAsDecimal;
                                }
                                else
                                {
                                    startSaldo += balance.Value.StartSldAsDecimal;
                                }
                            }
                        }

                        // The end total adds the closing balance of each alias's last EUR balance
                        // up to EndDate.
                        foreach (var balance in lastBalancesBuByDateAndAliasesUntilEndDate)
                        {
                            if (balance.Value is { WKZ: "EUR" })
                            {
                                endSaldo += balance.Value.EndSldAsDecimal;
                            }
                        }
                        // The flag passed to FilterBu is true only when the INI value
                        // UMS_OHNE_BEZEICHNER equals 1, and ConvertMethod turns each result into
                        // an item view model.
                        tempItems = transactionVolumeService.FilterBu(eligibleAliases, PeriodSelectionViewModel.StartDate, PeriodSelectionViewModel.EndDate, IoC.Get<IConfigurationService>().GetValue<int>("UMS_OHNE_BEZEICHNER", "INI") == 1, ConvertMethod, tks.Token).ToList();
                        tks.Token.ThrowIfCancellationRequested();

                        if (tempItems != null && tempItems.Any())
                        {
                            if (HasSplitEntriesPermission)
                            {
                                // Split entries are matched to items by position, so entry i
                                // belongs to tempItems[i]. This pairing happens before the sort by
                                // BuDat, while both sequences still share the order the service
                                // returned.
                                var subItemsDictionary = splitEntryService.GetSplitEntriesForTransactionVolumes<ISplitEntryItemViewModel>(tempItems.Select(x => x.DataStore.Model), ConvertSubItemMethod, tks.Token);
                                if (subItemsDictionary != null)
                                {
                                    for (int i = 0; i < subItemsDictionary.Count(); i++)
                                    {
                                        var tempItem = tempItems[i];
                                        tempItem.SubItemViewModels.AddRange(subItemsDictionary[i]);
                                        tempItem.HasSubItems = tempItem.SubItemViewModels.Any();
                                        tks.Token.ThrowIfCancellationRequested();
                                    }
                                }
                            }

                            tempItems = tempItems.OrderBy(x => x.BuDat).ToList();
                        }
                    }

                    // Both totals are assigned on the worker task, even when no aliases exist, in
                    // which case they become zero.
                    StartSaldo = startSaldo;
                    EndSaldo = endSaldo;
                }, tks.Token);

                var gridControlService = ServiceContainer.GetService<IGridControlService>();

                // The null-conditional calls skip grid handling when no grid service is
                // registered. BeginEdit and EndEdit bracket the clear and refill of both
                // collections.
                gridControlService?.BeginEdit();

                ItemViewModels.Clear();
                ItemViewModels.AddRange(tempItems);
                SortedItemViewModels.ReplaceRange(tempItems);

                gridControlService?.EndEdit();

                //when all SplitEntries are collapsed after loading, than check Settings
                if (Settings.Default.SplitEntriesVisibleChecked)
                {
                    // The handler switch is called with false before expanding all master rows and
                    // with true afterwards, so the bulk expansion happens between the two calls.
                    ChangeExpandedChangeEventHandler(ItemViewModels, false);
                    gridControlService?.ExpandAllMasterRows();
                    ChangeExpandedChangeEventHandler(ItemViewModels, true);
                }

                // Runs after every load, whether or not the rows were expanded.
                UpdateSplitEntriesVisibleState();
            });
        }

        protected override void ExecutePrintCommand()
        {
            ServiceContainer.GetService<IGridControlService>().PrintGrid(
                link =>
                {
                    List<TemplatedLink> links = new List<TemplatedLink>();

                    // The header link has a single detail row, whose data holds the selected start
                    // and end dates for the header template.
                    var headerLink = new SimpleLink(ResourceHelper.GetResource<System.Windows.DataTemplate>("TransactionVolumeAllAccountsReportHeaderTemplate"), 1);
                    headerLink.CreateDetail += (s, e) =>
                    {
                        e.Data = new { StartDate = PeriodSelectionViewModel.StartDate, EndDate = periodSelectionControlViewModel.EndDate };
                    };
                    links.Add(headerLink);

                    // The footer template is bound to this view model when start and end balances
                    // should be printed. Otherwise both properties are reset to null.
                    if (PrintDocumentStartEndSaldo)
                    {
                        link.ReportFooterTemplate = ResourceHelper.GetResource<System.Windows.DataTemplate>("TransactionVolumeAllAccountsReportFooterTemplate");
                        link.ReportFooterData = this;
                    }
                    else
                    {
                        link.ReportFooterTemplate = null;
                        link.ReportFooterData = null;
                    }

                    // The header link is added before the grid link, so it prints above the table.
                    links.Add(link);

                    return AddPrintTemplate(PrintDocumentTitle, links);
                }, false);
        }

        protected override void GenerateCustomSummary(CustomSummaryEventArgs e)
        {
            // Only the Calculate phase drops rows whose currency is not EUR, or rows that are
            // null. The other phases always reach the base summary.
            var item = (ITransactionVolumeItemViewModel)e.Row;
            if (e.SummaryProcess == CustomSummaryProcess.Calculate)
            {
                if (item?.WKZ != "EUR")
                {
                    return;
                }
            }

            base.GenerateCustomSummary(e);
        }
    }
}
