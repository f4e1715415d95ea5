/*
 * Bank-account chart contract with string X and decimal Y values, adding logarithmic Y scaling,
 * minor Y lines and chart size.
 */
namespace ProfiCash.Interfaces.ViewModels.Dashboard.Charts
{
    public interface IBankAccountsBarChartViewModel : IChartViewModel<string, decimal>
    {
        bool IsLogarithmicScaledY { get; set; }
        int LogarithmicBase { get; set; }
        bool IsDisplayYMinorLines { get; set; }
        decimal ChartHeight { get; set; }
        decimal ChartWidth { get; set; }
    }
}
