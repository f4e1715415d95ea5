/*
 * Maintains a table of records keyed by the LKZ string, mapping each row to a Tipa object through
 * FromCursor and ToCursor. GetByPK, Delete and Update find a row through an IdxTipa1 equality
 * cursor on LKZ, and GetAll scans the whole table. Update writes into the found row, or inserts a
 * new row when that LKZ is not present yet.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(ITipaService), IoCInstantiationType.Transient)]
    public class TipaService : Service, ITipaService
    {
        /// <summary>
        /// Exposes the table identifier that every cursor and table call in this class uses.
        /// </summary>
        public int Ident => ident;

        protected int ident = ProfiCash.Services.Database.Identifier.Tipa;


        public IEnumerable<ITipa> GetAll(CancellationToken cancelToken = default(CancellationToken))
            => DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);

        /// <summary>
        /// Returns null when no row has this LKZ and throws if more than one does.
        /// </summary>
        public ITipa GetByPK(string lkz)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxTipa1(lkz), QueryOperator.Equal);
            return c.Select(FromCursor).SingleOrDefault();
        }

        /// <summary>
        /// Deletes only the first row matched by LKZ; returns false without touching the table when
        /// none matches.
        /// </summary>
        public bool Delete(ITipa data)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxTipa1(data.LKZ), QueryOperator.Equal);
            foreach (var item in c)
                return item.Delete();

            return false;  // Satzanweisung nicht ausführbar, da identische Id noch nicht vorhanden ist
        }

        /// <summary>
        /// Because the key is LKZ itself, changing LKZ on an object and calling Update inserts a
        /// new row, and the row under the old LKZ stays in the table.
        /// </summary>
        public bool Update(ITipa data)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxTipa1(data.LKZ), QueryOperator.Equal);
            foreach (var item in c)
            {
                ToCursor(item, data);
                return item.Update();
            }

            using (var database = DatabaseConnector.Get())
            using (var table = database?.OpenTable(ident))
            {
                if (table == null)
                    return false;

                var cursor = table.OpenCursor();
                // Top(0) and Clear() prepare an emptied record before ToCursor fills it and
                // cursor.Update stores it.
                cursor.Top(0);
                cursor.Clear();
                ToCursor(cursor, data);
                return cursor.Update();
            }
        }

        public ITipa Create()
            => new Tipa();

        /// <summary>
        /// Each field read here is written back by ToCursor under the same identifier and type, so
        /// both mappers change together.
        /// </summary>
        public ITipa FromCursor(ICursor c)
            => new Tipa
            {
                LKZ = c.GetString(Identifier.TipaLkz),
                UEB = c.GetBool(Identifier.TipaUeb),
                SCH = c.GetBool(Identifier.TipaSch),
                UEBVON = c.GetDecimal(Identifier.TipaUebVon),
                UEBBIS = c.GetDecimal(Identifier.TipaUebBis),
                SCHVON = c.GetDecimal(Identifier.TipaSchVon),
                SCHBIS = c.GetDecimal(Identifier.TipaSchBis),
                LKZKURZ = c.GetInt(Identifier.TipaLkzKurz),
                WKZ = c.GetString(Identifier.TipaWkz),
                NAME = c.GetString(Identifier.TipaName),
                GEB = c.GetBool(Identifier.TipaGeb)
            };

        private void ToCursor(ICursor c, ITipa from)
        {
            c.SetString(Identifier.TipaLkz, from.LKZ);
            c.SetBool(Identifier.TipaUeb, from.UEB);
            c.SetBool(Identifier.TipaSch, from.SCH);
            c.SetDecimal(Identifier.TipaUebVon, from.UEBVON);
            c.SetDecimal(Identifier.TipaUebBis, from.UEBBIS);
            c.SetDecimal(Identifier.TipaSchVon, from.SCHVON);
            c.SetDecimal(Identifier.TipaSchBis, from.SCHBIS);
            c.SetInt(Identifier.TipaLkzKurz, from.LKZKURZ);
            c.SetString(Identifier.TipaWkz, from.WKZ);
            c.SetString(Identifier.TipaName, from.NAME);
            c.SetBool(Identifier.TipaGeb, from.GEB);
        }
        

        /// <summary>
        /// Key used by every lookup, delete and update in this class, holding the single LKZ value.
        /// </summary>
        public class IdxTipa1 : Index
        {
            public IdxTipa1(string lkz)
                : base(1, new int[] { ProfiCash.Services.Database.Identifier.TipaLkz })
            {
                StoreValues(lkz);
            }
        }
        /// <summary>
        /// Builds a key over the LkzKurz field and stores the given string as its one value; like
        /// IdxTipa1 it passes 1 to Index.
        /// </summary>
        public class IdxTipa2 : Index
        {
            public IdxTipa2(string lkzkurz)
                : base(1, new int[] { ProfiCash.Services.Database.Identifier.TipaLkzKurz })
            {
                StoreValues(lkzkurz);
            }
        }
        /// <summary>
        /// Two-field key over Name then LkzKurz, with the values stored in that same order.
        /// </summary>
        public class IdxTipa3 : Index
        {
            public IdxTipa3(string name, string lkzkurz)
                : base(1, new int[] { ProfiCash.Services.Database.Identifier.TipaName, ProfiCash.Services.Database.Identifier.TipaLkzKurz })
            {
                StoreValues(name, lkzkurz);
            }
        }
    }
}
