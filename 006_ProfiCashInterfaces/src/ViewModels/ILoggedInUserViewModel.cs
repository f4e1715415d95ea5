using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the LoggedInUserViewModel.
    /// </summary>
    public interface ILoggedInUserViewModel : IDockingViewModel
    {
    }
}
