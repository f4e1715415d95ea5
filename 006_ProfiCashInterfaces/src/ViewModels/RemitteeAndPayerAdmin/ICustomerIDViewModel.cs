using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.RemitteeAndPayerAdmin
{
    /// <summary>
    /// Interface for the CustomerIDViewModel.
    /// </summary>
    public interface ICustomerIDViewModel : IBackendViewModel
    {
    }
}
