using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the DataFinanceGroupViewModel.
    /// </summary>
    public interface IDataFinanceGroupViewModel : IBackendViewModel
    {
    }
}
