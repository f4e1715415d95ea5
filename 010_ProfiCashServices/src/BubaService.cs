/*
 * Maps rows of table 70000 to BubaData objects and back, with lookups, deletes and writes keyed on
 * FrNr through IdxBuba1. Every read goes through FromCursor and every write through ToCursor, so
 * both must list the same field ids with matching types. Update overwrites the row holding the
 * given FrNr and uses a freshly opened table cursor only when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models.generated;
using ProfiCash.Services.Database;
using ProfiCash.Interfaces.generated.Services;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IBubaService))]
    public class BubaService : Service, IBubaService
    {
        /// <summary>
        /// Ident and every cursor query use this table number, but the field ids in FromCursor and
        /// ToCursor are literals and do not follow a change to it.
        /// </summary>
        protected int ident = 70000;

        public int Ident => ident;

        public IEnumerable<IBubaData> GetAll(CancellationToken cancelToken = default)
        {
            // Select is deferred, so FromCursor maps each row only while the caller enumerates.
            return DatabaseConnector.OpenCursor(ident, cancelToken)
                .Select(FromCursor);
        }

        public IBubaData GetByPK(long frmnr)
        {
            // SingleOrDefault gives null when no row has this FrNr and throws if the query yields
            // more than one.
            return DatabaseConnector.OpenCursor(ident, CursorType.Dynamic, 1, 0, false, new IdxBuba1(frmnr), QueryOperator.Equal)
                .Select(FromCursor)
                .SingleOrDefault();
        }

        public bool Delete(IBubaData data)
        {
            // The method returns inside the loop, so it deletes at most the first matching row.
            // With no match the body never runs and the method returns false.
            foreach (var c in DatabaseConnector.OpenCursor(ident, CursorType.Dynamic, 1, 0, false, new IdxBuba1(data.FrNr), QueryOperator.Equal))
            {
                return c.Delete();
            }

            return false;
        }

        public bool Update(IBubaData data)
        {
            // The lookup uses the key held in data, so a changed FrNr does not move an existing
            // row. It matches another row or none, and with none the code reaches the fallback
            // below.
            foreach (var c in DatabaseConnector.OpenCursor(ident, CursorType.Dynamic, 1, 0, false, new IdxBuba1(data.FrNr), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }

            // Fallback when no row matched. If the connector yields no database or table the
            // method returns false; otherwise a new cursor gets Top(0) and Clear() before ToCursor
            // fills it and Update writes it.
            using var db = DatabaseConnector.Get();
            using var table = db?.OpenTable(ident);
            if (table == null) return false;
            ICursor c2 = table.OpenCursor(CursorType.Dynamic);
            c2.Top(0);
            c2.Clear();
            ToCursor(c2, data);
            return c2.Update();
        }

        public IBubaData Create()
        {
            return new BubaData();
        }

        public IBubaData FromCursor(ICursor c)
        {
            return new BubaData
            {
                FrNr = c.GetLong(70000),
                LNr = c.GetLong(70001),
                Branche = c.GetString(70002),
                EinricherPersonNutzerkennung = c.GetString(70003),
                EinricherPersonAnrede = c.GetString(70004),
                EinricherPersonVorname = c.GetString(70005),
                EinricherPersonNachname = c.GetString(70006),
                EinricherPersonEmail = c.GetString(70007),
                EinricherPersonPhone = c.GetString(70008),
                EinricherName = c.GetString(70009),
                EinricherPlz = c.GetString(70010),
                EinricherPlzAusland = c.GetString(70011),
                EinricherOrt = c.GetString(70012),
                EinricherLand = c.GetString(70013),
            };
        }

        private void ToCursor(ICursor c, IBubaData from)
        {
            c.SetLong(70000, from.FrNr);
            c.SetLong(70001, from.LNr);
            c.SetString(70002, from.Branche);
            c.SetString(70003, from.EinricherPersonNutzerkennung);
            c.SetString(70004, from.EinricherPersonAnrede);
            c.SetString(70005, from.EinricherPersonVorname);
            c.SetString(70006, from.EinricherPersonNachname);
            c.SetString(70007, from.EinricherPersonEmail);
            c.SetString(70008, from.EinricherPersonPhone);
            c.SetString(70009, from.EinricherName);
            c.SetString(70010, from.EinricherPlz);
            c.SetString(70011, from.EinricherPlzAusland);
            c.SetString(70012, from.EinricherOrt);
            c.SetString(70013, from.EinricherLand);
        }

        /// <summary>
        /// IdxBuba0 and IdxBuba1 key the same field 70000 (FrNr) and differ only in the index
        /// number passed to Index. The queries here use index 1.
        /// </summary>
        public class IdxBuba0: Index
        {
            public IdxBuba0(long frmnr): base(0, new[] {70000}) {StoreValues(frmnr);}
        }

        public class IdxBuba1: Index
        {
            public IdxBuba1(long frmnr): base(1, new[] {70000}) {StoreValues(frmnr);}
        }
    }
}
