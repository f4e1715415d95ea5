/*
 * Common shape of chart dashboard items: series sit in an ObservableRangeCollection, one series
 * can be selected, and a DevExpress CustomPalette plus the ColorForEachPoint flag supply the
 * colours.
 */
using DevExpress.Xpf.Charts;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Dashboard.Charts
{
    public interface IChartViewModel<Tx, Ty> : IDashboardItemViewModel
    {
        CustomPalette                               Palette             { get; }
        IChartDataSerie<Tx, Ty>                     SelectedItem        { get; set; }
        ObservableRangeCollection<IChartDataSerie<Tx, Ty>> Data                { get; }
        bool                                        ColorForEachPoint   { get; set; }
    }
}
