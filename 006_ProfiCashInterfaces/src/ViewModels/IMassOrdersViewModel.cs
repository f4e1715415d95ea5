using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the MassOrdersViewModel.
    /// </summary>
    public interface IMassOrdersViewModel : IBackendViewModel
    {
    }
}
