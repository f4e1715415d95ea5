using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.TransactionVolume;

namespace ProfiCash.Services.TransactionVolume
{
    /// <summary>
    /// Reservation items (Vormerkposten): bookings the bank has reserved but not yet posted,
    /// kept with the turnovers' fields and keys in a table of their own.
    /// </summary>
    [IoCRegistration(typeof(IReservationPositionService))]
    public class ReservationPositionService : TransactionVolumeService, IReservationPositionService
    {
        public ReservationPositionService(IApplicantAccountService applicantAccountService, IBalanceService balanceService) : base(applicantAccountService, balanceService)
        {
            this.ident = 41000;
        }
    }
}
