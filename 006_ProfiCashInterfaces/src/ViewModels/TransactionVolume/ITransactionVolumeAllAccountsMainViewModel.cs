using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.TransactionVolume
{
    /// <summary>
    /// Interface for the TransactionVolumeAllAccountsMainViewModel.
    /// </summary>
    public interface ITransactionVolumeAllAccountsMainViewModel : ITransactionVolumeMainBaseViewModel, IDockingViewModel
    {
    }
}
