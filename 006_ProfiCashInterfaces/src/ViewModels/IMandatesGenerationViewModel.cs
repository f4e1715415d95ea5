using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the MandatesGenerationViewModel.
    /// </summary>
    public interface IMandatesGenerationViewModel : IBackendViewModel
    {
    }
}
