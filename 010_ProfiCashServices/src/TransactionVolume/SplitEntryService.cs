/*
 * Reads and writes split records of table 43000 through the database connector's cursors,
 * converting each row to and from ISplitEntry with FromCursor and ToCursor, which map the same
 * fifteen field ids. The nested index classes describe keys that begin with alias, budat, lfdnr
 * and zeit. Lookups open a cursor on an index, position it with a key and walk forward with Next.
 * GetByPK, Delete and Update match the full index-1 key, while the batch and per-transaction
 * readers seek on alias, budat and lfdnr and collect every following row that shares that prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Models.TransactionVolume;
using ProfiCash.Services.Database;
using Index = ProfiCash.Services.Database.Index;

namespace ProfiCash.Services.TransactionVolume
{
    /// <summary>
    /// Aufsplittungssätze (Splitbuchung)
    /// </summary>
    [IoCRegistration(typeof(ISplitEntryService))]
    public class SplitEntryService : Service, ISplitEntryService
    {
        #region Index

        /// <summary>
        /// Key for index 0 over alias, budat, lfdnr, zeit and spllfdnr; the values passed to
        /// StoreValues follow the order of the field id list, so both must change together.
        /// </summary>
        public class IdxSpl0 : Index
        {
            public IdxSpl0(string alias, DateTime budat, Int64 lfdnr, Int32 zeit, Int32 spllfdnr) : base( 0, new[] 
            {
                43000, // alias
                43001, // budat
                43003, // lfdnr
                43002, // zeit
                43004, // spllfdnr
            })
            {
                StoreValues(alias, budat, lfdnr, zeit, spllfdnr);
            }
        }

        /// <summary>
        /// Same field list as IdxSpl0 but on index 1, the index that GetByPK, Delete and Update
        /// match exactly and that the table cursors below are opened on.
        /// </summary>
        public class IdxSpl1 : Index
        {
            public IdxSpl1(string alias, DateTime budat, Int64 lfdnr, Int32 zeit, Int32 spllfdnr) : base( 1, new[] 
            {
                43000, // alias
                43001, // budat
                43003, // lfdnr
                43002, // zeit
                43004, // spllfdnr
            })
            {
                StoreValues(alias, budat, lfdnr, zeit, spllfdnr);
            }
        }

        public class IdxSpl2 : Index
        {
            /// <summary>
            /// Index 2 inserts betragasc between zeit and spllfdnr; IdxSpl3 has the same shape with
            /// betragdesc on index 3.
            /// </summary>
            public IdxSpl2(string alias, DateTime budat, Int64 lfdnr, Int32 zeit, string betragasc, Int32 spllfdnr) : base( 2, new[] 
            {
                43000, // alias
                43001, // budat
                43003, // lfdnr
                43002, // zeit
                43010, // betragasc
                43004, // spllfdnr
            })
            {
                StoreValues(alias, budat, lfdnr, zeit, betragasc, spllfdnr);
            }
        }

        public class IdxSpl3 : Index
        {
            public IdxSpl3(string alias, DateTime budat, Int64 lfdnr, Int32 zeit, string betragdesc, Int32 spllfdnr) : base( 3, new[] 
            {
                43000, // alias
                43001, // budat
                43003, // lfdnr
                43002, // zeit
                43009, // betragdesc
                43004, // spllfdnr
            })
            {
                StoreValues(alias, budat, lfdnr, zeit, betragdesc, spllfdnr);
            }
        }

        public class IdxSpl4 : Index
        {
            /// <summary>
            /// Index 4 orders by sh and then betrag before spllfdnr; IdxSpl5 has the same shape
            /// with hs on index 5.
            /// </summary>
            public IdxSpl4(string alias, DateTime budat, Int64 lfdnr, Int32 zeit, string sh, decimal betrag, Int32 spllfdnr) : base( 4, new[] 
            {
                43000, // alias
                43001, // budat
                43003, // lfdnr
                43002, // zeit
                43007, // sh
                43006, // betrag
                43004, // spllfdnr
            })
            {
                StoreValues(alias, budat, lfdnr, zeit, sh, betrag, spllfdnr);
            }
        }

        public class IdxSpl5 : Index
        {
            public IdxSpl5(string alias, DateTime budat, Int64 lfdnr, Int32 zeit, string hs, decimal betrag, Int32 spllfdnr) : base( 5, new[] 
            {
                43000, // alias
                43001, // budat
                43003, // lfdnr
                43002, // zeit
                43008, // hs
                43006, // betrag
                43004, // spllfdnr
            })
            {
                StoreValues(alias, budat, lfdnr, zeit, hs, betrag, spllfdnr);
            }
        }

        public class IdxSpl6 : Index
        {
            /// <summary>
            /// Uses index number 1 with the same fields as IdxSpl1, but zeit and spllfdnr may be
            /// left out; the readers below pass only alias, budat and lfdnr to position the cursor
            /// at the first row of a transaction.
            /// </summary>
            public IdxSpl6(string alias, DateTime budat, Int64 lfdnr, Int32? zeit = null, Int32? spllfdnr = null) : base( 1, new[] 
            {
                43000, // alias
                43001, // budat
                43003, // lfdnr
                43002, // zeit
                43004, // spllfdnr
            })
            {
                StoreValues(alias, budat, lfdnr, zeit, spllfdnr);
            }
        }

        #endregion

        //--- attribute -------------------------------------------------------

        /* Aufsplittungssätze (Splitbuchung) */
        protected int ident = 43000;

        /// <summary>
        /// Datenbank-Identifikationsnummer (43000)
        /// </summary>
        public int Ident
        {
            // GetAll and Update open the table through this value, while the batch and
            // per-transaction readers open table 43000 by literal, so changing the field here does
            // not reach them.
            get { return ident; }
        }

        //--- public methods --------------------------------------------------

        /// <summary>
        /// Gibt alle in der Datenbank vorhandene Splits zurück
        /// </summary>
        /// <param name="cancelToken">Abbruchtoken</param>
        /// <returns>Alle Splits</returns>
        public IEnumerable<ISplitEntry> GetAll(CancellationToken cancelToken = default(CancellationToken))
        {
            // The cursor is read lazily, so rows are fetched only as the caller enumerates the
            // result.
            return DatabaseConnector.OpenCursor(Ident, cancelToken).Select(FromCursor);
        }

        /// <summary>
        /// Für ISplitEntry
        /// </summary>
        /// <param name="alias">Kontoname</param>
        /// <param name="budat">Buchungsdatum</param>
        /// <param name="lfdnr">Laufende Nr im Kontoauszug</param>
        /// <param name="zeit">Buchungszeit</param>
        /// <param name="spllfdnr">No. of split</param>
        /// <returns>Split or null</returns>
        public ISplitEntry GetByPK(string alias, DateTime budat, Int64 lfdnr, Int32 zeit, Int32 spllfdnr)
        {
            // Returns null when no row matches; SingleOrDefault throws if more than one row has
            // the same full key.
            return DatabaseConnector.OpenCursor(Ident, index: new IdxSpl1(alias, budat, lfdnr, zeit, spllfdnr), queryOperator: QueryOperator.Equal).Select(FromCursor).SingleOrDefault();
        }

        /// <summary>
        /// Löscht einen Split
        /// </summary>
        /// <param name="data">Split</param>
        /// <returns>bool</returns>
        public bool Delete(ISplitEntry data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(Ident, index: new IdxSpl1(data.Alias, data.BuDat, data.lfdnr, data.Zeit, data.SplLfdnr), queryOperator: QueryOperator.Equal))
            {
                // Only the first matching row is deleted and its result returned; the method
                // returns false when no row matches the key.
                return cursor.Delete();
            }

            return false;
        }

        /// <summary>
        /// Aktualisiert einen Split oder schreibt diesen in die Datenbank
        /// </summary>
        /// <param name="data">Split</param>
        /// <returns>bool</returns>
        public bool Update(ISplitEntry data)
        {
            // An existing row with the same full key is overwritten in place, and the method
            // returns on the first match.
            foreach (var cursor in DatabaseConnector.OpenCursor(Ident, index: new IdxSpl1(data.Alias, data.BuDat, data.lfdnr, data.Zeit, data.SplLfdnr), queryOperator: QueryOperator.Equal))
            {
                ToCursor(cursor, data);
                return cursor.Update();
            }

            // might not exist yet
            using (var db = DatabaseConnector.Get())
            {
                // Returns false when the connector or the table cannot be opened.
                using (var table = db?.OpenTable(Ident))
                {
                    if (table == null)
                        return false;

                    // Top(0) and Clear run before the fields are set, and the result of Update is
                    // returned unchanged.
                    var cursor = table.OpenCursor(1);
                    cursor.Top(0);
                    cursor.Clear();
                    ToCursor(cursor, data);
                    return cursor.Update();
                }
            }
        }

        /// <summary>
        /// Für ISplitEntry
        /// </summary>
        /// <returns>Eine neue ISplitEntry</returns>
        public ISplitEntry Create()
        {
            return new SplitEntry();
        }

        #region cursor helpers

        /// <summary>
        /// Überträgt einen Aufsplittungssatz in den Cursor
        /// </summary>
        /// <param name="c">ICursor</param>
        /// <param name="from">SplitEntry</param>
        private void ToCursor(ICursor c, ISplitEntry from)
        {
            c.SetString(43000, from.Alias);
            c.SetDateTime(43001, from.BuDat);
            c.SetInt(43002, from.Zeit);
            c.SetLong(43003, from.lfdnr);
            c.SetInt(43004, from.SplLfdnr);
            c.SetString(43005, from.WKZ);
            c.SetDecimal(43006, from.Betrag);
            c.SetString(43007, from.SH);
            c.SetString(43008, from.HS);
            c.SetString(43009, from.BetragDesc);
            c.SetString(43010, from.BetragAsc);
            c.SetString(43011, from.Info);
            c.SetString(43012, from.Kategorie);
            c.SetString(43013, from.UKategorie);
            c.SetLong(43014, from.HisLfdnr);
        }

        /// <summary>
        /// Für ISplitEntry
        /// </summary>
        /// <param name="c">ICursor</param>
        /// <returns>Ein neuer ISplitEntry</returns>
        public ISplitEntry FromCursor(ICursor c)
        {
            return new SplitEntry()
            {
                Alias = c.GetString(43000),
                BuDat = c.GetDateTime(43001),
                Zeit = c.GetInt(43002),
                lfdnr = c.GetLong(43003),
                SplLfdnr = c.GetInt(43004),
                WKZ = c.GetString(43005),
                Betrag = c.GetDecimal(43006),
                SH = c.GetString(43007),
                HS = c.GetString(43008),
                BetragDesc = c.GetString(43009),
                BetragAsc = c.GetString(43010),
                Info = c.GetString(43011),
                Kategorie = c.GetString(43012),
                UKategorie = c.GetString(43013),
                HisLfdnr = c.GetLong(43014)
            };
        }

        #endregion
        

        /// <inheritdoc />
        public IList<IEnumerable<T>> GetSplitEntriesForTransactionVolumes<T>(IEnumerable<ITransactionVolume> transactionVolumes, Func<ISplitEntry, T> convertMethod, CancellationToken cancelToken = default)
        {
            // Null or empty input returns null rather than an empty list.
            if (transactionVolumes == null || !transactionVolumes.Any())
                return null;

            // Holds one list per transaction, in input order, so result[i] always belongs to the
            // i-th transaction, even when it has no splits.
            var result = new List<IEnumerable<T>>();
            using (var db = DatabaseConnector.Get())
            {
                using (var table = db?.OpenTable(43000))
                {
                    if (table == null)
                        return null;

                    // The current alias controls seeking: the cursor is positioned only when the
                    // alias changes, and within one alias it only moves forward. Entries are
                    // therefore found only if transactions of the same alias arrive in ascending
                    // budat and lfdnr order.
                    var alias = string.Empty;
                    // Shared between transactions; it is false once the cursor has left the
                    // current transaction's rows or the table has no more rows.
                    var next = false;

                    // A single cursor serves the whole loop, so the row left by one transaction is
                    // the start for the next one.
                    var cursor = table.OpenCursor(1);
                    foreach (var ums in transactionVolumes)
                    {
                        if (ums.Alias != alias)
                        {
                            alias = ums.Alias;
                            // If no row exists at or after the key, an empty list is added for the
                            // transaction so positions still line up, and the next transaction
                            // positions the cursor again.
                            if (!cursor.IdxGreaterOrEqual(new IdxSpl6(ums.Alias,ums.BuDat,ums.lfdnr)))
                            {
                                alias = string.Empty;
                                result.Add(new List<T>());
                                continue;
                            }
                        }

                        // The list is added before it is filled, so splits added in the loop below
                        // appear in the result.
                        var l = new List<T>();
                        result.Add(l);
                        next = true;
                        do
                        {
                            // Rows are skipped while their key is below the transaction's alias,
                            // budat and lfdnr. The alias comparison here ignores case, while the
                            // match test below needs exact equality.
                            var aliasCompare = string.Compare(cursor.GetString(43000), ums.Alias, StringComparison.OrdinalIgnoreCase);
                            while (next && (aliasCompare < 0 ||
                                            aliasCompare == 0 && cursor.GetDateTime(43001) < ums.BuDat ||
                                            aliasCompare == 0 && cursor.GetDateTime(43001) == ums.BuDat && cursor.GetLong(43003) < ums.lfdnr))
                            {
                                next = cursor.Next();
                            }

                            // Example: for transactions A/d1/5 and A/d1/7 and rows A/d1/5/1,
                            // A/d1/5/2, A/d1/7/1, the first call seeks to 5/1, adds both rows of
                            // lfdnr 5 and stops on 7/1 with next false. The second call keeps the
                            // cursor there, matches 7/1, adds it, and ends when Next returns
                            // false.
                            if (next)
                            {
                                if (cursor.GetString(43000) == ums.Alias && cursor.GetLong(43003) == ums.lfdnr && cursor.GetDateTime(43001) == ums.BuDat)
                                {
                                    l.Add(convertMethod(FromCursor(cursor)));
                                }
                                else
                                {
                                    // A non-matching row ends this transaction but stays current,
                                    // so the next transaction with the same alias starts from it.
                                    next = false;
                                }

                                // Cancellation is checked once per examined row after its match
                                // test.
                                cancelToken.ThrowIfCancellationRequested();

                                if (next)
                                {
                                    next = cursor.Next();
                                }
                            }
                        } while (next);
                    }
                }
            }
            // Each transaction has one list, possibly empty; the lists are filled here and not
            // lazily.
            return result;
        }

        /// <inheritdoc />
        public IEnumerable<T> GetSplitEntriesForSpecificTransactionVolume<T>(long lfdnr, string alias, DateTime budat, Func<ISplitEntry, T> convertMethod, CancellationToken cancelToken = default)
        {
            // The method is an iterator, so the database and table are opened on the first
            // MoveNext and stay open until enumeration finishes or the enumerator is disposed.
            using (var db = DatabaseConnector.Get())
            {
                using (var table = db?.OpenTable(43000))
                {
                    // A missing table gives an empty sequence.
                    if (table == null)
                        yield break;

                    var cursor = table.OpenCursor(1);
                    // Nothing is returned when no row exists at or after the key.
                    if (cursor.IdxGreaterOrEqual(new IdxSpl6(alias, budat, lfdnr)))
                    {
                        do
                        {
                            // Stops at the first row whose alias, lfdnr or budat differs, using
                            // exact comparisons; rows are read in index-1 order.
                            if (cursor.GetString(43000) != alias || cursor.GetLong(43003) != lfdnr || cursor.GetDateTime(43001) != budat)
                                break;
                            yield return convertMethod(FromCursor(cursor));
                            // Cancellation is checked after each yielded entry, so a consumer that
                            // stops early never reaches it.
                            cancelToken.ThrowIfCancellationRequested();
                        } while (cursor.Next());
                    }
                }
            }
        }

        /// <inheritdoc />
        public IEnumerable<ISplitEntry> GetManualAccountEntries(string alias, CancellationToken cancelToken = default)
        {
            // Iterator as well; the connection lives as long as the enumeration.
            using (var db = DatabaseConnector.Get())
            {
                using (var table = db?.OpenTable(43000))
                {
                    if (table == null)
                        yield break;

                    var cursor = table.OpenCursor(1);
                    // Seeks to the lowest key of the alias (minimum date and zeros), so the loop
                    // visits every row of that alias.
                    if (cursor.IdxGreaterOrEqual(new IdxSpl1(alias, DateTime.MinValue, 0, 0, 0)))
                    {
                        do
                        {
                            // Ends at the first row of a different alias, which follows the
                            // alias's rows in index order.
                            if (cursor.GetString(43000) != alias)
                                break;

                            // manual account entries will have 0 for the lfdnr field ==> 0 stands for manual account entry
                            if (cursor.GetLong(43003) == 0)
                                yield return FromCursor(cursor);

                            // Checked for every row visited, including rows that are skipped,
                            // since the whole alias is scanned.
                            cancelToken.ThrowIfCancellationRequested();
                        } while (cursor.Next());
                    }
                }
            }
        }
    }
}
