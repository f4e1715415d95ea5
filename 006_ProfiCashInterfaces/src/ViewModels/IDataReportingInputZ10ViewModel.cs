using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the DataReportingInputZ10ViewModel.
    /// </summary>
    public interface IDataReportingInputZ10ViewModel : IBackendViewModel
    {
    }
}
