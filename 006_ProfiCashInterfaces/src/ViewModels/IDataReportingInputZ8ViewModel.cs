using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the DataReportingInputZ8ViewModel.
    /// </summary>
    public interface IDataReportingInputZ8ViewModel : IBackendViewModel
    {
    }
}
