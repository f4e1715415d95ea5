/*
 * Dashboard item listing due foreign payment orders as IDashboardForeignPaymentOrderItemViewModel
 * rows in a range collection, with settable IColumnInfo columns, a selected row and a row
 * double-click command.
 */
using System.Collections.Generic;
using System.Windows.Input;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    public interface IDueForeignPaymentOrderOverviewViewModel : IDashboardItemViewModel
    {
        ObservableRangeCollection<IDashboardForeignPaymentOrderItemViewModel> PaymentOrders { get; }

        IEnumerable<IColumnInfo> Columns { get; set; }

        ICommand RowDoubleClickCommand { get; }

        IDashboardForeignPaymentOrderItemViewModel SelectedItemViewModel { get; set; }
    }
}
