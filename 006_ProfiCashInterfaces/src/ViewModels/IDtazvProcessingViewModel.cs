using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the DtazvProcessingViewModel.
    /// </summary>
    public interface IDtazvProcessingViewModel : IBackendViewModel
    {
    }
}
