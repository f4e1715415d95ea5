using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the ReleaseHbciFileViewModel.
    /// </summary>
    public interface IReleaseHbciFileViewModel : IBackendViewModel
    {
    }
}
