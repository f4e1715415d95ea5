using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.TransactionVolume
{
    /// <summary>
    /// Interface for the ReservationPositionViewModel.
    /// </summary>
    public interface IReservationPositionViewModel : ITransactionVolumeBaseViewModel, IDockingViewModel
    {
    }
}
