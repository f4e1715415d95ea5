/*
 * Reads and writes bank records keyed by BLZ through DatabaseConnector cursors, mapping each row
 * to a Bank with FromCursor and back with ToCursor. Every key lookup positions a cursor through
 * IdxBnk1. Most operations exist twice: one form opens its own connection from ident, and the
 * other works inside a caller's IDbContext. Update overwrites the matching row, or writes through
 * a cleared cursor on the table when no row matches. The context-bound Update writes only after
 * dlg_pruef_ on the context window returns 1.
 */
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
    [IoCRegistration(typeof(IBankService))]
    public class BankService : Service, IBankService
    {
        /// <summary>
        /// Only the overloads without a context pass this value as the table. The context overloads
        /// pass the literal 15000, so changing this field alone does not move them.
        /// </summary>
        protected int ident = 15000;
        /// <summary>
        /// Index keys are built from a BLZ, or from Ort and BLZ for IdxBnk2. Every lookup in this
        /// class uses IdxBnk1.
        /// </summary>
        public class IdxBnk0 : Index { public IdxBnk0(int blz) : base(0, 15000) { StoreValues(blz); } }
        public class IdxBnk1 : Index { public IdxBnk1(int blz) : base(1, 15000) { StoreValues(blz); } }
        public class IdxBnk2 : Index { public IdxBnk2(string ort, int blz) : base(2, 15002, 15000) { StoreValues(ort, blz); } }

        public int Ident { get => ident; }
        public IEnumerable<IBank> GetAll(CancellationToken cancelToken = default)
        => DatabaseConnector.OpenCursor(ident, cancelToken: cancelToken).Select(FromCursor);

        public IBank GetByPK(int blz)
        => DatabaseConnector.OpenCursor(ident, 1, 1, 0, false,
        idx: new IdxBnk1(blz))
        .Select(FromCursor)
        .SingleOrDefault();

        public bool Delete(IBank data)
        {
            // Only the first row the cursor yields is deleted. With no row for the BLZ, the loop
            // body never runs and the method returns false.
            foreach (var cursor in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxBnk1(data.BLZ)))
            {
                return cursor.Delete();
            }
            return false;
        }

        public bool Update(IBank data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxBnk1(data.BLZ)))
            {
                ToCursor(cursor, data);
                return cursor.Update();
            }
            // This fallback is reached only when no row matches data.BLZ. It returns false if the
            // connection or the table cannot be opened.
            using (var dbc = DatabaseConnector.Get())
            using (var t = dbc?.OpenTable(ident))
            {
                if (t == null) return false;

                var c = t.OpenCursor(1);
                c.Top(0);
                c.Clear();
                ToCursor(c, data);
                return c.Update();
            }
        }
        public IBank Create() => new Bank();

        public IBank FromCursor(ICursor c)
      => new Bank
      {
          BLZ = c.GetInt(15000),
          Name = c.GetString(15001),
          Ort = c.GetString(15002),
          PZV = c.GetString(15003),
          BIC = c.GetString(15004),
      };

        private void ToCursor(ICursor c, IBank from)
        {
            c.SetInt(15000, from.BLZ);
            c.SetString(15001, from.Name);
            c.SetString(15002, from.Ort);
            c.SetString(15003, from.PZV);
            c.SetString(15004, from.BIC);
        }
        public string GetBankName(int blz, string defaultName = null)
        {
            var bank = GetByPK(blz);
            // The name falls back in order: the stored name, then defaultName, then generated
            // text. For example, BLZ 12345678 with no record and no default gives "Bank mit
            // Bankleitzahl 12345678". A record whose Name is null also falls through.
            return bank?.Name ?? defaultName ?? ("Bank mit Bankleitzahl " + blz);
        }
        public IEnumerable<IBank> GetBanks(IDbContext ctx, int startIndex, int count)
        {
            // ToArray reads up to count rows from startIndex at once, where GetAll returns a lazy
            // sequence.
            return DatabaseConnector.OpenCursor(ctx,
             15000, 1, count, startIndex: startIndex).Select(x => FromCursor(x)).ToArray();
        }

        public IBank GetByPK(IDbContext ctx, int blz)
        => DatabaseConnector.OpenCursor(ctx as DbContext, 15000, 1, 1,
        idx: new IdxBnk1(blz))
        .Select(FromCursor)
        .SingleOrDefault();

        public IBank GetNew(int blz) => GetNew(null, blz);

        public IEnumerable<IBank> GetAll(IDbContext ctx, CancellationToken cancelToken = default) =>
        DatabaseConnector.OpenCursor(ctx, 15000, 1, -1, cancelToken: cancelToken)
        .Select(x => FromCursor(x));
        public IBank Create(IDbContext ctx) => new Bank();

        public bool Delete(IDbContext ctx, IBank data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(ctx as DbContext, 15000, 1, 1,
            idx: new IdxBnk1(data.BLZ)))
            {
                return cursor.Delete();
            }
            return false;
        }

        public bool Update(IDbContext ctx, IBank data)
        {
            var db = ctx as DbContext;
            var dbNat = new DatabaseNative.CDatabaseNative();
            // result starts at 1 so that the fallback below still runs when no row matches. If
            // dlg_pruef_ rejects the existing row, result stays non-1 and the method returns false
            // without writing.
            var result = 1;
            foreach (var c in DatabaseConnector.OpenCursor(db, 15000, 1, 1,
            idx: new IdxBnk1(data.BLZ)))
            {
                ToCursor(c, data);
                result = dbNat.dlg_pruef_(db.window);
                if (result == 1)
                {
                    return c.Update();
                }
            }
            if (result == 1)
            {
                using (var dbc = DatabaseConnector.Get(db))
                using (var t = dbc?.OpenTable(15000))
                {
                    if (t == null) return false;

                    var c = t.OpenCursor(1);
                    c.Top(0);
                    c.Clear();
                    ToCursor(c, data);
                    result = dbc.DbContext.dbNat.dlg_pruef_(dbc.DbContext.window);
                    if (result == 1)
                    {
                        return c.Update();
                    }
                }
            }
            return false;
        }
        public IBank GetByBlz(IDbContext ctx, int blz)
        {
            var data = DatabaseConnector.OpenCursor(ctx as DbContext, 15000, 1, 1,
            idx: new IdxBnk1(blz))
            .Select(FromCursor)
            .SingleOrDefault();
            // The record is returned only when its BLZ equals the requested one; otherwise the
            // method returns null.
            if (data != null && object.Equals(data.BLZ, blz))
            {
                return data;
            }
            return null;
        }

        public IBank GetNew(IDbContext ctx,  int blz) => new Bank { BLZ = blz };

        public IEnumerable<IBank> GetBanks(IEnumerable<int> blzs, CancellationToken cancelToken = default)
        {
            using (var db = DatabaseConnector.Get())
            using (var table = db?.OpenTable(Ident))
            {
                // The table opens when enumeration begins, not at the call. A null or empty blzs,
                // or a table that cannot be opened, yields nothing.
                if (table == null || blzs == null || !blzs.Any()) yield break;
                var c = table.OpenCursor(1);
                foreach (var blz in blzs)
                {

                    // Each BLZ is looked up separately and BLZs without a row are skipped. Results
                    // follow the input order, and a repeated BLZ yields its bank again.
                    if (c.IdxEqual(new IdxBnk1(blz)) && c.GetInt(15000) == blz)
                    {
                        yield return FromCursor(c);
                    }
                    // Top(0) resets the cursor before the next lookup, and cancellation is checked
                    // after each BLZ.
                    c.Top(0);
                    cancelToken.ThrowIfCancellationRequested();
                }
            }
        }
    }
}
