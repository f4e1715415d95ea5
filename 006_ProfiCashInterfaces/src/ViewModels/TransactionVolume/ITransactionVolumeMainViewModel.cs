using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.TransactionVolume
{
    /// <summary>
    /// Interface for the TransactionVolumeMainViewModel.
    /// </summary>
    public interface ITransactionVolumeMainViewModel : ITransactionVolumeMainBaseViewModel, IDockingViewModel
    {
    }
}
