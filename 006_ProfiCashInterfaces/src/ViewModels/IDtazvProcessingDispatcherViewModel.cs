using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the DtazvProcessingDispatcherViewModel.
    /// </summary>
    public interface IDtazvProcessingDispatcherViewModel : IBackendViewModel
    {
    }
}
