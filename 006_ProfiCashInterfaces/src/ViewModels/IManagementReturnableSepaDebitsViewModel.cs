using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the ManagementReturnableSepaDebitsViewModel.
    /// </summary>
    public interface IManagementReturnableSepaDebitsViewModel : IBackendViewModel
    {
    }
}
