/*
 * Maps rows of database table 73000 to Branche objects and back: FromCursor reads field 73000 as
 * BraKz and 73001 as BraBez, and ToCursor writes the same two fields. Every keyed lookup goes
 * through index 1 built from BraKz, and each method opens its own cursor through
 * DatabaseConnector, so the service keeps no state between calls.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IBrancheService), IoCInstantiationType.PerDependency)]
    public class BrancheService : Service, IBrancheService
    {
        /// <summary>
        /// Key for index 1 of table 73000; its one stored value is the BraKz that FromCursor reads
        /// from field 73000.
        /// </summary>
        public class IdxBranche1 : Index
        {
            public IdxBranche1(int braKz) : base(1, 73000)
            {
                StoreValues(braKz);
            }
        }

        protected Int32 ident = 73000;
        public Int32 Ident => ident;
        public IEnumerable<IBranche> GetAll(CancellationToken cancelToken = default) =>
            DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);
        /// <summary>
        /// SingleOrDefault gives null when no row has this BraKz and throws if the cursor yields
        /// more than one row.
        /// </summary>
        public IBranche GetByPK(int braKz) => DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxBranche1(braKz)).Select(FromCursor).SingleOrDefault();

        public Boolean Delete(IBranche data)
        {
            // Only the first matching row is deleted; false is returned when no row has this
            // BraKz.
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxBranche1(data.BraKz)))
            {
                return c.Delete();
            }
            return false;
        }
        /// <summary>
        /// Overwrites the row with the same BraKz if one exists. Otherwise it writes the data
        /// through a new cursor on index 1 that is moved to the top and cleared before ToCursor
        /// fills it. Returns false when no connection or table is available.
        /// </summary>
        public Boolean Update(IBranche data)
        {
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxBranche1(data.BraKz)))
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

        public IBranche Create() => new Branche();

        public IBranche FromCursor(ICursor c)
        {
            return new Branche()
            {
                BraKz = c.GetInt(73000),
                BraBez = c.GetString(73001)
            };
        }

        private void ToCursor(ICursor c, IBranche from)
        {
            c.SetInt(73000, from.BraKz);
            c.SetString(73001, from.BraBez);
        }
    }
}
