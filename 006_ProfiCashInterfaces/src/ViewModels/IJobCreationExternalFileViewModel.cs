using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the JobCreationExternalFileViewModel.
    /// </summary>
    public interface IJobCreationExternalFileViewModel : IBackendViewModel
    {
    }
}
