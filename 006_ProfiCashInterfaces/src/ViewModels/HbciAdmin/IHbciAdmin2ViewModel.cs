using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.HbciAdmin
{
    /// <summary>
    /// Interface for the HbciAdmin2ViewModel.
    /// </summary>
    public interface IHbciAdmin2ViewModel : IDockingViewModel
    {
    }
}
