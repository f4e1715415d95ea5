using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the EbicsBpdAdministrationViewModel.
    /// </summary>
    public interface IEbicsBpdAdministrationViewModel : IBackendViewModel
    {
    }
}
