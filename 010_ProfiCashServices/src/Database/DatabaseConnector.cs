using System;
using System.Collections.Generic;
using System.Threading;
using DatabaseNative;
using ProfiCash.Interfaces.Services.Database;

namespace ProfiCash.Services.Database
{
    /// <summary>
    /// A connection to the native database, in a context or in the default one. OpenCursor runs a
    /// query lazily: it yields one cursor, moved to the next record at each step, and keeps the
    /// connection and table open until the enumeration ends or is disposed.
    /// </summary>
    public sealed class DatabaseConnector : IDisposable
    {
        private DatabaseConnector(DbContext dbContext)
        {
            this.DbContext = dbContext;
        }

        public DbContext DbContext { get; }

        /// <summary>
        /// A connection in the given context, or in a new default context when there is none.
        /// </summary>
        public static DatabaseConnector Get(IDbContext ctx = null, int password = 0)
            => new DatabaseConnector(ctx as DbContext ?? new DbContext { dbNat = ctx?.dbNat ?? new CDatabaseNative() });

        /// <summary>
        /// Opens the table with the given ident. A context that holds a table handle and record
        /// buffer (a dialog's, or the one a change notification reports) works on those.
        /// </summary>
        public Table OpenTable(int ident)
        {
            if (this.DbContext.pdbf != IntPtr.Zero)
            {
                return new Table(this.DbContext.dbNat, this.DbContext.pdbf, this.DbContext.prec, false);
            }

            IntPtr pdbf = IntPtr.Zero, prec = IntPtr.Zero;
            return this.DbContext.dbNat.xdb_open(ident >= 1000 ? ident / 1000 : ident, ref pdbf, ref prec) != 0
                ? new Table(this.DbContext.dbNat, pdbf, prec, true)
                : null;
        }

        /// <summary>
        /// The connection holds no handles of its own; tables close on their own Dispose.
        /// </summary>
        public void Dispose()
        {
        }

        public static IEnumerable<ICursor> OpenCursor(int ident, int idxId = 1, int limit = -1, int startIndex = 0, bool reverse = false,
            Index idx = null, QueryOperator queryOperator = QueryOperator.Equal, CancellationToken cancelToken = default)
            => OpenCursor(null, ident, idxId, limit, startIndex, reverse, idx, queryOperator, cancelToken);

        public static IEnumerable<ICursor> OpenCursor(int ident, CancellationToken cancelToken)
            => OpenCursor(null, ident, cancelToken: cancelToken);

        public static IEnumerable<ICursor> OpenCursor(int table, int key, int section, int top, bool revOrder, Index index, QueryOperator qo)
            => OpenCursor(null, table, key, section, top, revOrder, index, qo);

        public static IEnumerable<ICursor> OpenCursor(int ident, IIndex whereVariables, int IndexNumber = 1, int count = -1)
            => OpenCursor(null, ident, IndexNumber, count, idx: (Index)whereVariables);

        /// <summary>
        /// A lookup by key: yields the one record found.
        /// </summary>
        public static IEnumerable<ICursor> OpenCursor(int ident, IIndex index, QueryOperator queryOperator, int idxId = 1)
            => OpenCursor(null, ident, idxId, 1, idx: (Index)index, queryOperator: queryOperator);

        public static IEnumerable<ICursor> OpenCursor(int ident, int max, int skip, int top, bool desc, IIndex idx, QueryOperator qo)
            => OpenCursor(null, ident, max, skip, top, desc, (Index)idx, qo);

        public static IEnumerable<ICursor> OpenCursor(IDbContext ctx, int ident, int max, int skip, int top, bool desc, IIndex idx, QueryOperator qo)
            => OpenCursor(ctx, ident, max, skip, top, desc, (Index)idx, qo);

        /// <summary>
        /// Runs the query on table ident with index idxId: without idx from the first record (the
        /// last when reverse), else from the seek for idx (a missed Equal seek yields nothing);
        /// then skips startIndex records and yields up to limit (-1: all), moving backwards when
        /// reverse.
        /// </summary>
        public static IEnumerable<ICursor> OpenCursor(IDbContext ctx, int ident, int idxId = 1, int limit = -1, int startIndex = 0, bool reverse = false,
            Index idx = null, QueryOperator queryOperator = QueryOperator.Equal, CancellationToken cancelToken = default)
        {
            using (var db = Get(ctx))
            using (var table = db.OpenTable(ident))
            {
                if (table == null)
                {
                    yield break;
                }

                var cursor = table.OpenCursor(idxId);
                bool found = idx == null
                    ? (reverse ? cursor.Bottom() : cursor.Top())
                    : (queryOperator == QueryOperator.Equal ? cursor.IdxEqual(idx) : cursor.IdxGreaterOrEqual(idx));
                for (int i = 0; found && i < startIndex; i++)
                {
                    found = reverse ? cursor.Previous() : cursor.Next();
                }

                for (int count = 0; found; )
                {
                    cancelToken.ThrowIfCancellationRequested();
                    yield return cursor;
                    if (limit >= 0 && ++count >= limit)
                    {
                        yield break;
                    }
                    found = reverse ? cursor.Previous() : cursor.Next();
                }
            }
        }

        /// <summary>
        /// Runs fnc on a cursor over the context's current record.
        /// </summary>
        public static T WithCursorFromContext<T>(IDbContext ctx, int ident, int idxId, Func<ICursor, T> fnc)
            => fnc(new Cursor((DbContext)ctx, idxId));
    }
}
