using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the ContactSupportViewModel.
    /// </summary>
    public interface IContactSupportViewModel : IDockingViewModel
    {
    }
}
