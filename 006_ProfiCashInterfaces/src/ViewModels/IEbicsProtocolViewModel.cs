using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the EbicsProtocolViewModel.
    /// </summary>
    public interface IEbicsProtocolViewModel : IDockingViewModel
    {
    }
}
