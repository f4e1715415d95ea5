using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Evaluations
{
    /// <summary>
    /// Interface for the AccountPreviewViewModel.
    /// </summary>
    public interface IAccountPreviewViewModel : IDockingViewModel
    {
    }
}
