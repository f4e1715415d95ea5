/*
 * Shows the latest end balance of each selected bank account as one bar per account, on a
 * logarithmic Y axis whose base comes from the largest absolute balance. Each load reads this
 * view's stored account selection, balance type and axis options from the application settings. It
 * then fetches accounts and balances on a worker thread, replaces the chart's series and asks a
 * zoom service to recalculate. The refresh button, the settings dialog and change notifications
 * from the balance and account services all lead back into LoadData. The last shown aliases and
 * balance type are kept so that Configure reloads only when something differs.
 */
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard.Charts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace ProfiCash.ViewModels.Dashboard.Charts;

[IoCRegistration(typeof(IBankAccountsBarChartViewModel), IoCInstantiationType.Transient)]
public class BankAccountsBarChartViewModel : ChartViewModel<string, decimal>, IBankAccountsBarChartViewModel
{
    /// <summary>
    /// Serves as the view name and as the key for this chart's settings; option keys take the form
    /// "BankAccountsBarChartViewModel.IsLogarithmicScaledY".
    /// </summary>
    private const string VIEWID = nameof(BankAccountsBarChartViewModel);

    #region Private members

    private readonly IBalanceService balanceService;
    private readonly IApplicantAccountService applicantAccountService;
    /// <summary>
    /// Aliases and balance type shown by the last load; Configure compares the saved settings
    /// against these to decide whether to reload.
    /// </summary>
    private List<string> displayedAliases = new List<string>();
    private BalanceType displayedBalanceType;
    private bool isLogarithmicScaledY;
    private bool isDisplayYMinorLines;
    /// <summary>
    /// Starts at 10 and keeps its previous value whenever a load finds no data or only zero
    /// balances.
    /// </summary>
    private int logarithmicBase = 10;
    private decimal chartHeight;
    private decimal chartWidth;

    #endregion Private members

    #region Constructor

    public BankAccountsBarChartViewModel(IBalanceService balanceService, IApplicantAccountService applicantAccountService) : base(VIEWID, Captions.Dashboard_BankAccountsBarChartCaption, Dock.Client)
    {
        this.balanceService = balanceService;
        this.applicantAccountService = applicantAccountService;

        CaptionButtonAGlyph = "16px/symbol-refresh.png";
        CaptionButtonACommand = new DelegateCommand(async () => await this.LoadData());
        CaptionButtonATooltip = Captions.Dashboard_BankAccountsBarChart_RefreshButtonTooltip;

        CaptionButtonBGlyph = "16px/gear.png";
        CaptionButtonBCommand = new DelegateCommand(this.Configure);
        CaptionButtonBTooltip = Captions.Dashboard_BankAccountsBarChart_SettingsButtonTooltip;

        CaptionTemplateSelector = new DashboardItemCaptionTemplateSelector { DashboardItemCaptionTemplate = "DashboardItemCaptionTemplate" };

        // Init is async void and is not awaited. It fills the palette synchronously, and the
        // constructor resumes once the first load yields, so the listeners below may be registered
        // before that load ends.
        this.Init();

        balanceService.AddNotifyListener(this.GridDataChanged);
        applicantAccountService.AddNotifyListener(this.GridDataChanged);
    }

    /// <summary>
    /// Other property names are ignored. For a matching one, the load in progress is aborted, and
    /// that abort is awaited before a fresh load starts.
    /// </summary>
    private async void GridDataChanged(object sender, ChangeArgs e)
    {
        if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
        {
            await this.AbortLoading();
            await this.LoadData();
        }
    }

    public override void OnClosed()
    {
        // Unsubscribing before the base close stops the services from calling GridDataChanged, and
        // so LoadData, on a closed chart.
        this.balanceService.RemoveNotifyListener(this.GridDataChanged);
        this.applicantAccountService.RemoveNotifyListener(this.GridDataChanged);

        base.OnClosed();
    }

    #endregion Constructor

    #region Properties

    #region IsLogarithmicScaledY

    public bool IsLogarithmicScaledY
    {
        get
        {
            return this.isLogarithmicScaledY;
        }
        set
        {
            this.isLogarithmicScaledY = value;
            this.RaisePropertyChanged(() => this.IsLogarithmicScaledY);
        }
    }

    #endregion IsLogarithmicScaledY

    #region LogarithmicBase

    public int LogarithmicBase
    {
        get
        {
            return this.logarithmicBase;
        }
        set
        {
            this.logarithmicBase = value;
            this.RaisePropertyChanged(() => this.LogarithmicBase);
        }
    }

    #endregion LogarithmicBase

    #region IsDisplayYMinorLines

    public bool IsDisplayYMinorLines
    {
        get
        {
            return this.isDisplayYMinorLines;
        }
        set
        {
            this.isDisplayYMinorLines = value;
            this.RaisePropertyChanged(() => this.IsDisplayYMinorLines);
        }
    }

    #endregion IsDisplayYMinorLines

    #region ChartHeight

    public decimal ChartHeight
    {
        get
        {
            return this.chartHeight;
        }
        set
        {
            this.chartHeight = value;
            this.RaisePropertyChanged(() => this.ChartHeight);
        }
    }

