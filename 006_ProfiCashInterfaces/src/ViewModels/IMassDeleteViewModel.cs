using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the MassDeleteViewModel.
    /// </summary>
    public interface IMassDeleteViewModel : IBackendViewModel
    {
    }
}
