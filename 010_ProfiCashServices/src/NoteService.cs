/*
 * Keeps notes in table 24000, where each note has a single string field, info, that is also its
 * key. GetAll lists them, while GetByPK, Delete and Update find a note through IdxInf1 with
 * QueryOperator.Equal on that string, and FromCursor and ToCursor copy the one field between
 * cursor and Note model. Because info is both the key and the only value, Update on an existing
 * note writes back the same text it matched. A note with new text takes the path that writes
 * through a cleared table cursor.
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
    [IoCRegistration(typeof(INoteService), IoCInstantiationType.MultiInstance)]
    public class NoteService : Service, INoteService
    {
        /// <summary>
        /// Table number for the cursor and table calls. The index classes and the field number
        /// 24000 are separate literals that do not follow this field.
        /// </summary>
        protected int ident = 24000;
        public int Ident
        {
            get { return ident; }
        }
        public class IdxInf0 : Index
        {
            /// <summary>
            /// IdxInf0 and IdxInf1 index the same info field and differ only in index number; the
            /// lookups below use IdxInf1.
            /// </summary>
            public IdxInf0(string info) : base(0,
                24000 /* info */)
            {
                StoreValues(info);
            }
        }
        public class IdxInf1 : Index
        {
            public IdxInf1(string info) : base(1,
                24000 /* info */)
            {
                StoreValues(info);
            }
        }

        /// <summary>
        /// returns all note entries
        /// </summary>
        public IEnumerable<INote> GetAll(CancellationToken cancelToken = default(CancellationToken))
        {
            // Select is deferred, so each record becomes a Note only while the caller enumerates.
            IEnumerable<INote> entries = DatabaseConnector.OpenCursor(ident, cancelToken)
                .Select(c => FromCursor(c));
            return entries;
        }


        /// <summary>
        /// returns the note entry
        /// </summary>
        public INote GetByPK(string info)
        {
            // The whole info string must match exactly. Returns null if no note has it;
            // SingleOrDefault throws InvalidOperationException if several do.
            return DatabaseConnector.OpenCursor(
                table: ident,
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxInf1(info),
                qo: QueryOperator.Equal)
                .Select(c => FromCursor(c))
                .SingleOrDefault();
        }

        public bool Delete(INote data)
        {
            // Only the first note with this text is deleted; returns false if there is none.
            foreach (ICursor c in DatabaseConnector.OpenCursor(
                table: ident, 
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxInf1(data.Info),
                qo: QueryOperator.Equal))
            {
                return c.Delete();
            }
            return false;
        }

        public bool Update(INote data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(
                table: ident, 
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxInf1(data.Info),
                qo: QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }
            // Runs when no note has this text: cursor 1 of a directly opened table is reset with
            // Top(0) and Clear, receives the info and is written. A null connector or table gives
            // false.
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

        public INote Create()
        {
            return new ProfiCash.Models.Note()
            {
            };
        }
        public INote FromCursor(ICursor c)
        {
            //assign INote members
            return new ProfiCash.Models.Note()
            {
                Info = c.GetString(24000 /* info */),
            };
        }
        private void ToCursor(ICursor c, INote from)
        {
            //assign ICursor members
            c.SetString (24000 /* info */, from.Info);
        }
    }
}
