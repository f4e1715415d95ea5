/*
 * Reads, searches and maintains customer records in table 10000, whose index 1 keys on the alias
 * field. The six injected services serve only cross-table work. CanDelete asks four of them
 * whether any order or request still refers to an alias, and DeleteCustomer works through accounts
 * and positions before removing the customer. Lookups open their own connection per call.
 * GetCustomersStartingWith is an iterator that keeps its connection open until enumeration ends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    public class CustomerService : Service, ICustomerService
    {
        /// <summary>
        /// Table id behind Ident; methods here use either name for the same table.
        /// </summary>
        protected int ident = 10000;

        private readonly ICustomerAccountService customerAccountService;
        private readonly IPositionService positionService;
        private readonly IPaymentOrderService paymentOrderService;
        private readonly IImputedOrderService imputedOrderService;
        private readonly IRequestToPayRequestService requestToPayRequestService;
        private readonly IRequestToPayService requestToPayService;

        public CustomerService(ICustomerAccountService customerAccountService, IPositionService positionService,
            IPaymentOrderService paymentOrderService, IImputedOrderService imputedOrderService,
            IRequestToPayRequestService requestToPayRequestService, IRequestToPayService requestToPayService)
        {
            this.customerAccountService = customerAccountService;
            this.positionService = positionService;
            this.paymentOrderService = paymentOrderService;
            this.imputedOrderService = imputedOrderService;
            this.requestToPayRequestService = requestToPayRequestService;
            this.requestToPayService = requestToPayService;
        }

        /// <summary>
        /// In these index key classes the first argument is the index number and the rest are field
        /// ids. IdxKnd2 keys on name then alias, and IdxKnd3 keys on field 10014 (Gruppe in
        /// FromCursor) then alias.
        /// </summary>
        public class IdxKnd0 : Index
        {
            public IdxKnd0(string alias) : base(0, 10000) { StoreValues(alias); }
        }

        public class IdxKnd1 : Index
        {
            public IdxKnd1(string alias) : base(1, 10000) { StoreValues(alias); }
        }

        public class IdxKnd2 : Index
        {
            public IdxKnd2(string name, string alias) : base(2, 10001, 10000) { StoreValues(name, alias); }
        }

        public class IdxKnd3 : Index
        {
            public IdxKnd3(int gruppe, string alias) : base(3, 10014, 10000) { StoreValues(gruppe, alias); }
        }

        /// <summary>
        /// Builds an unsaved customer that carries only the alias; nothing is written until Update.
        /// </summary>
        public ICustomer GetNew(string alias)
        {
            return new Customer { Alias = alias };
        }

        /// <summary>
        /// The checks run in order and stop at the first service that reports a use, so later
        /// services are queried only while nothing has been found. Empty strings fill the other
        /// filter arguments of the two order lookups.
        /// </summary>
        public bool CanDelete(string alias)
        {
            bool used = paymentOrderService.GetByCustomerAccountPosition(alias, "", "", "", "", "").Any();
            if (!used)
                used = imputedOrderService.GetByCustomerAccountPosition(alias, "", "", "", "", "").Any();
            if (!used)
                used = requestToPayRequestService.GetByRequesterAlias(alias).Any();
            if (!used)
                used = requestToPayService.GetByZAlias(alias).Any();

            return !used;
        }

        /// <summary>
        /// For each account of the customer, removes its positions and then the account, and
        /// finally the customer itself; each flag switches off one level on its own. It does no
        /// reference check itself. With delAccount false and delPosition true, the accounts remain
        /// without their positions.
        /// </summary>
        public void DeleteCustomer(ICustomer c, bool delCustomer = true, bool delAccount = true, bool delPosition = true)
        {
            var accounts = customerAccountService.GetAccountsByAlias(c.Alias);
            foreach (var acc in accounts)
            {
                if (delPosition)
                {
                    var positions = positionService.GetPositionsByAliasAndAccount(acc.Alias, acc.BLZ, acc.KtoNr, acc.IBAN);
                    foreach (var pos in positions)
                    {
                        positionService.Delete(pos);
                    }
                }
                if (delAccount)
                {
                    customerAccountService.Delete(acc);
                }
            }
            if (delCustomer)
            {
                Delete(c);
            }
        }

        /// <summary>
        /// Maps each id to the name field, or to null when no customer has that alias. Returns an
        /// empty dictionary if the table cannot be opened; duplicate ids share one entry.
        /// </summary>
        public IDictionary<string, string> GetCustomerNames(IEnumerable<string> customerIds, CancellationToken cancelToken = default(CancellationToken))
        {
            IDictionary<string, string> result = new Dictionary<string, string>();
            using (var db = DatabaseConnector.Get())
            using (var ktable = db?.OpenTable(Ident))
            {
                if (ktable == null) return result;
                var kcursor = ktable.OpenCursor(1);

                foreach (var kndNr in customerIds)
                {
                    if (kcursor.IdxEqual(new IdxKnd1(kndNr)))
                    {
                        result[kndNr] = kcursor.GetString(10001);
                    }
                    else
                    {
                        result[kndNr] = null;
                    }

                    // The cursor goes back to Top after each lookup, so the next IdxEqual starts
                    // from the same position.
                    kcursor.Top();

                    cancelToken.ThrowIfCancellationRequested();
                }
            }

            return result;
        }

        /// <summary>
        /// Runs lazily: the connection opens on the first MoveNext and stays open until enumeration
        /// ends or the enumerator is disposed, and a null query throws only then. It seeks the
        /// first key at or after query and yields records while the chosen field, lowercased,
        /// starts with the lowercased query. For "ab" over "abc", "abd" and "bcd" it yields the
        /// first two and stops at "bcd". Search types other than Alias and Name yield nothing.
        /// </summary>
        public IEnumerable<ICustomer> GetCustomersStartingWith(string query, CustomerSearchType type, CancellationToken cancelToken = default(CancellationToken))
        {
            string querylower = query.ToLower();
            using (var db = DatabaseConnector.Get())
            using (var ktable = db?.OpenTable(Ident))
            {
                if (ktable == null) yield break;
                var kcursor = ktable.OpenCursor(1);

                if ((type == CustomerSearchType.Alias ? kcursor.IdxGreaterOrEqual(new IdxKnd1(query)) :
                        type == CustomerSearchType.Name ? kcursor.IdxGreaterOrEqual(new IdxKnd2(query, string.Empty)) : false))
                {
                    do
                    {
                        if ((type == CustomerSearchType.Alias ? kcursor.GetString(10000) :
                                type == CustomerSearchType.Name ? kcursor.GetString(10001) : string.Empty).ToLower().StartsWith(querylower))
                        {
                            yield return FromCursor(kcursor);
                        }
                        else
                        {
                            // The first non-matching record ends the sequence; this relies on
                            // index order keeping all prefix matches together.
                            yield break;
                        }

                        cancelToken.ThrowIfCancellationRequested();
                    } while (kcursor.Next());
                }
            }
        }

        /// <summary>
        /// Unlike the prefix search, this scans every row, so it finds matches anywhere in the
        /// field. The query is lowercased at call time, so a null query throws at once, while rows
        /// are read only as the result is enumerated.
        /// </summary>
        public IEnumerable<ICustomer> GetCustomersContaining(string query, CustomerSearchType type, CancellationToken cancelToken = default(CancellationToken))
        {
            string loweredQuery = query.ToLower();
            return DatabaseConnector.OpenCursor(ident, cancelToken).Where(x =>
#pragma warning disable IDE0066 // Switch-Anweisung in einen Switch-Ausdruck konvertieren
            {
                switch (type)
                {
                    case CustomerSearchType.Alias: return x.GetString(10000).ToLower().Contains(loweredQuery);
                    case CustomerSearchType.Name: return x.GetString(10001).ToLower().Contains(loweredQuery);
                    default: return false;
                }
            }
#pragma warning restore IDE0066 // Switch-Anweisung in einen Switch-Ausdruck konvertieren
            ).Select(FromCursor);
        }

        /// <summary>
        /// Seeks the alias on index 1 and scans forward over records with that alias. It returns
        /// the first whose name equals name exactly, case-sensitive, or null when the alias is
        /// missing or no name matches.
        /// </summary>
        public ICustomer GetFirstByAliasAndName(string alias, string name)
        {
            using (var db = DatabaseConnector.Get())
            using (var ktable = db?.OpenTable(Ident))
            {
                if (ktable == null) return null;
                var kcursor = ktable.OpenCursor(1);

                if (kcursor.IdxEqual(new IdxKnd1(alias)))
                {
                    do // there are accounts for the customer
                    {
                        if (kcursor.GetString(10000) != alias) return null; // other account
                        if (kcursor.GetString(10001) == name) return FromCursor(kcursor);
                    } while (kcursor.Next());
                }
                return null;
            }
        }

        public int Ident => ident;

        public IEnumerable<ICustomer> GetAll(CancellationToken cancelToken = default(CancellationToken))
        {
            return DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);
        }

        public ICustomer GetByPK(string alias)
        {
            // The count: 1 argument limits the read to one row; SingleOrDefault then gives that
            // customer or null.
            return DatabaseConnector.OpenCursor(ident, IndexNumber: 1, whereVariables: new IdxKnd1(alias), count: 1).Select(FromCursor).SingleOrDefault();
        }

        public bool Delete(ICustomer data)
        {
            // Deletes only the first row with this alias and returns false when there is none.
            foreach (var cursor in DatabaseConnector.OpenCursor(ident, IndexNumber: 1, whereVariables: new IdxKnd1(data.Alias)))
            {
                return cursor.Delete();
            }

            return false;
        }

        public bool Update(ICustomer data)
        {
            // Overwrites the row with the same alias if one exists. Otherwise the block below
            // inserts through a fresh cursor, moved to Top and cleared before the fields are set
            // and Update saves it.
            foreach (var cursor in DatabaseConnector.OpenCursor(ident, IndexNumber: 1, whereVariables: new IdxKnd1(data.Alias)))
            {
                ToCursor(cursor, data);
                return cursor.Update();
            }

            using (var db = DatabaseConnector.Get())
            using (var tbl = db?.OpenTable(ident))
            {
                if (tbl == null) return false;
                var cursor = tbl.OpenCursor(1);
                cursor.Top();
                cursor.Clear();

                ToCursor(cursor, data);
                return cursor.Update();
            }
        }

        public ICustomer Create()
        {
            return new Customer();
        }

        /// <summary>
        /// These field ids must stay in step with ToCursor and with the index key fields: 10000 for
        /// alias, 10001 for name, 10014 for the group key.
        /// </summary>
        public ICustomer FromCursor(ICursor c)
        {
            return new Customer
            {
                Alias = c.GetString(10000),
                Name = c.GetString(10001),
                Zusatz = c.GetString(10002),
                Addr1 = c.GetString(10003),
                Addr2 = c.GetString(10004),
                Kndnr = c.GetString(10005),
                Fibu = c.GetString(10006),
                StKnd = c.GetBool(10007),
                LS = c.GetBool(10008),
                Skonto = c.GetDecimal(10009),
                Zweck = c.GetString(10010),
                Zweck2 = c.GetString(10011),
                Zweck3 = c.GetString(10012),
                Zweck4 = c.GetString(10013),
                Gruppe = c.GetInt(10014),
                Kategorie = c.GetString(10015),
                UKategorie = c.GetString(10016),
                ZahlgsZiel = c.GetInt(10017),
                Referenz = c.GetString(10018)
            };
        }

        /// <summary>
        /// Writes all nineteen fields, alias included, so Update rewrites the full record.
        /// </summary>
        private void ToCursor(ICursor c, ICustomer from)
        {
            c.SetString(10000, from.Alias);
            c.SetString(10001, from.Name);
            c.SetString(10002, from.Zusatz);
            c.SetString(10003, from.Addr1);
            c.SetString(10004, from.Addr2);
            c.SetString(10005, from.Kndnr);
            c.SetString(10006, from.Fibu);
            c.SetBool(10007, from.StKnd);
            c.SetBool(10008, from.LS);
            c.SetDecimal(10009, from.Skonto);
            c.SetString(10010, from.Zweck);
            c.SetString(10011, from.Zweck2);
            c.SetString(10012, from.Zweck3);
            c.SetString(10013, from.Zweck4);
            c.SetInt(10014, from.Gruppe);
            c.SetString(10015, from.Kategorie);
            c.SetString(10016, from.UKategorie);
            c.SetInt(10017, from.ZahlgsZiel);
            c.SetString(10018, from.Referenz);
        }
    }
}
