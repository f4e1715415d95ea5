using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the EbicsKeyAdministrationViewModel.
    /// </summary>
    public interface IEbicsKeyAdministrationViewModel : IBackendViewModel
    {
    }
}
