using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.HbciAdmin
{
    /// <summary>
    /// Interface for the AliasVerwaltenViewModel.
    /// </summary>
    public interface IAliasVerwaltenViewModel : IDockingViewModel
    {
    }
}
