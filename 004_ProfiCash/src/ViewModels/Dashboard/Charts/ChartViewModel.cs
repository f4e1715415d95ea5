/*
 * Base for dashboard charts. It holds the series shown in Data, the colour Palette, the selected
 * series and the per-point colouring flag. Whenever Data changes while per-point colouring is off,
 * the palette is rebuilt from the series' own colours, so palette entry i belongs to series i.
 * With the flag on, subclasses fill the palette themselves.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.ViewModels.Dashboard.Charts;
using System.Collections.Specialized;
using System.Windows;

namespace ProfiCash.ViewModels.Dashboard.Charts;

public abstract class ChartViewModel<Tx, Ty> : DashboardItemViewModel, IChartViewModel<Tx, Ty>
{
    #region Constructor

    public ChartViewModel(string name, string displayName, Dock position = Dock.Left) : base(name, position, System.Windows.Controls.Orientation.Horizontal)
    {
        this.DisplayName = displayName;
        // Reading Data here creates the collection, so the handler is attached to the one instance
        // that lasts for the life of the view model.
        this.Data.CollectionChanged += Data_CollectionChanged;
    }

    #endregion Constructor

    #region Properties

    #region Data

    private ObservableRangeCollection<IChartDataSerie<Tx, Ty>> data;
    public ObservableRangeCollection<IChartDataSerie<Tx, Ty>> Data
    {
        get
        {
            return data ?? (data = new ObservableRangeCollection<IChartDataSerie<Tx, Ty>>());
        }
    }

    #endregion Data

    #region Palette

    private CustomPalette customPalette;
    public CustomPalette Palette
    {
        get
        {
            return customPalette ?? (customPalette = new CustomPalette());
        }
    }

    #endregion Palette

    #region SelectedItem

    private IChartDataSerie<Tx, Ty> selectedItem;
    public IChartDataSerie<Tx, Ty> SelectedItem
    {
        get
        {
            return this.selectedItem;
        }
        set
        {
            // Notifies on every write, even when the same series is set again.
            this.selectedItem = value;
            this.RaisePropertyChanged(() => this.SelectedItem);
        }
    }

    #endregion SelectedItem

    #region ColorForEachPoint

    private bool colorForEachPoint;
    public bool ColorForEachPoint
    {
        get
        {
            return this.colorForEachPoint;
        }
        set
        {
            this.colorForEachPoint = value;
            this.RaisePropertyChanged(() => this.ColorForEachPoint);
        }
    }

    #endregion ColorForEachPoint

    #endregion Properties

    #region Callbacks

    private void Data_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // The flag is checked at event time. The palette is rebuilt from scratch on each change,
        // so a Clear leaves it empty.
        if (!this.ColorForEachPoint)
        {
            this.Palette.Colors.Clear();
            this.Data?.ForEach(x => this.Palette.Colors.Add(x.Color));
        }
    }

    #endregion Callbacks
}
