/*
 * Holds one named chart series: a lazily created, observable list of points plus a colour. The
 * ICollection members all forward to that list, so code that treats the series itself as a
 * collection sees its points.
 */
using ProfiCash.Interfaces.ViewModels.Dashboard.Charts;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace ProfiCash.ViewModels.Dashboard.Charts;

public class ChartDataSerie<Tx, Ty> : PropertyChangedBase, IChartDataSerie<Tx, Ty>, ICollection
{
    public ChartDataSerie() { }

    /// <summary>
    /// Color has a private setter, so this constructor is the only way to give a series a colour;
    /// the parameterless one leaves the default Color.
    /// </summary>
    public ChartDataSerie(Color color)
    {
        this.Color = color;
    }

    private ObservableCollection<IChartData<Tx, Ty>> values;
    public ObservableCollection<IChartData<Tx, Ty>> Values
    {
        get
        {
            // Never returns null, and there is no setter, so callers add points to this same
            // instance.
            return this.values ?? (this.values = new ObservableCollection<IChartData<Tx, Ty>>());
        }
    }

    private Color color;
    public Color Color
    {
        get
        {
            return this.color;
        }
        private set
        {
            this.color = value;
            this.RaisePropertyChanged(() => this.Color);
        }
    }

    private string name;
    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
            this.RaisePropertyChanged(() => this.Name);
        }
    }

    public int Count
    {
        get
        {
            return this.Values.Count;
        }
    }

    public object SyncRoot
    {
        get
        {
            return ((ICollection)this.Values).SyncRoot;
        }
    }

    public bool IsSynchronized
    {
        get
        {
            return ((ICollection)this.Values).IsSynchronized;
        }
    }

    public void CopyTo(Array array, int arrayIndex)
    {
        ((ICollection)this.Values).CopyTo(array, arrayIndex);
    }

    public IEnumerator GetEnumerator()
    {
        return ((IEnumerable)this.Values).GetEnumerator();
    }
}
