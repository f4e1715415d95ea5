/*
 * Tests the account-information services against the shared native backend. The tests sit in the
 * "Native backend" collection, so xUnit never runs them in parallel with the other tests of that
 * collection. Most tests take services from the base class's Get, write rows through Update and
 * then check key lookups, ordering, date stepping and Delete. Dates come from March, so the rows
 * can be ordered by day number. The assignment-criteria test also checks the text file the service
 * writes into the configured data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.AssignmentCriteria;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.AssignmentCriteria;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Models;
using ProfiCash.Models.AssignmentCriteria;
using ProfiCash.Models.TransactionVolume;
using ProfiCash.Services.AssignmentCriteria;
using ProfiCash.Services.Database;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The services of the account-information jobs (balances, turnovers, split entries,
    /// assignment criteria, reservations, depot), set up as MasterDataServiceTests describes.
    /// </summary>
    [Collection("Native backend")]
    public class AccountInfoServiceTests : BackendServiceTests
    {
        /// <summary>
        /// Builds a day of one fixed March, so the tests can compare dates by day number alone.
        /// </summary>
        private static DateTime March(int day) => new DateTime(2024, 3, day);

        /// <summary>
        /// Creates a balance row whose start and end signs are both "+", so StartSld and EndSld
        /// read as positive amounts; rows of sort "B" and sort "V" for one alias are kept apart by
        /// the service calls below.
        /// </summary>
        private static Balance Balance(string alias, string sort, int day, decimal start, decimal end) =>
            new Balance { Alias = alias, Sort = sort, Datum = March(day), StartSld = start, StartSH = "+", EndSld = end, EndSH = "+" };

        /// <summary>
        /// The sort "B" rows for GIRO are written out of date order (10, 1, 5), so the lookups
        /// cannot depend on insertion order. FEST adds a second alias. The two "V" rows form a
        /// chain in which each start equals the previous end.
        /// </summary>
        [Fact]
        public void BalanceService_FindsTheLastBalanceUpToADate_StepsBetweenDates_AndShiftsValueDateBalances()
        {
            var balances = Get<IBalanceService>();
            balances.Update(Balance("GIRO", "B", 10, 0, 0));
            balances.Update(Balance("GIRO", "B", 1, 0, 0));
            balances.Update(Balance("GIRO", "B", 5, 0, 0));
            balances.Update(Balance("FEST", "B", 2, 0, 0));
            balances.Update(Balance("GIRO", "V", 5, 100, 150));
            balances.Update(Balance("GIRO", "V", 10, 150, 200));

            Assert.NotNull(balances.GetBalanceBuByDateAndAlias("GIRO", March(5)));
            // The exact-date lookup finds nothing on day 6, while the "last" lookup on day 7 falls
            // back to day 5, the latest balance not after it.
            Assert.Null(balances.GetBalanceBuByDateAndAlias("GIRO", March(6)));
            Assert.Equal(March(5), balances.GetLastBalanceBuByDateAndAlias("GIRO", March(7)).Datum);
            // Asked for a date before every GIRO balance, the lookup is expected to return the
            // earliest one (day 1), not null.
            Assert.Equal(March(1), balances.GetLastBalanceBuByDateAndAlias("GIRO", new DateTime(2024, 2, 1)).Datum);
            // The map holds one entry per requested alias; an alias without balances maps to null
            // rather than being left out.
            var last = balances.GetLastBalancesBuByDateAndAliases(new[] { "GIRO", "FEST", "NONE" }, March(30));
            Assert.Equal(March(10), last["GIRO"].Datum);
            Assert.Equal(March(2), last["FEST"].Datum);
            Assert.Null(last["NONE"]);
            // Stepping runs over the merged dates of all given aliases. From day 5 forward the
            // next date is GIRO's day 10. Backward it is FEST's day 2, which lies closer than
            // GIRO's day 1. From GIRO's last date there is no next one, so the result is null.
            Assert.Equal(March(10), balances.StepBuDate(new[] { "GIRO", "FEST" }, March(5), true));
            Assert.Equal(March(2), balances.StepBuDate(new[] { "GIRO", "FEST" }, March(5), false));
            Assert.Null(balances.StepBuDate(new[] { "GIRO" }, March(10), true));
            // The list per alias and sort comes newest first.
            Assert.Equal(new[] { March(10), March(5), March(1) }, balances.GetBalancesByAliasAndType("GIRO", "B").Select(b => b.Datum));

            // Setting the day-5 "V" start to 80 moves it by -20 from 100, and the same shift runs
            // through the later row: 100→150 becomes 80→130, and 150→200 becomes 130→180. Reverse
            // turns the newest-first list into date order.
            balances.ChangeVaBalance("GIRO", March(5), 80);
            Assert.Equal(new[] { "80 130", "130 180" }, balances.GetBalancesByAliasAndType("GIRO", "V").Reverse().Select(b => b.StartSldAsDecimal + " " + b.EndSldAsDecimal));

            // Delete reports true for a stored row and false once that key is gone, even when it
            // is given a freshly built object with the same key.
            Assert.True(balances.Delete(balances.GetBalanceBuByDateAndAlias("GIRO", March(5))));
            Assert.False(balances.Delete(Balance("GIRO", "B", 5, 0, 0)));
        }

        /// <summary>
        /// KASSE shares the Bank category with GIRO but carries KtoArt "30". Both get a balance,
        /// yet only GIRO is expected among the eligible accounts; FEST belongs to another category.
        /// </summary>
        [Fact]
        public void TransactionVolumeAndSplitEntryServices_KeepBookingsWithTheirSplits()
        {
            var accounts = Get<IApplicantAccountService>();
            accounts.Update(new ApplicantAccount { Alias = "GIRO", Kategorie = "Bank" });
            accounts.Update(new ApplicantAccount { Alias = "KASSE", Kategorie = "Bank", KtoArt = "30" });
            accounts.Update(new ApplicantAccount { Alias = "FEST", Kategorie = "Fest" });
            Get<IBalanceService>().Update(Balance("GIRO", "B", 1, 0, 0));
            Get<IBalanceService>().Update(Balance("KASSE", "B", 1, 0, 0));

            var turnovers = Get<ITransactionVolumeService>();
            Assert.True(turnovers.Update(new TransactionVolume { Alias = "GIRO", BuDat = March(5), lfdnr = 7, Betrag = 12.5m, SH = "-" }));
            Assert.True(turnovers.Update(new TransactionVolume { Alias = "GIRO", BuDat = March(6), lfdnr = 8, Betrag = 40m, SH = "+" }));
            // A second Update with the same alias, booking date and lfdnr replaces the amount
            // (12.5 becomes 13.5) instead of adding a row.
            Assert.True(turnovers.Update(new TransactionVolume { Alias = "GIRO", BuDat = March(5), lfdnr = 7, Betrag = 13.5m, SH = "-" }));
            Assert.Equal(13.5m, turnovers.GetByPK("GIRO", March(5), 7, 0).Betrag);
            // The key includes the booking date: lfdnr 8 exists only on day 6, so asking for it on
            // day 5 gives null.
            Assert.Null(turnovers.GetByPK("GIRO", March(5), 8, 0));
            Assert.Equal(new[] { "GIRO" }, turnovers.GetEligibleAccounts("Bank").Select(a => a.Alias));

            var splits = Get<ISplitEntryService>();
            // The splits are written with SplLfdnr 2 before 1, and the per-booking query returns
            // them ordered 1, 2. The day-4 split with lfdnr 0 belongs to no booking and is the one
            // GetManualAccountEntries returns.
            splits.Update(new SplitEntry { Alias = "GIRO", BuDat = March(5), lfdnr = 7, SplLfdnr = 2, Betrag = 3.5m });
            splits.Update(new SplitEntry { Alias = "GIRO", BuDat = March(5), lfdnr = 7, SplLfdnr = 1, Betrag = 10m });
            splits.Update(new SplitEntry { Alias = "GIRO", BuDat = March(4), lfdnr = 0, SplLfdnr = 1, Info = "bar" });
            Assert.Equal(new[] { 1, 2 }, splits.GetSplitEntriesForSpecificTransactionVolume(7, "GIRO", March(5), s => s.SplLfdnr));
            Assert.Equal(new[] { "bar" }, splits.GetManualAccountEntries("GIRO").Select(s => s.Info));
            // The result holds one list per booking, in the order of the array: booking 7 yields
            // its two split amounts, booking 8 an empty list, and the manual entry appears in
            // neither. InvariantCulture keeps the decimal point as "." in the joined text.
            var perBooking = splits.GetSplitEntriesForTransactionVolumes(turnovers.GetAll().ToArray(), s => s.Betrag);
            Assert.Equal(new[] { "10,3.5", "" }, perBooking.Select(l => string.Join(",", l.Select(b => b.ToString(System.Globalization.CultureInfo.InvariantCulture)))));
            Assert.Null(splits.GetByPK("GIRO", March(5), 7, 0, 3));

            // After booking 8 is deleted, only lfdnr 7 remains among the bookings.
            Assert.True(splits.Delete(splits.GetByPK("GIRO", March(5), 7, 0, 2)));
            Assert.True(turnovers.Delete(turnovers.GetByPK("GIRO", March(6), 8, 0)));
            Assert.Equal(new long[] { 7 }, turnovers.GetAll().Select(t => t.lfdnr));
        }

        /// <summary>
        /// The booking without splits comes first here, so its empty list must still hold its
        /// place. GIRO's single split then lands in the second list, giving counts 0 and 1.
        /// </summary>
        [Fact]
        public void SplitEntryService_GivesEveryBookingItsList_AlsoOneWithNoSplitsAfterIt()
        {
            var splits = Get<ISplitEntryService>();
            splits.Update(new SplitEntry { Alias = "GIRO", BuDat = March(5), lfdnr = 7, SplLfdnr = 1, Betrag = 10m });
            var bookings = new[] { new TransactionVolume { Alias = "KASSE", BuDat = March(5), lfdnr = 1 }, new TransactionVolume { Alias = "GIRO", BuDat = March(5), lfdnr = 7 } };
            Assert.Equal(new[] { 0, 1 }, splits.GetSplitEntriesForTransactionVolumes(bookings, s => s.Betrag).Select(l => l.Count()));
        }

        [Fact]
        public void AssignmentCriteriaService_KeepsTheCompanysRulesInItsCriteriaFile()
        {
            // The folder named by the setting "daten" is created so the service has a place for
            // its file. The file for company 7 carries the number padded to four digits, as
            // checked below.
            var dataFolder = Directory.CreateDirectory(Get<IConfigurationService>().GetValue<string>("daten", "INI", ConfigFile.Wpc)).FullName;
            var criteria = Get<IAssignmentCriteriaService>();
            // With no criteria file yet, numbering starts at 1.
            Assert.Equal("1", criteria.GetNextNumber(7));
            var rent = new AssignmentCriteriaModel { Nr = "1", Category = "Wohnen", SubCategory = "Miete", Info = "monatlich" };
            // The quoted name checks that quotes survive writing and reading the file.
            rent.CriteriaList.Add(new AssignmentProperty { Key = TransactionFields.NAME, Value = "Hausverwaltung \"Nord\"" });
            rent.CriteriaList.Add(new AssignmentProperty { Key = TransactionFields.ZWECK1, Value = "Miete" });
            Assert.True(criteria.Update(7, rent));
            // Rules 1 and 4 leave a gap. The next number is then 5, one past the highest, not the
            // free 2.
            Assert.True(criteria.Update(7, new AssignmentCriteriaModel { Nr = "4", Category = "Kfz" }));
            Assert.True(File.Exists(Path.Combine(dataFolder, "0007_KRI.TXT")));

            var read = criteria.GetAll(7);
            Assert.Equal(new[] { "1", "4" }, read.Select(c => c.Nr));
            Assert.Equal("Wohnen/Miete/monatlich", read[0].Category + "/" + read[0].SubCategory + "/" + read[0].Info);
            Assert.Equal(new object[] { "Hausverwaltung \"Nord\"", "Miete" }, read[0].CriteriaList.Select(p => p.Value));
            // The keys read back are matched to the field ids in Constants, so the round trip
            // keeps which field each value belongs to.
            Assert.Equal(new[] { Constants.UmsName, Constants.UmsZweck1 }, read[0].CriteriaList.Select(p => p.Key.Id));
            Assert.Equal("5", criteria.GetNextNumber(7));
            // Company 8 has no file, so its list is empty.
            Assert.Empty(criteria.GetAll(8));

            // Delete removes rule 1 and leaves rule 4 in the file.
            Assert.True(criteria.Delete(7, rent));
            Assert.Equal(new[] { "4" }, criteria.GetAll(7).Select(c => c.Nr));
        }

        [Fact]
        public void TransactionFields_TakeAWholeBankCodeOrBicOfTheSender()
        {
            // An 8-digit bank code and an 11-character BIC must both come back uncut.
            Assert.Equal("10010000", TransactionFields.BLZ_BIC_AG.ValueToMaxLength("10010000"));
            Assert.Equal("COBADEFFXXX", TransactionFields.BLZ_BIC_AG.ValueToMaxLength("COBADEFFXXX"));
        }

        [Fact]
        public void VhuAndDepotinformationServices_ListAnAccountsOpenReservationsAndSecurities()
        {
            var reservations = Get<IVhuService>();
            // Reservations are keyed by Datum and lfdnr. GIRO's row with U_BuDat set is not
            // expected in its GetByAlias list, and neither is FEST's row.
            Assert.True(reservations.Update(new Vhu { Datum = March(1), lfdnr = 1, U_Alias = "GIRO" }));
            Assert.True(reservations.Update(new Vhu { Datum = March(1), lfdnr = 2, U_Alias = "GIRO", U_BuDat = March(3) }));
            Assert.True(reservations.Update(new Vhu { Datum = March(2), lfdnr = 1, U_Alias = "FEST" }));
            Assert.Equal(new[] { 1 }, reservations.GetByAlias("GIRO").Select(v => v.lfdnr));
            Assert.Null(reservations.GetByPK(March(2), 2));
            Assert.True(reservations.Delete(reservations.GetByPK(March(1), 1)));
            Assert.Empty(reservations.GetByAlias("GIRO"));

            var depot = Get<IDepotinformationService>();
            // The depot rows are written out of order and come back per alias with "DE0000"/1
            // before "DE0001"/2. DEPOT2, holding the same security, stays out of DEPOT's list.
            Assert.True(depot.Update(new Depotinformation { ALIAS = "DEPOT", WPREFCODE = "DE0001", LFDNR = 2, WPNAME = "Anleihe" }));
            Assert.True(depot.Update(new Depotinformation { ALIAS = "DEPOT", WPREFCODE = "DE0000", LFDNR = 1, WPNAME = "Aktie" }));
            Assert.True(depot.Update(new Depotinformation { ALIAS = "DEPOT2", WPREFCODE = "DE0000", LFDNR = 1 }));
            Assert.Equal(new[] { "Aktie", "Anleihe" }, depot.GetByAlias("DEPOT").Select(d => d.WPNAME));
            Assert.Null(depot.GetByPK("DEPOT", "DE0002", 0, 3, 0));
            Assert.True(depot.Delete(depot.GetByPK("DEPOT", "DE0000", 0, 1, 0)));
            Assert.Equal(new[] { "Anleihe" }, depot.GetByAlias("DEPOT").Select(d => d.WPNAME));
        }
    }
}
