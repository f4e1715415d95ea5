/*
 * Reads and writes purpose records through the database connector. Each row maps to a Purpose with
 * two fields, Art and Zweck, which together form the key searched on index 1. Get, delete and
 * update use an equality cursor on that key and act only on the first hit. An update that finds
 * nothing writes a cleared cursor on a freshly opened table instead. Art 0 and 1 divide the rows
 * into plain purposes and end-to-end references: the typed update methods force one of those
 * values, and GetPurposesByType walks one of them in index order.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using System;
using System.Collections.Generic;
using ProfiCash.Interfaces.Models;
using System.Linq;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof (IPurposeService), IoCInstantiationType.DEFAULT)]
    public class PurposeService : Service, IPurposeService
    {
        /// <summary>
        /// The generic methods use this as the table identifier, but UpdatePurpose, UpdateEnd2End
        /// and GetPurposesByType pass the literal 28000, so changing this field alone does not move
        /// them.
        /// </summary>
        protected int ident = 28000;
        public int Ident => ident;

        public IEnumerable<IPurpose> GetAll(System.Threading.CancellationToken cancelToken = default(System.Threading.CancellationToken))
        {
            return DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);
        }

        /// <summary>
        /// Returns null when no row has this Art and Zweck; SingleOrDefault throws if the cursor
        /// yields more than one.
        /// </summary>
        public IPurpose GetByPK(int art, string zweck)
        {
            return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVwz1(art, zweck), QueryOperator.Equal)
                .Select(FromCursor)
                .SingleOrDefault();
        }

        public bool Delete(IPurpose data)
        {
            // The return inside the first pass means at most one row is deleted; with no match the
            // result is false.
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVwz1(data.Art, data.Zweck), QueryOperator.Equal))
            {
                return c.Delete();
            }

            return false;
        }

        public bool Update(IPurpose data)
        {
            // The key comes from data itself, so after Art or Zweck has changed the old row is not
            // found, a new one is written below, and the old row remains.
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVwz1(data.Art, data.Zweck), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }

            // Reached only when nothing matched. A null connector or table gives false; otherwise
            // a cursor on index 1 is moved with Top(0), cleared, filled from data and written.
            using (DatabaseConnector db = DatabaseConnector.Get())
            {
                using (ITable table = db?.OpenTable(ident))
                {
                    if (table == null) return false;

                    {
                        ICursor c = table.OpenCursor(1);
                        c.Top(0);
                        c.Clear();
                        ToCursor(c, data);
                        return c.Update();
                    }
                }
            }
        }

        public IPurpose Create()
        {
            return new Purpose();
        }

        /// <summary>
        /// Field 28000 is Art and 28001 is Zweck; ToCursor must use the same pair, or values will
        /// not round-trip.
        /// </summary>
        public IPurpose FromCursor(ICursor c) 
        {
            return new Purpose
            {
                Art = c.GetInt(28000),
                Zweck = c.GetString(28001),
            };
        }

        private void ToCursor(ICursor c, IPurpose from)
        {
            c.SetInt(28000, from.Art);
            c.SetString(28001, from.Zweck);
        }

        /// <summary>
        /// In each index class the first base argument is the index number and the rest are field
        /// ids; StoreValues takes the key values in the same order.
        /// </summary>
        public class IdxVwz0 : Index
        {
            public IdxVwz0(int art, string zweck) : base(0, 28000, 28001)
            {
                StoreValues(art, zweck);
            }
        }

        public class IdxVwz1 : Index
        {
            public IdxVwz1(int art, string zweck) : base(1, 28000, 28001)
            {
                StoreValues(art, zweck);
            }
        }

        public class IdxVwz2 : Index
        {
            public IdxVwz2(string zweck) : base(2, 28001)
            {
                StoreValues(zweck);
            }
        }

        public class IdxVwz3 : Index
        {
            public IdxVwz3(string zweck) : base(3, 28001)
            {
                StoreValues(zweck);
            }
        }

        public class IdxVwz4 : Index
        {
            /// <summary>
            /// Uses index 1 with the Art field only, so a search can start at the first row of an
            /// Art whatever its Zweck.
            /// </summary>
            public IdxVwz4(int art, string zweck = null) : base(1, 28000)
            {
                StoreValues(art, zweck);
            }
        }

        public IEnumerable<IPurpose> GetERefs()
        {
            return GetPurposesByType(PurposeType.End2End);
        }

        public IEnumerable<IPurpose> GetPurposes()
        {
            return GetPurposesByType(PurposeType.Purpose);
        }

        public IPurpose GetNew(string purposeText)
        {
            IPurpose item = Create();
            // Art -1 is neither 0 nor 1, so the item belongs to no typed list until UpdatePurpose
            // or UpdateEnd2End sets it.
            item.Art = -1;
            item.Zweck = purposeText;
            return item;
        }

        public bool UpdatePurpose(IPurpose data)
        {
            // The search uses Art 0 and ignores data.Art. ToCursor writes data.Art first and
            // SetInt then overwrites it with 0, so that order must stay.
            foreach (var c in DatabaseConnector.OpenCursor(28000, 1, 1, 0, false, new IdxVwz1(0, data.Zweck), QueryOperator.Equal))
            {
                ToCursor(c, data);
                c.SetInt(28000, 0);
                return c.Update();
            }

            using (DatabaseConnector db = DatabaseConnector.Get())
            {
                using (ITable table = db?.OpenTable(28000))
                {
                    if (table == null) return false;

                    {
                        ICursor c = table.OpenCursor(1);
                        c.Top(0);
                        c.Clear();
                        ToCursor(c, data);
                        c.SetInt(28000, 0);
                        return c.Update();
                    }
                }
            }
        }

        public bool UpdateEnd2End(IPurpose data)
        {
            // Same steps as UpdatePurpose with Art forced to 1, so a purpose and an end-to-end
            // reference with equal text remain separate rows.
            foreach (var c in DatabaseConnector.OpenCursor(28000, 1, 1, 0, false, new IdxVwz1(1, data.Zweck), QueryOperator.Equal))
            {
                ToCursor(c, data);
                c.SetInt(28000, 1);
                return c.Update();
            }

            using (DatabaseConnector db = DatabaseConnector.Get())
            {
                using (ITable table = db?.OpenTable(28000))
                {
                    if (table == null) return false;

                    {
                        ICursor c = table.OpenCursor(1);
                        c.Top(0);
                        c.Clear();
                        ToCursor(c, data);
                        c.SetInt(28000, 1);
                        return c.Update();
                    }
                }
            }
        }

        /// <summary>
        /// This is an iterator: nothing runs until enumeration, and the connector and table stay
        /// open until the caller finishes or disposes it. PurposeType.Purpose maps to 0 and any
        /// other type to 1.
        /// </summary>
        public IEnumerable<IPurpose> GetPurposesByType(PurposeType type)
        {
            int typeNo = type != PurposeType.Purpose ? 1 : 0;

            using (DatabaseConnector db = DatabaseConnector.Get())
            {
                using (ITable table = db?.OpenTable(28000))
                {
                    if (table == null) yield break;

                    ICursor c = table.OpenCursor(1);
                    // The cursor seeks the first key whose Art is at least typeNo and reads
                    // forward, stopping at the first row with a different Art. This relies on
                    // index 1 ordering rows by Art: for typeNo 1 it yields the Art 1 rows and
                    // stops at Art 2 or at the end.
                    bool isNext = c.IdxGreaterOrEqual(new IdxVwz4(typeNo));
                    while (isNext)
                    {
                        IPurpose purpose = FromCursor(c);
                        if (purpose.Art != typeNo) break;
                        yield return purpose;
                        isNext = c.Next();
                    }
                }
            }
        }


    }
}
