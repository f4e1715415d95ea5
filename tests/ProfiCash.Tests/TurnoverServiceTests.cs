using System;
using System.Linq;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Models.TransactionVolume;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The turnover lists and the reservation items of an account through the
    /// services, set up as MasterDataServiceTests describes.
    /// </summary>
    [Collection("Native backend")]
    public class TurnoverServiceTests : BackendServiceTests
    {
        private static DateTime March(int day) => new DateTime(2024, 3, day);

        private static TransactionVolume Booking(string alias, int day, long lfdnr, string sh, int valueDay = 0) =>
            new TransactionVolume { Alias = alias, BuDat = March(day), ValDat = March(valueDay == 0 ? day : valueDay), lfdnr = lfdnr, SH = sh, Betrag = lfdnr };

        [Fact]
        public void TurnoverLists_GiveAnAccountsBookingsInIndexOrder()
        {
            var turnovers = Get<ITransactionVolumeService>();
            turnovers.Update(Booking("GIRO", 6, 1, "+", 2));
            turnovers.Update(Booking("GIRO", 5, 9, "-"));
            turnovers.Update(Booking("GIRO", 5, 3, "+", 7));
            turnovers.Update(Booking("GIRO", 8, 2, "+"));
            turnovers.Update(Booking("FEST", 5, 4, "+"));
            turnovers.Update(Booking("FEST", 1, 5, "+"));
            turnovers.Update(Booking("FEST", 8, 7, "+"));

            // by booking date and number (index 1), in a period, and account by account
            Assert.Equal(new long[] { 3, 9, 1, 2 }, turnovers.FilterBu("GIRO", null, null, false, t => t.lfdnr));
            Assert.Equal(new long[] { 3, 9, 1 }, turnovers.FilterBu("GIRO", March(5), March(6), false, t => t.lfdnr));
            Assert.Equal(new long[] { 5, 4, 3, 9, 1 }, turnovers.FilterBu(new[] { "GIRO", "FEST" }, null, March(6), false, t => t.lfdnr));
            // by value date (index 2); the positive bookings from a date on (index 7; Take keeps
            // an endless walk from hanging the test)
            Assert.Equal(new long[] { 1, 9, 3 }, turnovers.FilterVa("GIRO", March(1), March(7), false, t => t.lfdnr));
            Assert.Equal(new long[] { 1, 9 }, turnovers.FilterVa("GIRO", null, March(5), false, t => t.lfdnr));
            Assert.Equal(new long[] { 3, 1, 2 }, turnovers.getTurnovers("GIRO", March(5)).Take(6).Select(t => t.lfdnr));

            // reservation items are kept apart from the bookings
            var reservations = Get<IReservationPositionService>();
            Assert.True(reservations.Update(Booking("GIRO", 9, 6, "+")));
            Assert.Equal(new long[] { 6 }, reservations.FilterBu("GIRO", March(1), null, false, t => t.lfdnr));
            Assert.DoesNotContain(6L, turnovers.FilterBu("GIRO", March(1), null, false, t => t.lfdnr));
        }
    }
}
