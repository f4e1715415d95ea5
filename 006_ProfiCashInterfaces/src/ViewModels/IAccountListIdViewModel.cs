using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the AccountListIdViewModel.
    /// </summary>
    public interface IAccountListIdViewModel : IBackendViewModel
    {
    }
}
