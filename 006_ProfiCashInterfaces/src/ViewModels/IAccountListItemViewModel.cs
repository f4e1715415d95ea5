using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the AccountListItemViewModel.
    /// </summary>
    public interface IAccountListItemViewModel : IBackendViewModel
    {
    }
}
