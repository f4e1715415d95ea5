/*
 * Lazily lists customer accounts for mass orders by walking three tables together. Customers are
 * read in alias order. For each customer the first account under that alias is found, and for
 * debits the first position matching that account's bank code, account number and IBAN must also
 * exist. The nested index classes build the composite seek keys. Because the method is an
 * iterator, the connection and tables stay open until enumeration ends or the enumerator is
 * disposed.
 */
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Models.PaymentOrder;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Services.PaymentOrder
{
    [IoCRegistration(typeof(IMassOrderService))]
    public class MassOrderService : Service, IMassOrderService
    {
        /// <summary>
        /// These services turn the row a cursor currently points at into model objects.
        /// </summary>
        private readonly ICustomerService customerService;
        private readonly ICustomerAccountService customerAccountService;
        private readonly IPositionService positionService;

        public MassOrderService(ICustomerService customerService, ICustomerAccountService customerAccountService, IPositionService positionService)
        {
            this.customerService = customerService;
            this.customerAccountService = customerAccountService;
            this.positionService = positionService;
        }

        public IEnumerable<IMassOrderCustomerAccount> GetMassOrderCustomerAccounts(bool forDebit, CancellationToken cancelToken = default)
        {
            // Nothing is opened until enumeration starts; if Get returns null, every table is null
            // through the null-conditional calls, so nothing is yielded.
            using (var db = Database.DatabaseConnector.Get())
            using (var custaccttable = db?.OpenTable(Const.K_TBL_CUSTOMER_ACCOUNT))
            using (var custtable = db?.OpenTable(Const.K_TBL_CUSTOMER))
            using (var postable = db?.OpenTable(Const.TBL_ECB_POSITION))
            {
                if (custaccttable == null || custtable == null || postable == null) yield break;

                var custacccursor = custaccttable.OpenCursor((int)Idx.X.KtoIdx);
                var custcursor = custtable.OpenCursor((int)Idx.X.AliasIdx);
                var poscursor = postable.OpenCursor((int)Idx.X.Mnd1Idx);

                // An empty customer or account table ends the run at once. The position table only
                // has to contain rows for debit runs, since credit runs never read it.
                if (!custcursor.Top()) yield break;
                if (!custacccursor.Top()) yield break;
                if (forDebit && !poscursor.Top()) yield break;

                do
                {
                    var alias = custcursor.GetString(Const.FLD_CUSTOMER_ALIAS);
                    // The seek pads the key after the alias with zeros and an empty IBAN, so it
                    // lands on the lowest account at or after this alias. The alias check rejects
                    // a landing on a later customer's account. As a result, at most one account is
                    // yielded per customer.
                    if (custacccursor.IdxGreaterOrEqual(new IdxKto2(alias, 0, 0, 0, string.Empty)) &&
                        custacccursor.GetString(Const.FLD_CUSTOMER_ACCOUNT_CUSTOMER_IDX) == alias)
                    {
                        if (forDebit)
                        {
                            var blz = custacccursor.GetInt(Const.FLD_CUSTOMER_ACCOUNT_BLZ);
                            var konto = custacccursor.GetLong(Const.FLD_CUSTOMER_ACCOUNT_KTONR);
                            var iban = custacccursor.GetString(Const.FLD_CUSTOMER_ACCOUNT_IBAN);

                            // The position seek follows the same pattern: an empty reference and
                            // DateTime.MinValue place the cursor on the earliest position for this
                            // account. All four key fields must match, otherwise the cursor sits
                            // on another account's position and the customer is skipped.
                            if (poscursor.IdxGreaterOrEqual(new IdxMnd1(alias, blz, konto, iban, string.Empty, DateTime.MinValue)) &&
                                alias == poscursor.GetString(Const.FLD_POSITION_ALIAS) &&
                                blz == poscursor.GetInt(Const.FLD_POSITION_BLZ) &&
                                konto == poscursor.GetLong(Const.FLD_POSITION_KTONR) &&
                                iban == poscursor.GetString(Const.FLD_POSITION_IBAN))
                            {
                                yield return new MassOrderCustomerAccount
                                {
                                    Customer = customerService.FromCursor(custcursor),
                                    CustomerAccount = customerAccountService.FromCursor(custacccursor),
                                    Position = positionService.FromCursor(poscursor),
                                };
                            }
                        }
                        else
                        {
                            yield return new MassOrderCustomerAccount
                            {
                                Customer = customerService.FromCursor(custcursor),
                                CustomerAccount = customerAccountService.FromCursor(custacccursor),
                            };
                        }
                    }

                    // Cancellation is checked once per customer, after any yield; the exception
                    // still disposes the cursors' tables and the connection through the using
                    // blocks.
                    cancelToken.ThrowIfCancellationRequested();
                } while (custcursor.Next());
            }
        }

        /// <summary>
        /// This seek key on the position index takes its values in the same order as the listed
        /// fields: alias, bank code, account number, IBAN, reference, date.
        /// </summary>
        public class IdxMnd1 : Index
        {
            public IdxMnd1(string alias, int blz, long ktonr, string iban, string referenz, DateTime datum) : base((int)Idx.X.Mnd1Idx,
                Const.FLD_POSITION_ALIAS,
                Const.FLD_POSITION_BLZ,
                Const.FLD_POSITION_KTONR,
                Const.FLD_POSITION_IBAN,
                Const.FLD_POSITION_REFERENZ,
                Const.FLD_POSITION_DATUM
            )
            {
                this.StoreValues(alias, blz, ktonr, iban, referenz, datum);
            }
        }

        /// <summary>
        /// This seek key on the customer-account index takes values ordered as customer alias,
        /// number, bank code, account number, IBAN.
        /// </summary>
        public class IdxKto2 : Index
        {
            public IdxKto2(string alias, int nr, int blz, long ktonr, string iban) : base((int)Idx.X.KtoIdx,
                Const.FLD_CUSTOMER_ACCOUNT_CUSTOMER_IDX,
                Const.FLD_CUSTOMER_ACCOUNT_NR,
                Const.FLD_CUSTOMER_ACCOUNT_BLZ,
                Const.FLD_CUSTOMER_ACCOUNT_KTONR,
                Const.FLD_CUSTOMER_ACCOUNT_IBAN
            )
            {
                this.StoreValues(alias, nr, blz, ktonr, iban);
            }
        }
    }
}
