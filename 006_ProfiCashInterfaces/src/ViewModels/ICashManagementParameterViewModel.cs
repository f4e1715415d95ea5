using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the CashManagementParameterViewModel.
    /// </summary>
    public interface ICashManagementParameterViewModel : IBackendViewModel
    {
    }
}
