using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the JobCreationFetchViewModel.
    /// </summary>
    public interface IJobCreationFetchViewModel : IBackendViewModel
    {
    }
}
