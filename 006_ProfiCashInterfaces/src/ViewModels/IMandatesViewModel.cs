using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the MandatesViewModel.
    /// </summary>
    public interface IMandatesViewModel : IBackendViewModel
    {
    }
}
