namespace ProfiCash.Interfaces.Services.TransactionVolume
{
    /// <summary>
    /// Reservation positions (pending transactions), read like transaction volumes.
    /// </summary>
    public interface IReservationPositionService : ITransactionVolumeService
    {
    }
}
