using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the LogbuchViewModel.
    /// </summary>
    public interface ILogbuchViewModel : IDockingViewModel
    {
    }
}
