using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the RemitteeAndPayerViewModel.
    /// </summary>
    public interface IRemitteeAndPayerViewModel : IDockingViewModel
    {
    }
}
