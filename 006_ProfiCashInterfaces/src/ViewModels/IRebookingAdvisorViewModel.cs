using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the RebookingAdvisorViewModel.
    /// </summary>
    public interface IRebookingAdvisorViewModel : IBackendViewModel
    {
    }
}
