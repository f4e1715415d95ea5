/*
 * Stores foreign customers in database table 80000, mapping fields 80000 to 80009 to
 * ForeignCustomer properties in FromCursor and ToCursor, with keyed lookups by EmpId through index
 * 1. CanDelete asks IForeignCustomerAccountsService for the customer's accounts and
 * IForeignOrdersService for all orders to check whether an order still uses one of those accounts.
 * DeleteCustomer removes the accounts before the customer row. Each database method opens its own
 * cursor, so no state is kept between calls.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Services.Database;
using System.Threading;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IForeignCustomerService), IoCInstantiationType.PerDependency)]
    public class ForeignCustomerService : Service, IForeignCustomerService
    {
        private IForeignCustomerAccountsService customerAccountService;
        private IForeignOrdersService foreignOrdersService;

        public ForeignCustomerService(IForeignCustomerAccountsService customerAccountService,
            IForeignOrdersService foreignOrdersService)
        {
            this.customerAccountService = customerAccountService;
            this.foreignOrdersService = foreignOrdersService;
        }

        /// <summary>
        /// Index keys over field 80000 (indexes 0 and 1) and over 80001 then 80000 (index 2); the
        /// store values follow the same field order, and lookups here use index 1.
        /// </summary>
        public class IdxEmp0 : Index
        {
            public IdxEmp0(string empid) : base(0, 80000)
            {
                StoreValues(empid);
            }
        }
        public class IdxEmp1 : Index
        {
            public IdxEmp1(string empid) : base(1, 80000)
            {
                StoreValues(empid);
            }
        }
        public class IdxEmp2 : Index
        {
            public IdxEmp2(string empname, string empid) : base(2, 80001, 80000)
            {
                StoreValues(empname, empid);
            }
        }

        public IEnumerable<IForeignCustomer> GetCustomers() =>
           DatabaseConnector.OpenCursor(80000, 1, -1, 0, false, null, QueryOperator.Equal).Select(FromCursor);

        /// <summary>
        /// True only if no order uses any account found for the alias, an order matching when
        /// AufEmpId equals the account's BanId and AufLfdBan equals its BanLfdnr. With no accounts
        /// the result is true. GetAll is called once and its result is scanned again for each
        /// account.
        /// </summary>
        public bool CanDelete(string alias)
        {
            var cAccs = customerAccountService.GetAccountsByAlias(alias);
            var enthalten = false;
            var hbci_auftraege = foreignOrdersService.GetAll();
            foreach (var acc in cAccs)
            {
                if (hbci_auftraege.Any(x => (x.AufEmpId.Equals(acc.BanId) && x.AufLfdBan.Equals(acc.BanLfdnr))))
                {
                    enthalten = true;
                    break;
                }
            }
            return !enthalten;
        }

        public bool CanDelete(IForeignCustomer c)
        {
            return CanDelete(c.EmpId);
        }

        /// <summary>
        /// Deletes every account of the EmpId first, then the customer row. It does not call
        /// CanDelete, so callers decide that beforehand.
        /// </summary>
        public void DeleteCustomer(IForeignCustomer c)
        {
            var cAccs = customerAccountService.GetAccountsByAlias(c.EmpId);
            foreach (var cc in cAccs)
            {
                customerAccountService.Delete(cc);
            }
            Delete(c);
        }

        /// <summary>
        /// Looks up each id on one cursor of index 1 and maps it to field 80001, or to null when no
        /// row matches. For example, ["A","B"] with only A stored gives A mapped to its name and B
        /// to null. Repeated ids keep one entry, and a missing connection or table gives an empty
        /// dictionary.
        /// </summary>
        public IDictionary<string, string> GetCustomerNames(IEnumerable<string> customerIds, CancellationToken cancelToken = default)
        {
            var customerNames = new Dictionary<string, string>();
            using (var db = DatabaseConnector.Get())
            {
                using var t = db?.OpenTable(80000);
                if (t == null)
                    return customerNames;

                var c = t.OpenCursor(1);

                foreach (var id in customerIds)
                {
                    if (c.IdxEqual(new IdxEmp1(id)))
                    {
                        customerNames[id] = c.GetString(80001);
                    }
                    else
                    {
                        customerNames[id] = null;
                    }
                    // The cursor goes back to the top before the next lookup. Cancellation is
                    // checked after each id and throws OperationCanceledException, so partial
                    // results are not returned.
                    c.Top(0);
                    cancelToken.ThrowIfCancellationRequested();
                }
            }
            return customerNames;
        }

        protected int ident = 80000;
        public int Ident => ident;
        public IEnumerable<IForeignCustomer> GetAll(CancellationToken cancelToken = default) =>
            DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);
        /// <summary>
        /// Null when no row has this EmpId.
        /// </summary>
        public IForeignCustomer GetByPK(string empid) => DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxEmp1(empid)).Select(FromCursor).SingleOrDefault();
        public Boolean Delete(IForeignCustomer data)
        {
            // Only the first matching row is deleted; false is returned when no row has this
            // EmpId.
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxEmp1(data.EmpId)))
            {
                return c.Delete();
            }
            return false;
        }
        /// <summary>
        /// Overwrites the row for EmpId or, when none exists, writes through a cursor on index 1
        /// that is moved to the top and cleared first. Returns false when no connection or table is
        /// available.
        /// </summary>
        public Boolean Update(IForeignCustomer data)
        {
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxEmp1(data.EmpId)))
            {
                ToCursor(c, data);
                return c.Update();
            }
            using (var db = DatabaseConnector.Get())
            {
                using (var t = db?.OpenTable(ident))
                {
                    if (t == null)
                        return false;
                    var c = t.OpenCursor(1);
                    c.Top(0);
                    c.Clear();

                    ToCursor(c, data);
                    return c.Update();
                }
            }
        }

        public IForeignCustomer Create() => new ForeignCustomer();

        public IForeignCustomer FromCursor(ICursor c)
        {
            return new ForeignCustomer()
            {
                EmpId = c.GetString(80000),
                EmpName = c.GetString(80001),
                EmpAdr1 = c.GetString(80002),
                EmpAdr2 = c.GetString(80003),
                EmpAdr3 = c.GetString(80004),
                EmpCode = c.GetInt(80005),
                EmpWirt = c.GetString(80006),
                EmpFibu = c.GetString(80007),
                EmpGrp = c.GetInt(80008),
                EmpIso = c.GetString(80009)
            };
        }

        private void ToCursor(ICursor c, IForeignCustomer from)
        {
            c.SetString(80000, from.EmpId);
            c.SetString(80001, from.EmpName);
            c.SetString(80002, from.EmpAdr1);
            c.SetString(80003, from.EmpAdr2);
            c.SetString(80004, from.EmpAdr3);
            c.SetInt(80005, from.EmpCode);
            c.SetString(80006, from.EmpWirt);
            c.SetString(80007, from.EmpFibu);
            c.SetInt(80008, from.EmpGrp);
            c.SetString(80009, from.EmpIso);
        }
    }
}
