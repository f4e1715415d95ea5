/*
 * Dashboard table whose rows and columns are range collections; SumEuroAccounts is read-only, so
 * callers cannot set the total.
 */
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
	public interface IBankAccountsTableOverviewViewModel : IDashboardItemViewModel
    {
        ObservableRangeCollection<IBankAccountsBalanceItemViewModel> Balances { get; }

        ObservableRangeCollection<IColumnInfo> Columns { get; }

        decimal SumEuroAccounts { get; }
    }
}
