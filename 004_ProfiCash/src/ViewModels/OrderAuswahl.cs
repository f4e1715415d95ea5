/*
 * Holds the state a selection grid binds to: column definitions, the row collection, the focused
 * row and the multi-selected rows. Columns and SelectedValues are created lazily, once each.
 * Values can be replaced, which raises change notification.
 */
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Common;
using ProfiCash.ViewModels.Base;
using System.Collections.ObjectModel;

namespace ProfiCash.ViewModels
{
  public class OrderAuswahl : PropertyChangedBase
  {
    private ObservableCollection<IColumnInfo> columns;
    /// <summary>
    /// Created up front, so Values is non-null unless something assigns null.
    /// </summary>
    private ObservableRangeCollection<OrderAuswahlOrder> values = new ObservableRangeCollection<OrderAuswahlOrder>();
    private OrderAuswahlOrder selectedValue;
    private ObservableCollection<OrderAuswahlOrder> selectedValues;

    public ObservableCollection<IColumnInfo> Columns => this.columns ?? (this.columns = new ObservableCollection<IColumnInfo>());

    public ObservableRangeCollection<OrderAuswahlOrder> Values
    {
      get => this.values;
      set => this.Set(ref this.values, value);
    }

    public OrderAuswahlOrder SelectedValue
    {
      get => this.selectedValue;
      set => this.Set(ref this.selectedValue, value);
    }

    public ObservableCollection<OrderAuswahlOrder> SelectedValues => this.selectedValues ?? (this.selectedValues = new ObservableCollection<OrderAuswahlOrder>());
  }
}
