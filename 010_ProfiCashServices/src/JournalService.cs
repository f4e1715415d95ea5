/*
 * Reads and writes journal records in table 26000, each identified by an integer datum and zeit
 * pair. GetAll lists them, while GetByPK, Delete and Update locate a record through IdxPtk1 with
 * QueryOperator.Equal on cursor key 1. FromCursor and ToCursor copy the six fields between an
 * ICursor and the Journal model, so reads pass from the cursor through FromCursor and writes go
 * through ToCursor and then Update. When Update finds no record with the key, it writes through a
 * freshly cleared table cursor instead.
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
using System.Text;
using System.Threading;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IJournalService), IoCInstantiationType.MultiInstance)]
    public class JournalService : Service, IJournalService
    {
        /// <summary>
        /// Table number for all cursor and table calls in this class. The index classes and field
        /// numbers are separate literals that start at the same 26000, so changing this field alone
        /// does not move them.
        /// </summary>
        protected int ident = 26000;
        public int Ident
        {
            get { return ident; }
        }
        public class IdxPtk0 : Index
        {
            /// <summary>
            /// StoreValues gets the values in the order of the field numbers passed to base, datum
            /// then zeit; keep both lists aligned when fields change.
            /// </summary>
            public IdxPtk0(int datum, int zeit) : base(0,
                26000 /* datum */,
                26001 /* zeit */)
            {
                StoreValues(datum, zeit);
            }
        }
        public class IdxPtk1 : Index
        {
            public IdxPtk1(int datum, int zeit) : base(1,
                26000 /* datum */,
                26001 /* zeit */)
            {
                StoreValues(datum, zeit);
            }
        }

        /// <summary>
        /// returns all Journal entries
        /// </summary>
        public IEnumerable<IJournal> GetAll(CancellationToken cancelToken = default(CancellationToken))
        {
            // Select is deferred, so FromCursor runs for each record only as the caller enumerates
            // the result.
            IEnumerable<IJournal> entries = DatabaseConnector.OpenCursor(ident, cancelToken)
                .Select(c => FromCursor(c));
            return entries;
        }


        /// <summary>
        /// returns the Journal entry
        /// </summary>
        public IJournal GetByPK(int datum, int zeit)
        {
            // Returns null when no entry has this datum and zeit; SingleOrDefault throws
            // InvalidOperationException if two or more do.
            return DatabaseConnector.OpenCursor(
                table: ident,
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxPtk1(datum, zeit),
                qo: QueryOperator.Equal)
                .Select(c => FromCursor(c))
                .SingleOrDefault();
        }

        public bool Delete(IJournal data)
        {
            // The return ends the loop on the first match, so at most one record is deleted; false
            // comes back when none matches.
            foreach (ICursor c in DatabaseConnector.OpenCursor(
                table: ident, 
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxPtk1(data.Datum, data.Zeit),
                qo: QueryOperator.Equal))
            {
                return c.Delete();
            }
            return false;
        }

        public bool Update(IJournal data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(
                table: ident, 
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxPtk1(data.Datum, data.Zeit),
                qo: QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }
            // Reached when no record has this key: cursor 1 of a directly opened table is reset
            // with Top(0) and Clear, filled from data and written. A null connector or table
            // yields false, and using accepts the null resource.
            using (DatabaseConnector DBcon = DatabaseConnector.Get(null))
            using (ITable tbl = DBcon?.OpenTable(ident))
            {
                if (tbl == null)
                    return false;
                ICursor c = tbl.OpenCursor(1);
                c.Top(0);
                c.Clear();
                ToCursor(c, data);
                return c.Update();
            }
        }

        public IJournal Create()
        {
            return new ProfiCash.Models.Journal()
            {
            };
        }
        public IJournal FromCursor(ICursor c)
        {
            //assign IJournal members
            return new ProfiCash.Models.Journal()
            {
                Datum = c.GetInt(26000 /* datum */),
                Zeit = c.GetInt(26001 /* zeit */),
                User = c.GetString(26002 /* user */),
                Datei = c.GetString(26003 /* datei */),
                Titel = c.GetString(26004 /* titel */),
                Alias = c.GetString(26005 /* alias */),
            };
        }
        private void ToCursor(ICursor c, IJournal from)
        {
            //assign ICursor members
            c.SetInt (26000 /* datum */, from.Datum);
            c.SetInt (26001 /* zeit */, from.Zeit);
            c.SetString (26002 /* user */, from.User);
            c.SetString (26003 /* datei */, from.Datei);
            c.SetString (26004 /* titel */, from.Titel);
            c.SetString (26005 /* alias */, from.Alias);
        }
    }
}
