using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the AccountListTipanetViewModel.
    /// </summary>
    public interface IAccountListTipanetViewModel : IBackendViewModel
    {
    }
}