    #endregion ChartHeight

    #region ChartWidth

    public decimal ChartWidth
    {
        get
        {
            return this.chartWidth;
        }
        set
        {
            this.chartWidth = value;
            this.RaisePropertyChanged(() => this.ChartWidth);
        }
    }

    #endregion ChartWidth

    #endregion Properties

    #region Methods

    private async void Init()
    {
        // With per-point colouring on, the base class's collection handler leaves the palette
        // alone, so the colours added below are not replaced by series colours when Data changes.
        this.ColorForEachPoint = true;

        // Every brush resource whose key starts with BalanceChartColor is added, in the order the
        // helper returns them.
        List<SolidColorBrush> solidColorBrushes = new List<SolidColorBrush>(ResourceHelper.GetResourcesStartingWith<SolidColorBrush>("BalanceChartColor", ResourceType.Brushes));

        foreach (SolidColorBrush solidColorBrush in solidColorBrushes)
        {
            this.Palette.Colors.Add(solidColorBrush.Color);
        }

        await this.LoadData();
    }

    public async override Task LoadData()
    {
        // The helper supplies tks. Its token is passed to the service calls, the per-account loop
        // and the delay below.
        await ILoadDataHelper.LoadData(this, async tks =>
        {
            List<IChartDataSerie<string, decimal>> chartDataSeries = new List<IChartDataSerie<string, decimal>>();
            // Settings are read on every load, so changes made in the configuration dialog take
            // effect on the next refresh. Buch (booking date) is the default when nothing is stored.
            this.displayedBalanceType = Properties.Settings.Default.AccountPreferenceBalanceTypeSelections != null && Properties.Settings.Default.AccountPreferenceBalanceTypeSelections.ContainsKey(VIEWID) ? (BalanceType)Properties.Settings.Default.AccountPreferenceBalanceTypeSelections[VIEWID] : BalanceType.Buch;

            // Set through the properties so the bound axis is notified; Configure compares
            // against these values to decide whether to reload.
            string key = $"{VIEWID}.IsLogarithmicScaledY";
            this.IsLogarithmicScaledY = Properties.Settings.Default.DashboardBankAccountsBarChartOptions != null && Properties.Settings.Default.DashboardBankAccountsBarChartOptions.ContainsKey(key) ? Properties.Settings.Default.DashboardBankAccountsBarChartOptions[key] : true;

            key = $"{VIEWID}.IsDisplayYMinorLines";
            this.IsDisplayYMinorLines = Properties.Settings.Default.DashboardBankAccountsBarChartOptions != null && Properties.Settings.Default.DashboardBankAccountsBarChartOptions.ContainsKey(key) ? Properties.Settings.Default.DashboardBankAccountsBarChartOptions[key] : false;

            await Task.Run(() =>
            {
                try
                {
                    ChartDataSerie<string, decimal> serie = new ChartDataSerie<string, decimal>
                    {
                        Name = Captions.Dashboard_BankAccountsBarChart_SeriesCaption
                    };

                    // A selection stored for this view limits the chart to those aliases;
                    // otherwise every account is shown. Sorting by alias descending fixes the bar
                    // order.
                    IEnumerable<IApplicantAccount> applicantAccounts = Properties.Settings.Default.AccountPreferenceAccountSelections != null && Properties.Settings.Default.AccountPreferenceAccountSelections.ContainsKey(VIEWID) ?
                        this.applicantAccountService.GetByAliases(Properties.Settings.Default.AccountPreferenceAccountSelections[VIEWID].AsEnumerable(), tks.Token).OrderByDescending(x => x.Alias) :
                        this.applicantAccountService.GetAll(tks.Token).OrderByDescending(x => x.Alias);
                    // Recorded before balances are fetched, so Configure compares against the
                    // aliases requested even if this load then fails.
                    this.displayedAliases = applicantAccounts.Select(x => x.Alias).ToList();
                    // Buch selects the Bu query and any other balance type the Va query. Both
                    // receive DateTime.MaxValue as the date bound.
                    IDictionary<string, IBalance> balances = this.displayedBalanceType == BalanceType.Buch ?
                        this.balanceService.GetLastBalancesBuByDateAndAliases(this.displayedAliases, DateTime.MaxValue, tks.Token) :
                        this.balanceService.GetLastBalancesVaByDateAndAliases(this.displayedAliases, DateTime.MaxValue, tks.Token);

                    foreach (IApplicantAccount applicantAccount in applicantAccounts)
                    {
                        // An entry may be null, which gives a zero bar with no date in its label.
                        // An alias absent from the dictionary throws and is handled by the catch
                        // below.
                        IBalance balance = balances[applicantAccount.Alias];
                        string balaceDatumString = balance?.Datum.AsNullable()?.ToString(FormatStrings.DateMask);
                        // Example: alias ABC with a balance date gives ABC followed by the date,
                        // in DateMask format, in parentheses. Without a date the label is just
                        // ABC.
                        string xValue = applicantAccount.Alias + (!string.IsNullOrEmpty(balaceDatumString) ? $" ({balaceDatumString})" : string.Empty);
                        serie.Values.Add(new ChartData<string, decimal> { XValue = xValue, YValue = balance != null ? balance.EndSldAsDecimal : decimal.Zero });
                        // Checked after each point, so a cancellation stops the loop between
                        // accounts.
                        tks.Token.ThrowIfCancellationRequested();
                    }

                    chartDataSeries.Add(serie);
                }
                catch (Exception ex)
                {
                    // Any failure, including a cancellation raised in the loop, ends here without
                    // adding the series, so Data is left empty below.
                    this.Log.Error("Error loading dashboard balance charts data: ", ex);
                }
            }, tks.Token);

            // Example: a largest absolute balance of 1,000,000 gives log10 6, root 2.449, rounded
            // 2, so base 100. A largest of 50 gives 1.699, root 1.303, rounded 1, base 10. Values
            // below 1 clamp the log to 0, giving 1 and then the floor of 10.
            if (chartDataSeries.Any() && chartDataSeries[0].Values.Any())
            {
                decimal maxYValue = chartDataSeries[0].Values.Max(y => Math.Abs(y.YValue));

                if (maxYValue > decimal.Zero)
                {
                    double logValue = Math.Max(Math.Log10((double)maxYValue), 0);
                    double sqrtLogValue = Math.Round(Math.Sqrt(logValue), 0);
                    int power = Convert.ToInt32(Math.Pow(10, sqrtLogValue));
                    this.LogarithmicBase = Math.Max(power, 10);
                }
            }

            // The whole series list is replaced on every load, which also fires the base class's
            // collection handler.
            this.Data.Clear();
            this.Data.AddRange(chartDataSeries);

            // Waits one second on a worker thread before the zoom is recalculated. The token only
            // prevents the wait from starting, and a missing service skips the zoom.
            await Task.Run(() => Thread.Sleep(1000), tks.Token);
            Interfaces.Behaviors.IXYDiagram2DFixedXAxisZoomLevelService xyDiagramService = ServiceContainer.GetService<IXYDiagram2DFixedXAxisZoomLevelService>();
            xyDiagramService?.CalculateZoom(true);
        });
    }

