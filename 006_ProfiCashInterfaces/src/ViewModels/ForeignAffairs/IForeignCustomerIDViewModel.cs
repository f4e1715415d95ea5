using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.ForeignAffairs
{
    /// <summary>
    /// Interface for the ForeignCustomerIDViewModel.
    /// </summary>
    public interface IForeignCustomerIDViewModel : IBackendViewModel
    {
    }
}
