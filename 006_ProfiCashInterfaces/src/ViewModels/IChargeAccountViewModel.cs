using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the ChargeAccountViewModel.
    /// </summary>
    public interface IChargeAccountViewModel : IBackendViewModel
    {
    }
}
