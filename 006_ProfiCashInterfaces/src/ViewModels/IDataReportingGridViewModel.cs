using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the DataReportingGridViewModel.
    /// </summary>
    public interface IDataReportingGridViewModel : IBackendViewModel
    {
    }
}
