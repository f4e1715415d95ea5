using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.ForeignAffairs
{
    /// <summary>
    /// Interface for the BankRoutingCodeViewModel.
    /// </summary>
    public interface IBankRoutingCodeViewModel : IBackendViewModel
    {
    }
}
