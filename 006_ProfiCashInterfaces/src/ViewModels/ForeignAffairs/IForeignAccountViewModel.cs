using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.ForeignAffairs
{
    /// <summary>
    /// Interface for the ForeignAccountViewModel.
    /// </summary>
    public interface IForeignAccountViewModel : IBackendViewModel
    {
    }
}
