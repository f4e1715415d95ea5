/*
 * Holds one chart point, an X value and a Y value. Each raises a change notification on every
 * write, even when the value is unchanged.
 */
using ProfiCash.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard.Charts;

namespace ProfiCash.ViewModels.Dashboard.Charts;

public class ChartData<Tx, Ty> : PropertyChangedBase, IChartData<Tx, Ty>
{
    private Tx xValue;
    public Tx XValue
    {
        get
        {
            return this.xValue;
        }
        set
        {
            this.xValue = value;
            this.RaisePropertyChanged(() => this.XValue);
        }
    }

    private Ty yValue;
    public Ty YValue
    {
        get
        {
            return this.yValue;
        }
        set
        {
            this.yValue = value;
            this.RaisePropertyChanged(() => this.YValue);
        }
    }
}
