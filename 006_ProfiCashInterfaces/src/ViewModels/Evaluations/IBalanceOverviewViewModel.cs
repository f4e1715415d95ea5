using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Evaluations
{
    /// <summary>
    /// Interface for the BalanceOverviewViewModel.
    /// </summary>
    public interface IBalanceOverviewViewModel : IDockingViewModel
    {
    }
}
