using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.HbciAdmin
{
    /// <summary>
    /// Interface for the PinVerwaltenViewModel.
    /// </summary>
    public interface IPinVerwaltenViewModel : IDockingViewModel
    {
    }
}
