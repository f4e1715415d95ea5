using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the OverviewElectronicalAccountStatementsViewModel.
    /// </summary>
    public interface IOverviewElectronicalAccountStatementsViewModel : IBackendViewModel
    {
    }
}
