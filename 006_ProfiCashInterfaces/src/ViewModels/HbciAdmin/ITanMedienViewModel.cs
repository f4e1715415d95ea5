using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.HbciAdmin
{
    /// <summary>
    /// Interface for the TanMedienViewModel.
    /// </summary>
    public interface ITanMedienViewModel : IDockingViewModel
    {
    }
}
