using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the NavViewModel.
    /// </summary>
    public interface INavViewModel : IBackendViewModel
    {
    }
}
