using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the CompanyManagement_PurposeKeysViewModel.
    /// </summary>
    public interface ICompanyManagement_PurposeKeysViewModel : IBackendViewModel
    {
    }
}
