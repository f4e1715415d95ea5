using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the InternetOptionsViewModel.
    /// </summary>
    public interface IInternetOptionsViewModel : IDockingViewModel<IInternetOptions>
    {
    }
}
