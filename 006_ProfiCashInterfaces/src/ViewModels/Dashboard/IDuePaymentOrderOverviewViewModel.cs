/*
 * Dashboard item listing due payment orders as IDashboardPaymentOrderItemViewModel rows, with the
 * same column, selection and double-click shape as the foreign-order and job overviews.
 */
using System.Collections.Generic;
using System.Windows.Input;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    public interface IDuePaymentOrderOverviewViewModel : IDashboardItemViewModel
    {
        ObservableRangeCollection<IDashboardPaymentOrderItemViewModel> PaymentOrders { get; }
        IEnumerable<IColumnInfo> Columns { get; set; }
        ICommand RowDoubleClickCommand { get; }
        IDashboardPaymentOrderItemViewModel SelectedItemViewModel { get; set; }
    }
}
