/*
 * Maps rows of database table 18000 to GlaeubigerId models and back, finding single rows by their
 * SEPA_LS_ID key through index 1. Reads go through FromCursor, while Update and its insert path
 * share ToCursor, so both directions use the same field numbers 18000 to 18004. Update works as an
 * upsert: it rewrites the matching row or, when none exists, writes a new one. The class is
 * registered for IGlaeubigerIdService with the IoC container.
 */
namespace ProfiCash.Services
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using ProfiCash.Common.Attributes;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.Services.Database;
    using ProfiCash.Models;
    using ProfiCash.Services.Database;

    [IoCRegistration(typeof(IGlaeubigerIdService), IoCInstantiationType.Auto)]
    public class GlaeubigerIdService : Service, IGlaeubigerIdService
    {
        /// <summary>
        /// Table ident used by every query here; it is protected, so a subclass can point the
        /// service at another table, while the field numbers in FromCursor and ToCursor stay fixed.
        /// </summary>
        protected int ident = 18000;

        public int Ident => this.ident;

        public IEnumerable<IGlaeubigerId> GetAll(CancellationToken cancelToken = default)
        {
            return DatabaseConnector.OpenCursor(this.ident, cancelToken).Select(this.FromCursor);
        }

        public IGlaeubigerId GetByPK(string sepaLsId)
        {
            // SingleOrDefault gives null when no row has the key and throws if the cursor yields
            // more than one row.
            return DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxGlaeubigerId1(sepaLsId)).Select(this.FromCursor).SingleOrDefault();
        }

        public bool Delete(IGlaeubigerId data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxGlaeubigerId1(data.SEPA_LS_ID)))
            {
                // Only the first matching row is deleted; with no match the loop never runs and
                // false is returned.
                return cursor.Delete();
            }

            return false;
        }

        public bool Update(IGlaeubigerId data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxGlaeubigerId1(data.SEPA_LS_ID)))
            {
                this.ToCursor(cursor, data);

                return cursor.Update();
            }

            // No row with this SEPA_LS_ID exists, so a fresh cursor on index 1 is cleared, filled
            // and written, inserting the record; a missing table returns false.
            using (var database = DatabaseConnector.Get(null, 0))
            {
                using (var table = database?.OpenTable(this.ident))
                {
                    if (table == null)
                    {
                        return false;
                    }

                    var cursor = table.OpenCursor(1);

                    cursor.Top(0);
                    cursor.Clear();

                    this.ToCursor(cursor, data);

                    return cursor.Update();
                }
            }
        }

        public IGlaeubigerId Create()
        {
            return new GlaeubigerId();
        }

        public IGlaeubigerId FromCursor(ICursor c)
        {
            return new GlaeubigerId
            {
                SEPA_LS_ID = c.GetString(18000),
                Alias = c.GetString(18001),
                Name = c.GetString(18002),
                Addr1 = c.GetString(18003),
                Addr2 = c.GetString(18004),
            };
        }

        private void ToCursor(ICursor c, IGlaeubigerId from)
        {
            c.SetString(18000, from.SEPA_LS_ID);
            c.SetString(18001, from.Alias);
            c.SetString(18002, from.Name);
            c.SetString(18003, from.Addr1);
            c.SetString(18004, from.Addr2);
        }
        public class IdxGlaeubigerId1 : Index
        {
            public IdxGlaeubigerId1(string sepaLsId)
                : base(1, 18000)
            {
                this.StoreValues(sepaLsId);
            }
        }
    }
}
