/*
 * One chart point that pairs an X value with a Y value and reports property changes.
 */
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Dashboard.Charts
{
    public interface IChartData<Tx, Ty> : IPropertyChangedBase
    {
        Tx XValue { get; set; }
        Ty YValue { get; set; }
    }
}
