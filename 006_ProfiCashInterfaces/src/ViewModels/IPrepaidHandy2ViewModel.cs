using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the PrepaidHandy2ViewModel.
    /// </summary>
    public interface IPrepaidHandy2ViewModel : IBackendViewModel
    {
    }
}
