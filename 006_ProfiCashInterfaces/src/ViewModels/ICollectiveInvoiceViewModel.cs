using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the CollectiveInvoiceViewModel.
    /// </summary>
    public interface ICollectiveInvoiceViewModel : IBackendViewModel
    {
    }
}
