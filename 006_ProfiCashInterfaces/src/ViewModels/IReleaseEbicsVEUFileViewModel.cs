using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the ReleaseEbicsVEUFileViewModel.
    /// </summary>
    public interface IReleaseEbicsVEUFileViewModel : IBackendViewModel
    {
    }
}
