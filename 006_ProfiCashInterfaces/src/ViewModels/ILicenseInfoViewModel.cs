using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the LicenseInfoViewModel.
    /// </summary>
    public interface ILicenseInfoViewModel : IBackendViewModel
    {
    }
}
