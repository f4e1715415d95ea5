/*
 * Tests the order-related services, each resolved through Get from the BackendServiceTests base:
 * payment orders and imputed orders, the mass-order account list, import and export layouts, order
 * history, jobs, and request-to-pay records. Each test seeds records through Update, often out of
 * key order, and then checks lookups, sort order, status changes and deletion. Assertions on
 * complete listings, such as GetAll returning exactly 10, 20 and 30, only hold if each test starts
 * with empty tables. The Native backend collection makes xUnit run these tests one after another
 * with the other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Models;
using ProfiCash.Models.PaymentOrder;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The services of the payment-order, history, job and request-to-pay jobs, set up as
    /// MasterDataServiceTests describes.
    /// </summary>
    [Collection("Native backend")]
    public class OrderServiceTests : BackendServiceTests
    {
        /// <summary>
        /// The payee account number equals the order number, the IBAN is "DE" followed by that
        /// number, and the bank code is fixed. For example, Order(20, ...) has account 20 and IBAN
        /// DE20, which the account-position lookups below match on.
        /// </summary>
        private static PaymentOrder Order(long nr, string aAlias, string eAlias, DateTime due) =>
            new PaymentOrder { LfdNr = nr, AAlias = aAlias, EAlias = eAlias, EIBAN = "DE" + nr, EBLZ = 10010000, EKtoNr = nr, faellig = due, TxtSchl = "51", Turnus = "e" };

        [Fact]
        public void PaymentOrderService_StepsThroughOrdersByNumber_AndFindsThemByPayeeAndAccount()
        {
            var orders = Get<IPaymentOrderService>();
            // Update also inserts new keys. The orders go in as 20, 10, 30, so the sorted listing
            // below proves real ordering rather than insertion order.
            Assert.True(orders.Update(Order(20, "GIRO", "MAIER", new DateTime(2024, 5, 2))));
            Assert.True(orders.Update(Order(10, "GIRO", "ZORN", new DateTime(2024, 5, 1))));
            Assert.True(orders.Update(Order(30, "FEST", "MAIER", new DateTime(2024, 5, 3))));
            // A record created by the payment-order service is not flagged as imputed. The imputed
            // service's Create below is.
            Assert.False(orders.Create().IsImputedOder);

            Assert.Equal(new long[] { 10, 20, 30 }, orders.GetAll().Select(o => o.LfdNr));
            Assert.Equal("ZORN", orders.GetPaymentOrderByNumber(10).EAlias);
            Assert.Null(orders.GetByPK(15));
            // Stepping wraps around: the next order after the highest number is the lowest, and
            // the previous order before the lowest is the highest.
            Assert.Equal(20, orders.GetNextByPk(10).Single().LfdNr);
            Assert.Equal(10, orders.GetNextByPk(30).Single().LfdNr);
            Assert.Equal(30, orders.GetPrevByPk(10).Single().LfdNr);
            // Empty strings leave a criterion open, so only the payee alias filters here and both
            // of that payee's orders match.
            Assert.Equal(new long[] { 20, 30 }, orders.GetByCustomerAccountPosition("MAIER", "", "", "", "", "").Select(o => o.LfdNr));
            // Bank code, account 20 and IBAN DE20 narrow the payee's two orders down to order 20.
            Assert.Equal(new long[] { 20 }, orders.GetByCustomerAccountPosition("MAIER", "10010000", "20", "DE20", "", "").Select(o => o.LfdNr));
            // The fifth criterion, M1, matches none of these orders, so the lookup is empty even
            // though the other criteria fit order 20.
            Assert.Empty(orders.GetByCustomerAccountPosition("MAIER", "10010000", "20", "", "M1", ""));
            // The alias lookup promises no order, so the numbers are sorted before comparing.
            Assert.Equal(new long[] { 10, 20 }, orders.GetAllOrdersbyAlias("GIRO").Select(o => o.LfdNr).OrderBy(n => n));
            Assert.Equal(30, orders.GetLastPaymentOrder("DE30", 10010000, 30, "MAIER").LfdNr);
            // Only the computed next due date is checked, and the call's return value is ignored.
            orders.IzvFaellig(new DateTime(2024, 1, 31), 12, out var next);
            Assert.Equal(new DateTime(2024, 2, 29), next);

            // Deleting an existing order returns true. Deleting a key that no longer exists
            // returns false, and stepping then skips the gap from 10 straight to 30.
            Assert.True(orders.Delete(orders.GetByPK(20)));
            Assert.False(orders.Delete(Order(20, "", "", DateTime.MinValue)));
            Assert.Equal(30, orders.GetNextByPk(10).Single().LfdNr);

            // imputed orders are the same records in a table of their own
            var imputed = Get<IImputedOrderService>();
            Assert.True(imputed.Create().IsImputedOder);
            Assert.True(imputed.Update(Order(20, "GIRO", "ZORN", new DateTime(2024, 6, 1))));
            Assert.Equal(new long[] { 20 }, imputed.GetAll().Select(o => o.LfdNr));
            // Order 20 written through the imputed service stays in its own table and does not
            // show up among the payment orders.
            Assert.Null(orders.GetByPK(20));
        }

        [Fact]
        public void PaymentOrderService_FindsAPayeesOrderOnALaterAccount()
        {
            var orders = Get<IPaymentOrderService>();
            Assert.True(orders.Update(Order(20, "GIRO", "MAIER", new DateTime(2024, 5, 2))));
            Assert.True(orders.Update(Order(30, "FEST", "MAIER", new DateTime(2024, 5, 3))));
            // With account 30 and IBAN DE30, the lookup returns only order 30 and not the payee's
            // order on account 20.
            Assert.Equal(new long[] { 30 }, orders.GetByCustomerAccountPosition("MAIER", "10010000", "30", "DE30", "", "").Select(o => o.LfdNr));
        }

        [Fact]
        public void MassOrderService_ListsEachPayeesFirstAccount_AndForDebitsOnlyThoseWithAMandate()
        {
            // The alias OHNE gets no account, so it must not appear in either list below.
            foreach (var alias in new[] { "ZORN", "MAIER", "OHNE" })
            {
                Get<ICustomerService>().Update(new Customer { Alias = alias });
            }
            var accounts = Get<ICustomerAccountService>();
            // The accounts are inserted with numbers 2 and then 1. The expected list takes account
            // 1 for MAIER, the payee's account numbered first.
            accounts.Update(new CustomerAccount { Alias = "MAIER", Nr = 2, BLZ = 10010000, KtoNr = 2 });
            accounts.Update(new CustomerAccount { Alias = "MAIER", Nr = 1, BLZ = 10010000, KtoNr = 1 });
            accounts.Update(new CustomerAccount { Alias = "ZORN", Nr = 1, BLZ = 10010000, KtoNr = 3 });
            Get<IPositionService>().Update(new Position { Alias = "MAIER", BLZ = 10010000, KtoNr = 1, Referenz = "M1" });

            var massOrders = Get<IMassOrderService>();
            // Payees are listed by alias; passing false lists every payee that has an account.
            Assert.Equal(new[] { "MAIER 1", "ZORN 3" }, massOrders.GetMassOrderCustomerAccounts(false).Select(m => m.Customer.Alias + " " + m.CustomerAccount.KtoNr));
            // Passing true keeps only payees holding a position, and reports the position's
            // reference.
            Assert.Equal(new[] { "MAIER M1" }, massOrders.GetMassOrderCustomerAccounts(true).Select(m => m.Customer.Alias + " " + m.Position.Referenz));
        }

        [Fact]
        public void ImportExportDescriptionService_ListsTheLayoutsOfOneKind()
        {
            var layouts = Get<IImportExportDescriptionService>();
            Assert.True(layouts.Update(new ImportExportDescription { db_typ = "IMP_KND", db_alias = "Kunden", db_trfeld = ";" }));
            Assert.True(layouts.Update(new ImportExportDescription { db_typ = "IMP_AUF", db_alias = "Aufträge" }));
            // This writes the same type and alias key as the first layout, so it replaces that
            // entry; the lookups below see one entry with a comma separator.
            Assert.True(layouts.Update(new ImportExportDescription { db_typ = "IMP_KND", db_alias = "Kunden", db_trfeld = "," }));

            // The test expects ImportCustomers to select IMP_KND layouts and ImportJobsQuick to
            // select IMP_AUF layouts.
            Assert.Equal(new[] { "Kunden" }, layouts.GetAllByType(ImportExportDescriptionType.ImportCustomers).Select(d => d.db_alias));
            Assert.Equal(new[] { "Aufträge" }, layouts.GetAllByType(ImportExportDescriptionType.ImportJobsQuick).Select(d => d.db_alias));
            Assert.Equal(",", layouts.GetByPK("IMP_KND", "Kunden").db_trfeld);
            // The key is type plus alias, so the same alias under another type is not found.
            Assert.Null(layouts.GetByPK("EXP_KND", "Kunden"));
            Assert.True(layouts.Delete(layouts.GetByPK("IMP_KND", "Kunden")));
            Assert.Empty(layouts.GetAllByType(ImportExportDescriptionType.ImportCustomers));
        }

        [Fact]
        public void ImportExportDescriptionService_LaysOutTheDefaultDescriptionFromTheTablesFields()
        {
            var layouts = Get<IImportExportDescriptionService>();
            // Field names come back in the table's column order.
            var fields = layouts.GetDatabaseFieldList(ImportExportDescriptionType.ExportBanks).ToList();
            Assert.Equal(new[] { "BnkBlz", "BnkName", "BnkOrt", "BnkPzv", "BnkBic" }, fields.Select(f => f.Fieldname));

            var bank = layouts.GetDefaultDescription(ImportExportDescriptionType.ExportBanks, "Banken");
            Assert.Equal("Banken", bank.db_alias);
            // The default layout numbers the fields 1 to 5 in list order.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new[] { bank.pos_feld1, bank.pos_feld2, bank.pos_feld3, bank.pos_feld4, bank.pos_feld5 });
            Assert.Equal(new string('n', 10), bank.des_feld1);
            // The expected record length is one field 10 wide plus four fields 35 wide, 150 in
            // all.
            Assert.Equal(10 + 4 * 35, bank.db_lensatz);
            // Called without a name, the default jobs layout still gets a tenth field whose mask
            // has ten digits, a comma and two decimals.
            Assert.Equal("nnnnnnnnnn,nn", layouts.GetDefaultDescription(ImportExportDescriptionType.ExportJobs).des_feld10);
        }

        [Fact]
        public void HistoryService_ListsExecutedOrdersByDueDate_AndFindsThePayeesLastOne()
        {
            var history = Get<IHistoryService>();
            history.Update(new History { LfdNr = 1, AAlias = "GIRO", EName = "Maier", faellig = new DateTime(2024, 3, 5) });
            history.Update(new History { LfdNr = 2, AAlias = "FEST", EName = "Maier", faellig = new DateTime(2024, 3, 1) });
            history.Update(new History { LfdNr = 3, AAlias = "GIRO", EName = "Maier", faellig = new DateTime(2024, 4, 9) });
            history.Update(new History { LfdNr = 4, AAlias = "GIRO", EName = "Zorn", faellig = new DateTime(2024, 3, 20) });

            var aliases = new List<string> { "GIRO", "FEST" };
            // The range keeps records 1, 2 and 4 and drops record 3, whose due date is later. The
            // results are sorted by due date, giving 2, 1, 4.
            Assert.Equal(new long[] { 2, 1, 4 }, history.GetByFaellig(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), aliases).Select(h => h.LfdNr));
            // The optional fourth argument narrows the result to one account alias.
            Assert.Equal(new long[] { 1, 4 }, history.GetByFaellig(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), aliases, "GIRO").Select(h => h.LfdNr));
            // The overall latest due date belongs to record 3. Limited to FEST, it is record 2's
            // date.
            Assert.Equal(new DateTime(2024, 4, 9), history.GetMostRecentHistoryOrder());
            Assert.Equal(new DateTime(2024, 3, 1), history.GetMostRecentHistoryOrder("FEST"));
            // Stepping starts from record 1's due date and excludes that date itself: forward it
            // reaches record 4's date, backward record 2's. The empty alias array puts no limit on
            // accounts.
            Assert.Equal(new DateTime(2024, 3, 20), history.StepByFaellig(new string[0], new DateTime(2024, 3, 5), true));
            Assert.Equal(new DateTime(2024, 3, 1), history.StepByFaellig(new string[0], new DateTime(2024, 3, 5), false));
            // Of the payee's two GIRO records, the one with the later due date (record 3) is the
            // last.
            Assert.Equal(3, history.GetLastHistoryItem("Maier", "GIRO").LfdNr);
            Assert.Null(history.GetLastHistoryItem("Berg", "GIRO"));
            Assert.Equal(4, history.GetByLfdNrAndAlias(4, "GIRO").LfdNr);
            // Record 4 exists, but not under FEST, so the combined lookup yields null.
            Assert.Null(history.GetByLfdNrAndAlias(4, "FEST"));

            Assert.True(history.Delete(history.GetByPK(3)));
            Assert.Null(history.GetByPK(3));
            // Once record 3 is deleted, the latest due date falls back to record 4's.
            Assert.Equal(new DateTime(2024, 3, 20), history.GetMostRecentHistoryOrder());
        }

        [Fact]
        public void JobsService_KeepsJobsByNumber()
        {
            var jobs = Get<IJobsService>();
            Assert.True(jobs.Update(new Jobs { JobNr = 12, Alias = "GIRO" }));
            Assert.True(jobs.Update(new Jobs { JobNr = 3, Alias = "FEST" }));
            // This reuses job number 12, so the alias is overwritten. The listing sorts
            // numerically, putting 3 before 12.
            Assert.True(jobs.Update(new Jobs { JobNr = 12, Alias = "USD" }));

            Assert.Equal(new[] { "3 FEST", "12 USD" }, jobs.GetAll().Select(j => j.JobNr + " " + j.Alias));
            Assert.Null(jobs.GetByPK(4));
            Assert.False(jobs.Delete(new Jobs { JobNr = 4 }));
        }

        [Fact]
        public void RequestToPayRequestService_NumbersIncomingRequests_AndFollowsTheirStatusCommands()
        {
            var requests = Get<IRequestToPayRequestService>();
            var first = new RequestToPayRequest { AAlias = "GIRO", ZAlias = "SHOP", Zahldat = new DateTime(2024, 5, 1), E2E_Ref = "E1" };
            // The RTPREQCRT command with a record stores it as a new request. The test expects
            // number 1 and status RECEIVED.
            Assert.True(requests.UpdateStatus("RTPREQCRT", first));
            // LfdNr is left unset, and the service assigns the next number, 2.
            Assert.True(requests.Update(new RequestToPayRequest { AAlias = "FEST", ZAlias = "shop", Zahldat = new DateTime(2024, 6, 1), E2E_Ref = "E2" }));

            Assert.Equal(new long[] { 1, 2 }, requests.GetAll().Select(r => r.LfdNr));
            Assert.Equal(RequestToPayRequestStatus.RECEIVED.ToString(), requests.GetByPK(1).Status);
            // Commands are text with colon-separated parts. JOBRSPCRT with job 7 moves request 1
            // to RESPJOBREADY.
            Assert.True(requests.UpdateStatus("JOBRSPCRT:7", requests.GetByPK(1)));
            Assert.Equal(RequestToPayRequestStatus.RESPJOBREADY.ToString(), requests.GetByPK(1).Status);
            // This command carries no record and finds its requests through the job number.
            // Afterwards request 1's job number is expected to be 0.
            Assert.True(requests.UpdateStatus("JOBRSPSND:7"));
            Assert.Equal(0, requests.GetByPK(1).JobNr);
            // The parts after PAYORDCRT name the request (RTPREQ 1) and the created order number
            // (55), which the request then carries along with status ORDERCREATED.
            Assert.True(requests.UpdateStatus("PAYORDCRT:RTPREQ:1:55"));
            Assert.Equal(55, requests.GetByPK(1).OrderNr);
            Assert.Equal(RequestToPayRequestStatus.ORDERCREATED.ToString(), requests.GetByPK(1).Status);
            // No request 9 exists, so the command reports false.
            Assert.False(requests.UpdateStatus("PAYORDCRT:RTPREQ:9:55"));

            // Only request 1's payment date falls inside the range. The empty third argument adds
            // no further limit.
            Assert.Equal(new long[] { 1 }, requests.Filter(new DateTime(2024, 4, 1), new DateTime(2024, 5, 31), "").Select(r => r.LfdNr));
            // A request is found by its end-to-end reference alone.
            Assert.Equal(2, requests.CheckOrder(new RequestToPayRequest { E2E_Ref = "E2" }).LfdNr);
            Assert.True(requests.ChangeIdName("SHOP", "LADEN"));
            // Request 2 was stored with the lower-case alias "shop" and is still renamed, so the
            // test expects the rename to ignore case.
            Assert.Equal(new long[] { 1, 2 }, requests.GetByRequesterAlias("LADEN").Select(r => r.LfdNr));
            Assert.True(requests.Delete(requests.GetByPK(2)));
            Assert.Null(requests.GetByPK(2));
        }

        [Fact]
        public void RequestToPayRequestService_IgnoresAnUnknownCommandAndOneWithoutAJobNumber()
        {
            var requests = Get<IRequestToPayRequestService>();
            Assert.True(requests.Update(new RequestToPayRequest { AAlias = "GIRO", OrderNr = 55, Status = RequestToPayRequestStatus.ORDERCREATED.ToString() }));
            // An unknown command returns false and stores nothing.
            Assert.False(requests.UpdateStatus("RTPREQNEW", new RequestToPayRequest { AAlias = "FEST" }));
            // A job command with an empty job number also returns false.
            Assert.False(requests.UpdateStatus("JOBDELORD:"));
            // The seeded request is unchanged, and it is still the only one.
            Assert.Equal(new long[] { 55 }, requests.GetAll().Select(r => r.OrderNr));
        }

        [Fact]
        public void RequestToPayService_MarksAJobsRequestsSent()
        {
            var rtps = Get<IRequestToPayService>();
            Assert.True(rtps.Update(new RequestToPay { LfdNr = 2, AAlias = "GIRO", ZAlias = "KUNDE", JobNr = 5, Status = RequestToPayStatus.ORDERCREATED.ToString(), OrderId = "O2" }));
            Assert.True(rtps.Update(new RequestToPay { LfdNr = 1, AAlias = "GIRO", ZAlias = "KUNDE", JobNr = 5, Status = RequestToPayStatus.ORDERCREATED.ToString(), OrderId = "O1" }));
            Assert.True(rtps.Update(new RequestToPay { LfdNr = 3, AAlias = "FEST", ZAlias = "ANDERE", Status = RequestToPayStatus.PAID.ToString(), OrderId = "O3" }));

            // The records were inserted as 2, 1, 3. The lookup returns the KUNDE records sorted by
            // number.
            Assert.Equal(new long[] { 1, 2 }, rtps.GetByZAlias("KUNDE").Select(r => r.LfdNr));
            // Only records in status ORDERCREATED count as created orders, so record 3, which is
            // PAID, is left out.
            Assert.Equal(new long[] { 1, 2 }, rtps.GetAllCreatedOrders().Select(r => r.LfdNr));
            // Every request of job 5 is moved to SENT, which empties the created-orders list.
            Assert.True(rtps.SetOrderStatusSent(5));
            Assert.Empty(rtps.GetAllCreatedOrders());
            Assert.All(rtps.GetByAlias("GIRO"), r => Assert.Equal(RequestToPayStatus.SENT.ToString(), r.Status));
            // getOrderById matches on OrderId, not on LfdNr.
            Assert.Equal(3, rtps.getOrderById("O3").LfdNr);
            Assert.Null(rtps.getOrderById("O9"));
            Assert.True(rtps.Delete(rtps.getOrderById("O3")));
            // Record 3 has just been deleted, so deleting it again returns false.
            Assert.False(rtps.Delete(new RequestToPay { LfdNr = 3 }));
        }
    }
}
