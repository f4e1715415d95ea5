using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the Ask128DialogViewModel.
    /// </summary>
    public interface IAsk128DialogViewModel : IBackendViewModel
    {
    }
}
