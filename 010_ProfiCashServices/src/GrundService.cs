/*
 * Maps rows of table 27000 to Grund models keyed by GRUNDTXT, using index 1 on field 27000 for
 * lookups. GetAll, GetByPK, Delete and Update all open cursors through DatabaseConnector, and
 * FromCursor and ToCursor share field numbers 27000 and 27001. Update works as an upsert: it
 * rewrites the matching row or, when none exists, writes a new one.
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

    [IoCRegistration(typeof(IGrundService), IoCInstantiationType.Auto)]
    public class GrundService : Service, IGrundService
    {
        protected int ident = 27000;

        public int Ident => this.ident;

        public IEnumerable<IGrund> GetAll(CancellationToken cancelToken = default)
        {
            // Select is deferred, so each row is turned into a Grund by FromCursor only as the
            // caller enumerates.
            return DatabaseConnector.OpenCursor(this.ident, cancelToken).Select(this.FromCursor);
        }

        public IGrund GetByPK(string grundTxt)
        {
            return DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxGrund1(grundTxt)).Select(this.FromCursor).SingleOrDefault();
        }

        public bool Delete(IGrund data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxGrund1(data.GRUNDTXT)))
            {
                return cursor.Delete();
            }

            return false;
        }

        public bool Update(IGrund data)
        {
            // The first row matching GRUNDTXT is overwritten with both fields and the method
            // returns at once.
            foreach (var cursor in DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxGrund1(data.GRUNDTXT)))
            {
                this.ToCursor(cursor, data);

                return cursor.Update();
            }

            using (var database = DatabaseConnector.Get(null, 0))
            {
                using (var table = database?.OpenTable(this.ident))
                {
                    if (table == null)
                    {
                        return false;
                    }

                    var cursor = table.OpenCursor(1);

                    // The cursor is positioned with Top(0) and cleared before ToCursor sets both
                    // fields, and Update then writes them as a new row.
                    cursor.Top(0);
                    cursor.Clear();

                    this.ToCursor(cursor, data);

                    return cursor.Update();
                }
            }
        }

        public IGrund Create()
        {
            return new Grund();
        }

        public IGrund FromCursor(ICursor c)
        {
            return new Grund
            {
                GRUNDTXT = c.GetString(27000),
                GRUNDLANG = c.GetString(27001),
            };
        }

        private void ToCursor(ICursor c, IGrund from)
        {
            c.SetString(27000, from.GRUNDTXT);
            c.SetString(27001, from.GRUNDLANG);
        }
        public class IdxGrund1 : Index
        {
            /// <summary>
            /// The key value passed here is stored against index 1 over field 27000, the same field
            /// FromCursor reads into GRUNDTXT.
            /// </summary>
            public IdxGrund1(string grundTxt)
                : base(1, 27000)
            {
                this.StoreValues(grundTxt);
            }
        }
    }
}
