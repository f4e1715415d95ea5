/*
 * Loads and stores foreign order groups keyed by Nr, with IdxAgrp1 positioning a cursor on the
 * group number. FromCursor and ToCursor map twelve fields between a cursor row and a
 * ForeignOrderGroup. Each operation has a context-bound and a standalone form. Update overwrites
 * the matching row or, when none exists, writes through a cleared cursor on the table. The
 * context-bound form writes only after dlg_pruef_ on the context window returns 1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IForeignOrderGroupService))]
    public class ForeignOrderGroupService : Service, IForeignOrderGroupService
    {
        /// <summary>
        /// Only the standalone overloads use this value as the table; the context overloads pass
        /// 85000 directly.
        /// </summary>
        protected int ident = 85000;
        public class IdxAgrp0 : Index { public IdxAgrp0(int nr) : base(0, 85000) { StoreValues(nr); } }
        public class IdxAgrp1 : Index { public IdxAgrp1(int nr) : base(1, 85000) { StoreValues(nr); } }

        public IForeignOrderGroup GetByPK(IDbContext ctx,  int nr)
        {
            return DatabaseConnector.OpenCursor(ctx as DbContext, 85000, 1, 1, idx: new IdxAgrp1(nr))
            .Select(FromCursor)
            .SingleOrDefault();
    }
        /// <summary>
        /// GetNew delegates with a null context, and the context form ignores ctx. The group
        /// returned has only Nr set and is not written.
        /// </summary>
        public IForeignOrderGroup GetNew( int nr) => GetNew(null, nr);

        public IEnumerable<IForeignOrderGroup> GetAll(IDbContext ctx, CancellationToken cancelToken = default) =>
        DatabaseConnector.OpenCursor(ctx as DbContext, 85000, 1, -1, cancelToken: cancelToken)
        .Select(FromCursor);
        public IForeignOrderGroup Create( IDbContext ctx) => new ForeignOrderGroup();

        public bool Delete(IDbContext ctx, IForeignOrderGroup data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(ctx as DbContext, 85000, 1, 1,
            idx: new IdxAgrp1(data.Nr)))
            {
                // Only the first row found for data.Nr is deleted. The method returns false when
                // the group does not exist.
                return cursor.Delete();
            }
            return false;
        }
        

        public bool Update(IDbContext ctx, IForeignOrderGroup data)
        {
            var db = ctx as DbContext;
            var dbNat = new DatabaseNative.CDatabaseNative();
            // result is initialised to 1 so that a missing row still reaches the fallback. If
            // dlg_pruef_ returns anything else for an existing row, nothing is written and false
            // is returned.
            var result = 1;
            foreach (var c in DatabaseConnector.OpenCursor(db, 85000, 1, 1,
            idx: new IdxAgrp1(data.Nr)))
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
                using (var t = dbc?.OpenTable(85000))
                {
                    // Without a connection or a table, the fallback cannot write and returns
                    // false.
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
        public IForeignOrderGroup GetByNr(IDbContext ctx, int nr)
        {
            var data = DatabaseConnector.OpenCursor(ctx as DbContext, 85000, 1, 1,
            idx: new IdxAgrp1(nr))
            .Select(FromCursor)
            .SingleOrDefault();
            // A row whose Nr differs from the requested number is rejected, and null is returned.
            if (data != null && object.Equals(data.Nr, nr))
            {
                return data;
            }
            return null;
        }

        public IForeignOrderGroup GetNew(IDbContext ctx,  int nr) => new ForeignOrderGroup { Nr = nr };
        public int Ident { get => ident; }
        public IEnumerable<IForeignOrderGroup> GetAll(CancellationToken cancelToken = default)
        => DatabaseConnector.OpenCursor(ident, cancelToken: cancelToken).Select(FromCursor);

        public IForeignOrderGroup GetByPK(int nr)
        => DatabaseConnector.OpenCursor(ident, 1, 1, 0, false,
        idx: new IdxAgrp1(nr))
        .Select(FromCursor)
        .SingleOrDefault();

        public bool Delete(IForeignOrderGroup data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxAgrp1(data.Nr)))
            {
                return cursor.Delete();
            }
            return false;
        }

        public bool Update(IForeignOrderGroup data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxAgrp1(data.Nr)))
            {
                ToCursor(cursor, data);
                // The standalone form overwrites without any dlg_pruef_ check.
                return cursor.Update();
            }
            using (var dbc = DatabaseConnector.Get())
            using (var t = dbc?.OpenTable(ident))
            {
                if (t == null) return false;

                // No row had data.Nr, so Top(0) and Clear() prepare the cursor before the fields
                // are written.
                var c = t.OpenCursor(1);
                c.Top(0);
                c.Clear();
                ToCursor(c, data);
                return c.Update();
            }
        }
        public IForeignOrderGroup Create() => new ForeignOrderGroup();

        /// <summary>
        /// Reads fields 85000 to 85011 by number. ToCursor writes the same numbers, so a field
        /// added to one must also be added to the other for values to round-trip.
        /// </summary>
        public IForeignOrderGroup FromCursor(ICursor c)
      => new ForeignOrderGroup
      {
          Nr = c.GetInt(85000),
          Name = c.GetString(85001),
          Zweck1 = c.GetString(85002),
          Zweck2 = c.GetString(85003),
          Betrag = c.GetDecimal(85004),
          Beginn = c.GetDateTime(85005),
          Ende = c.GetDateTime(85006),
          Turnus = c.GetString(85007),
          Art = c.GetString(85008),
          Gebzul = c.GetString(85009),
          W1 = c.GetInt(85010),
          BelegNr = c.GetString(85011),
      };

        private void ToCursor(ICursor c, IForeignOrderGroup from)
        {
            c.SetInt(85000, from.Nr);
            c.SetString(85001, from.Name);
            c.SetString(85002, from.Zweck1);
            c.SetString(85003, from.Zweck2);
            c.SetDecimal(85004, from.Betrag);
            c.SetDateTime(85005, from.Beginn);
            c.SetDateTime(85006, from.Ende);
            c.SetString(85007, from.Turnus);
            c.SetString(85008, from.Art);
            c.SetString(85009, from.Gebzul);
            c.SetInt(85010, from.W1);
            c.SetString(85011, from.BelegNr);
        }
    }
}
