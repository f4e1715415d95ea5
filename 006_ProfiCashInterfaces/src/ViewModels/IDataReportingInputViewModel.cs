using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Dialog for the report data of a foreign payment, opened with the backend dialog data.
    /// </summary>
    public interface IDataReportingInputViewModel : IBackendViewModel
    {
    }
}
