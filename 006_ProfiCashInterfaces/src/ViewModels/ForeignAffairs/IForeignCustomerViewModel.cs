using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.ForeignAffairs
{
    /// <summary>
    /// Interface for the ForeignCustomerViewModel.
    /// </summary>
    public interface IForeignCustomerViewModel : IBackendViewModel
    {
    }
}
