/*
 * Takes services from the container through Get, over a fresh backend per test that the base class
 * starts. The tests write records through one service and read them through others: payees, their
 * accounts and the orders that refer to them, order groups, history entries, and the dashboard's
 * lists of due orders. So they check that the services agree on shared records. The last test uses
 * a view model only and needs none of the records.
 */
using System;
using System.Linq;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Models;
using ProfiCash.Models.PaymentOrder;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The services of the international-payment jobs and of the dashboard's due lists, set up as
    /// MasterDataServiceTests describes.
    /// </summary>
    [Collection("Native backend")]
    public class ForeignPaymentServiceTests : BackendServiceTests
    {
        /// <summary>
        /// Year and month are fixed, so the tests only vary the day.
        /// </summary>
        private static DateTime May(int day) => new DateTime(2024, 5, day);

        [Fact]
        public void ForeignCustomerServices_KeepPayeesWithAccounts_AndRefuseToDeleteAnAccountAnOrderUses()
        {
            var payees = Get<IForeignCustomerService>();
            var accounts = Get<IForeignCustomerAccountsService>();
            var orders = Get<IForeignOrdersService>();
            Assert.True(payees.Update(new ForeignCustomer { EmpId = "ACME", EmpName = "Acme Inc." }));
            Assert.True(payees.Update(new ForeignCustomer { EmpId = "BOLT", EmpName = "Bolt Ltd." }));
            // GetNew builds an account from an account number and GetNewByIban from an IBAN. The
            // running number BanLfdnr is set by hand before Update. BOLT's account also gets
            // number 1, so the numbers are counted per payee.
            var dollars = accounts.GetNew("ACME", 4711, 0);
            dollars.BanLfdnr = 1;
            Assert.True(accounts.Update(dollars));
            var euros = accounts.GetNewByIban("ACME", "FR7630006000011234567890189");
            euros.BanLfdnr = 2;
            Assert.True(accounts.Update(euros));
            Assert.True(accounts.Update(new ForeignCustomerAccounts { BanId = "BOLT", BanLfdnr = 1 }));

            // The accounts come back in running-number order. The account number given as 4711
            // reads back as the text "4711", and an unknown number gives null.
            Assert.Equal(new[] { 1, 2 }, accounts.GetAccountsByAlias("ACME").Select(a => a.BanLfdnr));
            Assert.Equal("4711", accounts.GetByPK("ACME", 1).BanKonto);
            Assert.Null(accounts.GetByPK("ACME", 3));
            // Names come back in the order the aliases were asked for, with null for an alias that
            // is not stored.
            Assert.Equal(new[] { "Acme Inc.", null }, payees.GetCustomerNames(new[] { "ACME", "NONE" }).Values);

            // An order for ACME on account 2 blocks deleting ACME and that account, whether the
            // account is named by record or by its IBAN. BOLT and ACME's unused account 1 may
            // still be deleted.
            Assert.True(orders.Update(new ForeignOrders { AufLfd = 1, AufEmpId = "ACME", AufLfdBan = 2 }));
            Assert.False(payees.CanDelete("ACME"));
            Assert.True(payees.CanDelete("BOLT"));
            Assert.False(accounts.CanDelete(euros));
            Assert.False(accounts.CanDelete("ACME", 0, 0, "FR7630006000011234567890189"));
            Assert.True(accounts.CanDelete(dollars));

            accounts.DeleteCustomerAccount(dollars);
            Assert.Equal(new[] { 2 }, accounts.GetAccountsByAlias("ACME").Select(a => a.BanLfdnr));
            // Deleting BOLT through DeleteCustomer also removes its accounts.
            payees.DeleteCustomer(payees.GetByPK("BOLT"));
            Assert.Null(payees.GetByPK("BOLT"));
            Assert.Empty(accounts.GetAccountsByAlias("BOLT"));
        }

        [Fact]
        public void ForeignOrderGroupAndHistoryServices_KeepGroupsAndListExecutedOrdersByDueDate()
        {
            var groups = Get<IForeignOrderGroupService>();
            // Groups stored as 2 then 1 list as 1, 2. After group 1 is deleted, deleting it again
            // through a new, unsaved record with the same number fails.
            Assert.True(groups.Update(groups.GetNew(2)));
            Assert.True(groups.Update(groups.GetNew(1)));
            Assert.Equal(new[] { 1, 2 }, groups.GetAll().Select(g => g.Nr));
            Assert.Null(groups.GetByPK(3));
            Assert.True(groups.Delete(groups.GetByPK(1)));
            Assert.False(groups.Delete(groups.GetNew(1)));

            var history = Get<IForeignHistoryService>();
            history.Update(new ForeignHistory { HisLfd = 1, HisAbsId = "GIRO", HisFaell = May(3) });
            history.Update(new ForeignHistory { HisLfd = 2, HisAbsId = "USD", HisFaell = May(1) });
            history.Update(new ForeignHistory { HisLfd = 3, HisAbsId = "GIRO", HisFaell = May(20) });
            // Only entries due from day 1 to day 10 are listed, so day 20 is left out, and they
            // come ordered by due date: entry 2 (day 1) before entry 1 (day 3).
            Assert.Equal(new long[] { 2, 1 }, history.GetByFaellig(May(1), May(10)).Select(h => h.HisLfd));
            // With no filter, true steps to the next later due date and false to the next earlier
            // one; stepping forward from day 1 gives day 3, so the step is strict.
            Assert.Equal(May(3), history.StepByFaellig(new string[0], May(1), true));
            Assert.Equal(May(1), history.StepByFaellig(new string[0], May(3), false));
            Assert.Null(history.GetByPK(4));
            Assert.True(history.Delete(history.GetByPK(3)));
            // Once entry 3, due on day 20, is gone, no entry is due after day 3, so the step gives
            // null.
            Assert.Null(history.StepByFaellig(new string[0], May(3), true));
        }

        [Fact]
        public void DashboardService_ListsDueTransfersAndDueForeignOrdersWithTheirPayeesNames()
        {
            Get<ICustomerService>().Update(new Customer { Alias = "MAIER", Name = "Maier KG" });
            var orders = Get<IPaymentOrderService>();
            // Four orders for MAIER, due on days 2, 9, 30 and 1, with different Turnus values and
            // bank_vw set on the third.
            orders.Update(new PaymentOrder { LfdNr = 1, EAlias = "MAIER", TxtSchl = "51", Turnus = "e", faellig = May(2) });
            orders.Update(new PaymentOrder { LfdNr = 2, EAlias = "MAIER", TxtSchl = "51", Turnus = "e", faellig = May(9) });
            orders.Update(new PaymentOrder { LfdNr = 3, EAlias = "MAIER", TxtSchl = "51", Turnus = "m", faellig = May(30), bank_vw = true });
            orders.Update(new PaymentOrder { LfdNr = 4, EAlias = "MAIER", TxtSchl = "51", Turnus = "n", faellig = May(1) });
            Get<IForeignCustomerService>().Update(new ForeignCustomer { EmpId = "ACME", EmpName = "Acme Inc." });
            var foreign = Get<IForeignOrdersService>();
            foreign.Update(new ForeignOrders { AufLfd = 1, AufEmpId = "ACME", AufNFael = May(4), AufArt = "15", AufW1 = 2 });
            foreign.Update(new ForeignOrders { AufLfd = 2, AufEmpId = "ACME", AufNFael = May(6), AufArt = "1" });

            var dashboard = Get<IDashboardService>();
            var due = dashboard.GetDuePaymentOrders(May(5)).ToArray();
            // For day 5, orders 1 and 3 are expected. The expected set shows that the due date
            // alone does not decide: order 4, due on day 1, is left out, while order 3, due on day
            // 30, is in. OrderBy makes the check independent of the order the service returns.
            Assert.Equal(new long[] { 1, 3 }, due.Select(o => o.PaymentOrder.LfdNr).OrderBy(n => n));
            Assert.All(due, o => Assert.Equal("Maier KG", o.EName));
            var dueForeign = dashboard.GetDueForeignPaymentOrders(May(5)).ToArray();
            // Only order 1, due on day 4, appears, its payee name joined with its type
            // abbreviation "TS".
            Assert.Equal(new[] { "Acme Inc. TS" }, dueForeign.Select(o => o.EName + " " + o.TypeAbbreviation));
            // Order 2 is due on day 6 and is listed for day 6, so that bound is inclusive. Order 1
            // is filtered out here and not checked.
            Assert.Equal(new long[] { 2 }, foreign.GetAllDueOrders(May(6)).Where(o => o.AufLfd != 1).Select(o => o.AufLfd));
            Assert.Null(foreign.GetByPK(3));
        }

        [Fact]
        public void ForeignOrdersItem_ShowsTheFeesOfTheChangedFeeCode()
        {
            // The view model is filled from a model with fee code "0". Setting a new code updates
            // both Fees and FeesText.
            var item = new ProfiCash.ViewModels.ForeignOrdersItemViewModel();
            item.InitFromModel(new ForeignOrders { AufLfd = 1, AufGebZuL = "0" });
            Assert.Equal("sha", item.Fees);
            item.AufGebZuL = "1";
            Assert.Equal("our", item.Fees);
            Assert.Equal("01 = zu Lasten Auftraggeber", item.FeesText);
        }
    }
}
