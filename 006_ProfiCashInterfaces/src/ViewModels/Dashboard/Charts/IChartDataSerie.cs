/*
 * A named, coloured chart series whose points live in the observable Values collection; it also
 * implements the non-generic ICollection and change notification.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Media;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Dashboard.Charts
{
    public interface IChartDataSerie<Tx, Ty> : ICollection, IPropertyChangedBase
    {
        String                             Name   { get; set; }
        /// <summary>
        /// Color has only a getter here, so each implementation picks the series colour itself.
        /// </summary>
        Color                              Color  { get; }
        ObservableCollection<IChartData<Tx, Ty>> Values { get; }
    }
}
