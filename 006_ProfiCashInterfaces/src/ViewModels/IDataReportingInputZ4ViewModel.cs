using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the DataReportingInputZ4ViewModel.
    /// </summary>
    public interface IDataReportingInputZ4ViewModel : IBackendViewModel
    {
    }
}
