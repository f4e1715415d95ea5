using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the HbciProtocolViewModel.
    /// </summary>
    public interface IHbciProtocolViewModel : IDockingViewModel
    {
    }
}
