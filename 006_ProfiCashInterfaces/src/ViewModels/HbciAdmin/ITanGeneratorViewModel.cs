using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.HbciAdmin
{
    /// <summary>
    /// Interface for the TanGeneratorViewModel.
    /// </summary>
    public interface ITanGeneratorViewModel : IDockingViewModel
    {
    }
}
