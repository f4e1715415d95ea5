using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.PaymentOrder
{
    /// <summary>
    /// Interface for the ScheduledOrderManagementGridViewModel.
    /// </summary>
    public interface IScheduledOrderManagementGridViewModel : IBackendViewModel
    {
    }
}
