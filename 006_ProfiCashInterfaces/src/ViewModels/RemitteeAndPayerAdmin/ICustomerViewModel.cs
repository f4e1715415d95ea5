using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.RemitteeAndPayerAdmin
{
    /// <summary>
    /// Interface for the CustomerViewModel.
    /// </summary>
    public interface ICustomerViewModel : IBackendViewModel
    {
    }
}
