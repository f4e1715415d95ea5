/*
 * Manages rows of table 81000 keyed by BanId and BanLfdnr, mapping them to ForeignCustomerAccounts
 * objects through FromCursor and ToCursor. Lookups, deletes and updates use an exact key match on
 * index 1. GetAccountsByAlias walks that index from the first entry at or after an alias and stops
 * once BanId changes. The CanDelete overloads consult ForeignOrdersService and allow a delete only
 * when no order points at the account. GetNew and GetNewByIban fill a fresh object without storing
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IForeignCustomerAccountsService))]
    public class ForeignCustomerAccountsService : Service, IForeignCustomerAccountsService
    {
        protected int ident = 81000;

        public IForeignCustomerAccounts GetByCategory()
        {
            return null;
        }

        public IEnumerable<IForeignCustomerAccounts> GetAccountsByAlias(string alias, CancellationToken cancelToken = default)
        {
            // These using declarations sit inside an iterator, so the database and table stay open
            // until the caller finishes enumerating or disposes the enumerator.
            using var db = DatabaseConnector.Get();
            using var table = db?.OpenTable(81000);
            if (table == null)
                yield break;

            var c = table.OpenCursor(CursorType.Dynamic);
            // IdxBan5 is built from the alias alone, with BanLfdnr null, so the seek lands on the
            // first index-1 entry whose BanId is at or after alias. If no entry is found, the
            // sequence is empty.
            var found = c.IdxGreaterOrEqual(new IdxBan5(alias));
            if (!found) { yield break;}

            do
            {
                var current = FromCursor(c);
                // The walk relies on rows with the same BanId following each other in index 1. The
                // first row with a different BanId ends it, and that also covers a seek that
                // landed past the alias.
                if (current.BanId != alias) { break; }

                yield return current;

                found = c.Next();
                // Cancellation is checked only after a row has been yielded and the cursor has
                // advanced. A token cancelled before the call therefore still lets the first
                // matching row through.
                cancelToken.ThrowIfCancellationRequested();
            } while (found);

        }

        public int Ident => ident;

        public IEnumerable<IForeignCustomerAccounts> GetAll(CancellationToken cancelToken = default)
        {
            return DatabaseConnector.OpenCursor(ident, cancelToken)
                .Select(FromCursor);
        }

        public IForeignCustomerAccounts GetByPK(string banid, int banlfdnr)
        {
            return DatabaseConnector.OpenCursor(ident, CursorType.Dynamic, 1, 0, false, new IdxBan1(banid, banlfdnr), QueryOperator.Equal)
                .Select(FromCursor)
                .SingleOrDefault();
        }

        public bool Delete(IForeignCustomerAccounts data)
        {
            foreach (var c in DatabaseConnector.OpenCursor(ident, CursorType.Dynamic, 1, 0, false, new IdxBan1(data.BanId, data.BanLfdnr), QueryOperator.Equal))
            {
                return c.Delete();
            }

            return false;
        }

        public bool Update(IForeignCustomerAccounts data)
        {
            // This overwrites at most the first row with this BanId and BanLfdnr. When no such row
            // exists, the code below opens the table and writes through a cleared cursor,
            // returning false if no table can be opened.
            foreach (var c in DatabaseConnector.OpenCursor(ident, CursorType.Dynamic, 1, 0, false, new IdxBan1(data.BanId, data.BanLfdnr), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }

            using var db = DatabaseConnector.Get();
            using var table = db?.OpenTable(ident);
            if (table == null) return false;
            ICursor c2 = table.OpenCursor(CursorType.Dynamic);
            c2.Top(0);
            c2.Clear();
            ToCursor(c2, data);
            return c2.Update();
        }

        public IForeignCustomerAccounts Create()
        {
            return new ForeignCustomerAccounts();
        }

        /// <summary>
        /// Only BanId, BanKonto and BanLzb are set; everything else, including BanLfdnr, keeps what
        /// Create gives. Nothing is stored until Update runs. ktoNr is stored as decimal text, so
        /// 12345 becomes "12345".
        /// </summary>
        public IForeignCustomerAccounts GetNew(string alias, int ktoNr, int blz)
        {
            var result = Create();

            result.BanId = alias;
            result.BanKonto = ktoNr.ToString();
            result.BanLzb = blz;

            return result;
        }

        public IForeignCustomerAccounts GetNewByIban(string alias, string iban)
        {
            var result = Create();

            result.BanId = alias;
            result.BanIBAN = iban;

            return result;
        }

        /// <summary>
        /// An account can be deleted only when no foreign order refers to it by BanId and BanLfdnr,
        /// the rule ForeignCustomerService.CanDelete applies to all accounts of a payee.
        /// </summary>
        public bool CanDelete(IForeignCustomerAccounts acc)
        {
            // Any stops at the first order that points at this account, so the whole order table
            // is read only when the account is unused.
            return !new ForeignOrdersService().GetAll().Any(x => x.AufEmpId == acc.BanId && x.AufLfdBan == acc.BanLfdnr);
        }

        public bool CanDelete(string alias, int blz, long ktonr, string iban)
        {
            // BanKonto is parsed before it is compared with ktonr; text that does not parse counts
            // as 0, and "0012345" matches 12345. The IBAN must match exactly. All returns true
            // when no account of the alias matches, so an unknown combination counts as deletable.
            return GetAccountsByAlias(alias)
                .Where(x => x.BanLzb == blz && (long.TryParse(x.BanKonto, out var konto) ? konto : 0) == ktonr && x.BanIBAN == iban)
                .All(CanDelete);
        }

        /// <summary>
        /// Foreign accounts have no positions, so only the account row is removed.
        /// </summary>
        public void DeleteCustomerAccount(IForeignCustomerAccounts acc)
        {
            Delete(acc);
        }

        public IForeignCustomerAccounts FromCursor(ICursor c)
        {
            // Field ids run 81000 to 81022, in step with ToCursor, and each is read with the
            // getter for its property type. A field added here but not in ToCursor is lost when
            // the object is written back.
            return new ForeignCustomerAccounts
            {
                BanId = c.GetString(81000),
                BanLfdnr = c.GetInt(81001),
                BanKonto = c.GetString(81002),
                BanSwift = c.GetString(81003),
                BanVer = c.GetString(81004),
                BanName = c.GetString(81005),
                BanAdr1 = c.GetString(81006),
                BanAdr2 = c.GetString(81007),
                BanAdr3 = c.GetString(81008),
                BanCode = c.GetInt(81009),
                BanWae = c.GetString(81010),
                BanLzb = c.GetInt(81011),
                BanLeit = c.GetString(81012),
                BanIBAN = c.GetString(81013),
                BanLC = c.GetString(81014),
                BanTipa = c.GetBool(81015),
                BanIso = c.GetString(81016),
                BanAdr2Tip = c.GetString(81017),
                BanAdr3Tip = c.GetString(81018),
                BanAdr4Tip = c.GetString(81019),
                BanAdr5Tip = c.GetString(81020),
                BanInfo = c.GetString(81021),
                BanMonaco = c.GetBool(81022),
            };
        }

        private void ToCursor(ICursor c, IForeignCustomerAccounts from)
        {
            c.SetString(81000, from.BanId);
            c.SetInt(81001, from.BanLfdnr);
            c.SetString(81002, from.BanKonto);
            c.SetString(81003, from.BanSwift);
            c.SetString(81004, from.BanVer);
            c.SetString(81005, from.BanName);
            c.SetString(81006, from.BanAdr1);
            c.SetString(81007, from.BanAdr2);
            c.SetString(81008, from.BanAdr3);
            c.SetInt(81009, from.BanCode);
            c.SetString(81010, from.BanWae);
            c.SetInt(81011, from.BanLzb);
            c.SetString(81012, from.BanLeit);
            c.SetString(81013, from.BanIBAN);
            c.SetString(81014, from.BanLC);
            c.SetBool(81015, from.BanTipa);
            c.SetString(81016, from.BanIso);
            c.SetString(81017, from.BanAdr2Tip);
            c.SetString(81018, from.BanAdr3Tip);
            c.SetString(81019, from.BanAdr4Tip);
            c.SetString(81020, from.BanAdr5Tip);
            c.SetString(81021, from.BanInfo);
            c.SetBool(81022, from.BanMonaco);
        }

        public class IdxBan5: Index
        {
            /// <summary>
            /// IdxBan5 uses index 1 and the same fields as IdxBan1, but BanLfdnr may be omitted,
            /// which allows the seek by BanId alone in GetAccountsByAlias.
            /// </summary>
            public IdxBan5(string banid, int? banlfdnr = default): base(1, new[] {81000, 81001}) {StoreValues(banid, banlfdnr);}
        }

        public class IdxBan0: Index
        {
            public IdxBan0(string banid, int banlfdnr): base(0, new[] {81000, 81001}) {StoreValues(banid, banlfdnr);}
        }

        public class IdxBan1: Index
        {
            public IdxBan1(string banid, int banlfdnr): base(1, new[] {81000, 81001}) {StoreValues(banid, banlfdnr);}
        }

        public class IdxBan2: Index
        {
            public IdxBan2(string banswift, string baniban, string banid, int banlfdnr): base(2, new[] {81003, 81013, 81000, 81001}) {StoreValues(banswift, baniban, banid, banlfdnr);}
        }
    }
}