    public async override Task AbortLoading()
    {

        await ILoadDataHelper.AbortLoading(this);
    }

    private async void Configure()
    {
        // The dialog is awaited, so the settings read below are the ones it left behind.
        IMainWindowViewModel mainWindowViewModel = Caliburn.Micro.IoC.Get<IMainWindowViewModel>();
        await mainWindowViewModel.ShowAccountPreferenceSelectionWithChartOptionsView(VIEWID);

        // Defaults match those in LoadData: Buch, logarithmic on, minor lines off.
        BalanceType accountPreferenceBalanceType = Properties.Settings.Default.AccountPreferenceBalanceTypeSelections != null && Properties.Settings.Default.AccountPreferenceBalanceTypeSelections.ContainsKey(VIEWID) ? (BalanceType)Properties.Settings.Default.AccountPreferenceBalanceTypeSelections[VIEWID] : BalanceType.Buch;

        string key = $"{VIEWID}.IsLogarithmicScaledY";
        bool accountPreferenceIsLogarithmicScaledY = Properties.Settings.Default.DashboardBankAccountsBarChartOptions == null || !Properties.Settings.Default.DashboardBankAccountsBarChartOptions.ContainsKey(key) || Properties.Settings.Default.DashboardBankAccountsBarChartOptions[key];

        key = $"{VIEWID}.IsDisplayYMinorLines";
        bool accountPreferenceIsDisplayYMinorLines = Properties.Settings.Default.DashboardBankAccountsBarChartOptions != null && Properties.Settings.Default.DashboardBankAccountsBarChartOptions.ContainsKey(key) && Properties.Settings.Default.DashboardBankAccountsBarChartOptions[key];

        // Counts as changed only when a selection is stored for this view. The comparison ignores
        // order, so a stored B, A against a displayed A, B is no change.
        bool accountPrefencesAccountSelectionChanged = Properties.Settings.Default.AccountPreferenceAccountSelections != null &&
                                                        Properties.Settings.Default.AccountPreferenceAccountSelections.ContainsKey(VIEWID) && (!Properties.Settings.Default.AccountPreferenceAccountSelections[VIEWID].AsEnumerable().OrderBy(x => x).SequenceEqual(displayedAliases.OrderBy(x => x)));
        bool balanceTypeChanged = this.displayedBalanceType != accountPreferenceBalanceType;
        bool logarithmicChanged = this.isLogarithmicScaledY != accountPreferenceIsLogarithmicScaledY;
        bool displayMinorLinesChanged = this.isDisplayYMinorLines != accountPreferenceIsDisplayYMinorLines;

        bool chartOptionsChanged = logarithmicChanged || displayMinorLinesChanged;

        if (accountPrefencesAccountSelectionChanged || balanceTypeChanged || chartOptionsChanged)
        {
            await this.LoadData();
        }
    }

    #endregion Methods
}
