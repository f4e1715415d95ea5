/*
 * Dashboard item listing due jobs in a range collection, with settable column descriptions, a
 * selected job row and a command for row double-click.
 */
using System.Collections.Generic;
using System.Windows.Input;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Common;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    public interface IDueJobsOverviewViewModel : IDashboardItemViewModel
    {
        IEnumerable<IColumnInfo> Columns { get; set; }

        ObservableRangeCollection<IDashboardJobItemViewModel> Jobs { get; }

        ICommand RowDoubleClickCommand { get; }

        IDashboardJobItemViewModel SelectedItemViewModel { get; set; }
    }
}
