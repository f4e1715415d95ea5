using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the JobCreationPaymentViewModel.
    /// </summary>
    public interface IJobCreationPaymentViewModel : IBackendViewModel
    {
    }
}
