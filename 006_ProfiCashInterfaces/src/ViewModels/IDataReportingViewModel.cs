using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the DataReportingViewModel.
    /// </summary>
    public interface IDataReportingViewModel : IBackendViewModel
    {
    }
}
