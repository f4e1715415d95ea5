/*
 * Shows a dashboard grid of bank accounts, each with its latest booked or value-dated balance,
 * plus a sum over the EUR rows. The constructor wires two caption buttons and starts Init. Init
 * reads the balance type from user settings, builds the column definitions and loads the rows.
 * LoadData fetches accounts and balances on a worker task, wraps each pair in an item view model,
 * and puts all rows into Balances with one range replace. The balance and account services call
 * GridDataChanged, which aborts any running load and reloads when they report a change to all
 * data; OnClosed removes those listeners. Configure reopens the preference dialog and reloads only
 * when the account selection or balance type differs from what is shown.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Mvvm;

namespace ProfiCash.ViewModels.Dashboard
{
    [IoCRegistration(typeof(IBankAccountsTableOverviewViewModel), IoCInstantiationType.Factory)]
    public class BankAccountsTableOverviewViewModel : DashboardItemViewModel, IBankAccountsTableOverviewViewModel
    {
        /// <summary>
        /// Used both as the dashboard item id passed to the base class and as the key into the
        /// per-view dictionaries in Settings.Default for account selection and balance type.
        /// </summary>
        private const string VIEWID = "BankAccountsTableOverview";

        #region fields

        /// <summary>
        /// Backing store for Balances, created lazily by the getter, so other code reads the
        /// property rather than this field.
        /// </summary>
        private ObservableRangeCollection<IBankAccountsBalanceItemViewModel> balances;
        private ObservableRangeCollection<IColumnInfo> columns;
        /// <summary>
        /// The service instances are kept so the same objects can be unsubscribed in OnClosed.
        /// </summary>
        private IBalanceService balanceService;
        private IApplicantAccountService applicantAccountService;

        /// <summary>
        /// Stores displayedBalanceType field for better performance because it is checked many times in the context of grid cell editing
        /// </summary>
        private BalanceType displayedBalanceType;

        #endregion fields

        #region properties

        /// <summary>
        /// Gets the balances
        /// </summary>
        public ObservableRangeCollection<IBankAccountsBalanceItemViewModel> Balances
        {
            // Created on first read, so the property never returns null; LoadData replaces the
            // contents but not the instance, so existing bindings stay attached to the same
            // collection.
            get { return balances ?? (balances = new ObservableRangeCollection<IBankAccountsBalanceItemViewModel>()); }
        }

        /// <summary>
        /// Gets the sum of all Euro accounts
        /// </summary>
        public decimal SumEuroAccounts
        {
            get
            {
                // Only rows whose WKZ is exactly "EUR" count; every other row adds zero. For rows
                // EUR 100, EUR 50 and USD 30 the result is 150. The sum is recomputed on each
                // read, and LoadData raises PropertyChanged for it after replacing the rows.
                return Balances.Sum(x => { return x.WKZ == "EUR" ? x.EndSldAsDecimal : 0; });
            }
        }

        /// <summary>
        /// Gets the column-info's
        /// </summary>
        public ObservableRangeCollection<IColumnInfo> Columns
        {
            // Lazily created like Balances; CreateColumns fills it, and UpdateDisplayedBalanceType
            // edits the balance column's header in place.
            get { return columns ?? (columns = new ObservableRangeCollection<IColumnInfo>()); }
        }

        #endregion properties

        #region ctors

        /// <summary>
        /// Passes VIEWID with top docking and horizontal orientation to DashboardItemViewModel; the
        /// two services are supplied by the caller and kept for loading and for listener
        /// registration.
        /// </summary>
        public BankAccountsTableOverviewViewModel(
            IBalanceService balanceService,
            IApplicantAccountService applicantAccountService
            ) : base(VIEWID, DevExpress.Xpf.LayoutControl.Dock.Top, Orientation.Horizontal)
        {
            this.balanceService = balanceService;
            this.applicantAccountService = applicantAccountService;

            DisplayName = Captions.Dashboard_BankAccountsTableOverviewCaption;
            CaptionButtonAGlyph = "16px/symbol-refresh.png";
            // Button A reloads the rows for the current selection without opening the preference
            // dialog.
            CaptionButtonACommand = new ProfiCash.Common.DelegateCommand(async () => { await LoadData(); });
            CaptionButtonATooltip = Captions.Dashboard_BankAccountsTableOverview_RefreshButtonTooltip;
            CaptionButtonBGlyph = "16px/gear.png";
            // Button B opens the account preference dialog through Configure, which then decides
            // whether a reload is needed.
            CaptionButtonBCommand = new ProfiCash.Common.DelegateCommand(Configure);
            CaptionButtonBTooltip = Captions.Dashboard_BankAccountsTableOverview_SettingsButtonTooltip;

            CaptionTemplateSelector = new DashboardItemCaptionTemplateSelector()
            {
                DashboardItemCaptionTemplate = "DashboardItemCaptionTemplate"
            };

            // Init is async void, so the constructor returns before the first load finishes; the
            // grid starts empty and fills when LoadData completes.
            Init();

            // Register for listing to service sourceData modification
            this.balanceService.AddNotifyListener(new ChangeHandler(GridDataChanged));
            // Both services call GridDataChanged, which reloads only when the change args name one
            // of GlobalConstants.S_NOTIFY_ALL, and awaits AbortLoading first so the running load
            // is stopped before a new one begins.
            this.applicantAccountService.AddNotifyListener(new ChangeHandler(GridDataChanged));
        }

        #endregion ctors

        #region methods

        /// <summary>
        /// Notify event handling after source data has been changed
        /// </summary>
        /// <param name="sender">Originator of the event</param>
        /// <param name="e">Event arguments</param>
        private async void GridDataChanged(object sender, ChangeArgs e)
        {
            // If e.PropertyName is empty or equals to empty string all properties sourceData has been changed
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // Stop loading
                await AbortLoading();
                // Reload datasource
                await LoadData();
            }
        }

        /// <summary>
        /// On closed view model
        /// </summary>
        public override void OnClosed()
        {
            // remove notify listener
            this.balanceService.RemoveNotifyListener(GridDataChanged);
            // Unsubscribes the same handler method that the constructor registered, before the
            // base close logic runs.
            this.applicantAccountService.RemoveNotifyListener(GridDataChanged);

            base.OnClosed();
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private async void Init()
        {
            // Must run before CreateColumns, because it sets displayedBalanceType, which
            // CreateColumns reads for the balance column header. At this point Columns is still
            // empty, so the header update inside it finds no column and is skipped.
            UpdateDisplayedBalanceType();
            CreateColumns();
            await LoadData();
        }

        /// <summary>
        /// Load data
        /// </summary>
        /// <returns></returns>
        public override async Task LoadData()
        {
            // The helper receives this view model and the loading body. The body gets tks, whose
            // Token is passed to every service query and to Task.Run, so AbortLoading can stop the
            // work.
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
#pragma warning disable CA1508
                // Rows are collected in this local list on the worker task and are only applied to
                // Balances after the await, so the bound collection is not changed from the worker
                // thread.
                List<IBankAccountsBalanceItemViewModel> models = new List<IBankAccountsBalanceItemViewModel>();

                // Service queries and item creation run on the thread pool; an exception inside is
                // caught and logged below instead of being thrown to the caller, and LoadData then
                // goes on with the rows the list holds.
                await Task.Run(() =>
                {
                    try
                    {
                        // Both branches sort by Alias ascending, so the order of the stored
                        // selection does not decide row order. With no selection dictionary, or no
                        // entry for VIEWID, every account from the service is shown.
                        IEnumerable<IApplicantAccount> accounts;

                        //get selected accounts from user preferences
                        if (Settings.Default.AccountPreferenceAccountSelections != null &&
                            Settings.Default.AccountPreferenceAccountSelections.ContainsKey(VIEWID))
                        {
                            //order by order nr
                            accounts = applicantAccountService
                                .GetByAliases(Settings.Default.AccountPreferenceAccountSelections[VIEWID].AsEnumerable(), tks.Token)
                                .OrderBy(x => x.Alias);
                        }
                        else
                        {
                            accounts = applicantAccountService.GetAll(tks.Token).OrderBy(x => x.Alias);
                        }

                        //get the balances, should be for MaxDate
                        IDictionary<string, IBalance> balances = displayedBalanceType == BalanceType.Buch
                            ? balanceService.GetLastBalancesBuByDateAndAliases(accounts.Select(x => x.Alias), DateTime.MaxValue, tks.Token)
                            : balanceService.GetLastBalancesVaByDateAndAliases(accounts.Select(x => x.Alias), DateTime.MaxValue, tks.Token);

                        //fill/create the view
                        foreach (var account in accounts)
                        {
                            // The dictionary comes from the Buch query or, for any other type, the
                            // value-dated one, both asked with DateTime.MaxValue as the date so
                            // each alias gets its latest balance whatever its date; a null entry
                            // means the account has none.
                            IBalance balance = balances[account.Alias];

                            //create empty balance to prevent binding errors if balance not available
                            if (balance == null)
                            {
                                // Placeholder balance carrying only the account's alias and
                                // currency, so every selected account still gets a row and the row
                                // bindings find a balance object.
                                balance = balanceService.Create();
                                balance.Alias = account.Alias;
                                balance.WKZ = account.WKZ;
                            }

                            // Each row gets an item view model from the container, filled from the
                            // balance and account pair.
                            IBankAccountsBalanceItemViewModel model = IoC.Get<IBankAccountsBalanceItemViewModel>();
                            model.CreateFromBalanceAndAccount(balance, account);
                            models.Add(model);

                            // Checked after each row so an abort stops the loop between accounts;
                            // the OperationCanceledException it throws is caught by the handler
                            // below.
                            tks.Token.ThrowIfCancellationRequested();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Error loading dashboard bank account table overview data: ", ex);
                    }
                }, tks.Token);

                // The grid service is looked up on each load and may be null, which the
                // null-conditional calls below allow for.
                IGridControlService gridControlService = ServiceContainer.GetService<IGridControlService>();

                // The range replace is bracketed by BeginEdit and EndEdit on the grid service when
                // one is available.
                gridControlService?.BeginEdit();

                // All rows are swapped in one call from the list built on the worker task.
                Balances.ReplaceRange(models);

                gridControlService?.EndEdit();

                // Needed because SumEuroAccounts is computed from Balances and is not raised by
                // the collection change itself.
                RaisePropertyChanged(() => SumEuroAccounts);
#pragma warning restore CA1508
            });
        }

        /// <summary>
        /// Aborts the loading
        /// </summary>
        /// <returns></returns>
        public override async Task AbortLoading()
        {
            // Hands the abort to the shared helper together with this view model, pairing with the
            // helper's LoadData above.
            await ILoadDataHelper.AbortLoading(this);
        }

        /// <summary>
        /// Creates the columns based on current data
        /// </summary>
        private void CreateColumns()
        {
            // Clears first, so a second call rebuilds the list instead of appending duplicate
            // columns.
            Columns.Clear();

            // Star widths are 20, 60, 60, 20, 40 and 20, a total of 220, so Alias and Inhaber each
            // get 60/220, about 27 percent of the free width, never below their MinWidth. The
            // initial sort is Nr ascending, then Alias ascending; SortIndex -1 leaves a column
            // unsorted.
            Columns.AddRange(new List<IColumnInfo>()
            {
                new ColumnInfo()
                {
                    // FieldName values name properties on the row view models; the balance
                    // column's header comes from displayedBalanceType, so
                    // UpdateDisplayedBalanceType must have run before this method.
                    FieldName = "Nr",
                    Header = Captions.Dashboard_BankAccountsTableOverview_NrHeader,
                    SortIndex = 0,
                    SortOrder = DevExpress.Data.ColumnSortOrder.Ascending,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(20, DevExpress.Xpf.Grid.GridColumnUnitType.Star),
                    MinWidth = 40
                },
                new ColumnInfo()
                {
                    FieldName = "Alias",
                    Header = Captions.Dashboard_BankAccountsTableOverview_AccountHeader,
                    SortIndex = 1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.Ascending,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(60, DevExpress.Xpf.Grid.GridColumnUnitType.Star),
                    MinWidth = 40
                },
                new ColumnInfo()
                {
                    FieldName = "Inhaber",
                    Header = Captions.Dashboard_BankAccountsTableOverview_InhaberHeader,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.Ascending,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(60, DevExpress.Xpf.Grid.GridColumnUnitType.Star),
                    MinWidth = 40
                },
                new ColumnInfo()
                {
                    FieldName = "Datum",
                    Header = Captions.Dashboard_BankAccountsTableOverview_DateHeader,
                    SortIndex = -1,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(20, DevExpress.Xpf.Grid.GridColumnUnitType.Star),
                    Mask = FormatStrings.DateMask,
                    MaskType = DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret,
                    DisplayTemplateKey = "DateTemplate",
                    MinWidth = 40
                },
                new ColumnInfo()
                {
                    FieldName = "EndSldAsDecimal",
                    Header = (displayedBalanceType == BalanceType.Buch)
                        ? Captions.Dashboard_BankAccountsTableOverview_BuchBalanceHeader
                        : Captions.Dashboard_BankAccountsTableOverview_ValutenBalanceHeader,
                    SortIndex = -1,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(40, DevExpress.Xpf.Grid.GridColumnUnitType.Star),
                    Mask = FormatStrings.AmountMask,
                    MaskType = DevExpress.Xpf.Editors.MaskType.Numeric,
                    CellStyleKey = "AmountCellStyle",
                    MinWidth = 40
                },
                new ColumnInfo()
                {
                    FieldName = "WKZ",
                    Header =  Captions.Dashboard_BankAccountsTableOverview_WKZHeader,
                    SortIndex = -1,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(20, DevExpress.Xpf.Grid.GridColumnUnitType.Star),
                    MinWidth = 10
                }
            });
        }

        /// <summary>
        /// Configure account selection and order
        /// </summary>
        private async void Configure()
        {
            // The settings read after this await are the ones current when the dialog has closed.
            await IoC.Get<IMainWindowViewModel>().ShowAccountPreferenceSelectionView(VIEWID);

            // Same rule as UpdateDisplayedBalanceType: a stored value for VIEWID is cast to
            // BalanceType; otherwise Buch is the default.
            BalanceType balanceType = (Settings.Default.AccountPreferenceBalanceTypeSelections != null && Settings.Default.AccountPreferenceBalanceTypeSelections.ContainsKey(VIEWID))
                ? (BalanceType)Settings.Default.AccountPreferenceBalanceTypeSelections[VIEWID]
                : BalanceType.Buch;

            //only reload data if account selection on balance type has changed
            if ((Settings.Default.AccountPreferenceAccountSelections != null &&
                Settings.Default.AccountPreferenceAccountSelections.ContainsKey(VIEWID) &&
                !Settings.Default.AccountPreferenceAccountSelections[VIEWID].AsEnumerable().OrderBy(x => x).SequenceEqual(Balances.Select(x => x.Alias).OrderBy(x => x)))
                ||
                balanceType != displayedBalanceType
                )
            {
                // Reached when the stored alias set differs from the aliases now shown, compared
                // after sorting both so order alone does not count, or when the balance type
                // changed. Stored {B, A} against shown {A, B} compares equal and skips the reload;
                // with no stored selection only a balance type change reloads. The header and
                // field update first so LoadData queries the new type.
                UpdateDisplayedBalanceType();
                await LoadData();
            }
        }

        /// <summary>
        /// Callback that updates the column type for balance properties
        /// </summary>
        private void UpdateDisplayedBalanceType()
        {
            // Kept in a field so LoadData, Configure and CreateColumns compare against it instead
            // of reading Settings each time; Buch when nothing is stored for VIEWID.
            displayedBalanceType = (Settings.Default.AccountPreferenceBalanceTypeSelections != null && Settings.Default.AccountPreferenceBalanceTypeSelections.ContainsKey(VIEWID))
                ? (BalanceType)Settings.Default.AccountPreferenceBalanceTypeSelections[VIEWID]
                : BalanceType.Buch;

            // Finds the balance column by its FieldName, so this string must match the one used in
            // CreateColumns.
            IColumnInfo column = Columns.FirstOrDefault(x => x.FieldName == "EndSldAsDecimal");

            // Null when called before CreateColumns, as happens in Init.
            if (column != null)
            {
                // Changes the header on the existing column object; the column list is not
                // rebuilt.
                column.Header = (displayedBalanceType == BalanceType.Buch)
                        ? Captions.Dashboard_BankAccountsTableOverview_BuchBalanceHeader
                        : Captions.Dashboard_BankAccountsTableOverview_ValutenBalanceHeader;
            }
        }

        #endregion methods
    }
}
