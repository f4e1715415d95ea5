/*
 * Persists address records keyed by the AbsAdrId string in one database table. GetByPK, Delete and
 * Update open an equality cursor through IdxTipanetAdressen1 on that id, and GetAll scans every
 * row. FromCursor and ToCursor copy the nine fields between a row and a TipanetAdressen object.
 * Update overwrites the matching row or, when the id is new, appends a row.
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
    [IoCRegistration(typeof(ITipanetAdressenService), IoCInstantiationType.Transient)]
    public class TipanetAdressenService : Service, ITipanetAdressenService
    {
        /// <summary>
        /// Exposes the table identifier that every cursor and table call in this class uses.
        /// </summary>
        public int Ident => ident;

        protected int ident = ProfiCash.Services.Database.Identifier.TipanetAdressen;


        public IEnumerable<ITipanetAdressen> GetAll(CancellationToken cancelToken = default(CancellationToken))
            => DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);

        /// <summary>
        /// Returns null when no row has this id and throws if more than one does.
        /// </summary>
        public ITipanetAdressen GetByPK(string absAdrId)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxTipanetAdressen1(absAdrId), QueryOperator.Equal);
            return c.Select(FromCursor).SingleOrDefault();
        }

        /// <summary>
        /// Deletes the first row with the record's AbsAdrId and returns the delete result, or false
        /// when no row has that id.
        /// </summary>
        public bool Delete(ITipanetAdressen data)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxTipanetAdressen1(data.AbsAdrId), QueryOperator.Equal);
            foreach (var item in c)
                return item.Delete();

            return false;  // Satzanweisung nicht ausführbar, da identische Id noch nicht vorhanden ist
        }

        /// <summary>
        /// Changing AbsAdrId and calling Update adds a new row under the new id, while the row
        /// under the old id remains.
        /// </summary>
        public bool Update(ITipanetAdressen data)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxTipanetAdressen1(data.AbsAdrId), QueryOperator.Equal);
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

        public ITipanetAdressen Create()
            => new TipanetAdressen();

        public ITipanetAdressen FromCursor(ICursor c)
            => new TipanetAdressen
            {
                AbsAdrId = c.GetString(Identifier.TipanetAdressenAbsAdrId),
                AbsAdrLkz = c.GetInt(Identifier.TipanetAdressenAbsAdrLkz),
                AbsAdrIso = c.GetString(Identifier.TipanetAdressenAbsAdrIso),
                AbsAdrTip1 = c.GetString(Identifier.TipanetAdressenAbsAdrTip1),
                AbsAdrTip2 = c.GetString(Identifier.TipanetAdressenAbsAdrTip2),
                AbsAdrTip3 = c.GetString(Identifier.TipanetAdressenAbsAdrTip3),
                AbsAdrTip4 = c.GetString(Identifier.TipanetAdressenAbsAdrTip4),
                LzbNr = c.GetInt(Identifier.TipanetAdressenLzbNr),
                FrNr = c.GetLong(Identifier.TipanetAdressenFrNr)
            };

        /// <summary>
        /// Writes all nine fields, the AbsAdrId key included, and must stay in step with FromCursor
        /// field by field and type by type.
        /// </summary>
        private void ToCursor(ICursor c, ITipanetAdressen from)
        {
            c.SetString(Identifier.TipanetAdressenAbsAdrId, from.AbsAdrId);
            c.SetInt(Identifier.TipanetAdressenAbsAdrLkz, from.AbsAdrLkz);
            c.SetString(Identifier.TipanetAdressenAbsAdrIso, from.AbsAdrIso);
            c.SetString(Identifier.TipanetAdressenAbsAdrTip1, from.AbsAdrTip1);
            c.SetString(Identifier.TipanetAdressenAbsAdrTip2, from.AbsAdrTip2);
            c.SetString(Identifier.TipanetAdressenAbsAdrTip3, from.AbsAdrTip3);
            c.SetString(Identifier.TipanetAdressenAbsAdrTip4, from.AbsAdrTip4);
            c.SetInt(Identifier.TipanetAdressenLzbNr, from.LzbNr);
            c.SetLong(Identifier.TipanetAdressenFrNr, from.FrNr);
        }
        

        /// <summary>
        /// Key used by every lookup, delete and update in this class, holding one AbsAdrId value.
        /// </summary>
        public class IdxTipanetAdressen1 : Index
        {
            public IdxTipanetAdressen1(string absAdrId)
                : base(1, new int[] { ProfiCash.Services.Database.Identifier.TipanetAdressenAbsAdrId })
            {
                StoreValues(absAdrId);
            }
        }
    }
}
