using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.HbciAdmin
{
    /// <summary>
    /// Interface for the TanVerfahrenViewModel.
    /// </summary>
    public interface ITanVerfahrenViewModel : IDockingViewModel
    {
    }
}
