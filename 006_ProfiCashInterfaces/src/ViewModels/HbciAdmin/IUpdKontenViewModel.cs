using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.HbciAdmin
{
    /// <summary>
    /// Interface for the UpdKontenViewModel.
    /// </summary>
    public interface IUpdKontenViewModel : IDockingViewModel
    {
    }
}
