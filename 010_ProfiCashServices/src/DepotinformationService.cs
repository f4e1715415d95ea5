// DepotinformationService.cs - ProfiCash.Services.DepotinformationService: Dienstklasse für Tabelle 'Depotinformation'

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Models;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    /// <summary>
    /// Maps the Depotinformation table to IDepotinformation records. Reads go through
    /// DatabaseConnector cursors and FromCursor; writes go through ToCursor followed by cursor
    /// Update or Delete. GetByAlias, GetByPK, Delete and Update locate rows with the IdxWpd1 key
    /// (ALIAS, WPREFCODE, WPREFART, LFDNR, STATUS).
    /// </summary>
    [IoCRegistration(typeof(IDepotinformationService))]
    public class DepotinformationService : Service, IDepotinformationService
    {
        /// <summary>
        /// Tabellen-Id Depotinformation
        /// </summary>
        protected int ident = 62000;

        /// <summary>
        /// An index key pairs an index number with the column ids of its key parts, and StoreValues
        /// takes the values in that same order. Going by FromCursor, these ids are ALIAS,
        /// WPREFCODE, WPREFART, LFDNR and STATUS.
        /// </summary>
        public class IdxWpd0 : ProfiCash.Services.Database.Index
        {
            public IdxWpd0(String alias, String wprefcode, Int32 wprefart, Int64 lfdnr, Int32 status) : base(0, new[] { 62000, 62006, 62007, 62001, 62047 })
            {
                StoreValues(new Object[] { alias, wprefcode, wprefart, lfdnr, status });
            }
        }

        /// <summary>
        /// Same key columns as IdxWpd0, but with index number 1. This is the key passed to the
        /// cursor by GetByAlias, GetByPK, Delete and Update.
        /// </summary>
        public class IdxWpd1 : ProfiCash.Services.Database.Index
        {
            public IdxWpd1(String alias, String wprefcode, Int32 wprefart, Int64 lfdnr, Int32 status) : base(1, new[] { 62000, 62006, 62007, 62001, 62047 })
            {
                StoreValues(new Object[] { alias, wprefcode, wprefart, lfdnr, status });
            }
        }

        /// <summary>
        /// Keys by ALIAS, WPNAME, LFDNR and STATUS, so values must be given in that order.
        /// </summary>
        public class IdxWpd2 : ProfiCash.Services.Database.Index
        {
            public IdxWpd2(String alias, String wpname, Int64 lfdnr, Int32 status) : base(2, new[] { 62000, 62005, 62001, 62047 })
            {
                StoreValues(new Object[] { alias, wpname, lfdnr, status });
            }
        }

        /// <summary>
        /// Index number 3 over the same five columns as IdxWpd0 and IdxWpd1.
        /// </summary>
        public class IdxWpd3 : ProfiCash.Services.Database.Index
        {
            public IdxWpd3(String alias, String wprefcode, Int32 wprefart, Int64 lfdnr, Int32 status) : base(3, new[] { 62000, 62006, 62007, 62001, 62047 })
            {
                StoreValues(new Object[] { alias, wprefcode, wprefart, lfdnr, status });
            }
        }

        /// <summary>
        /// Tabellen-Id
        /// </summary>
        public int Ident
        {
            // The same table id is passed to every OpenCursor and OpenTable call in this class.
            get { return ident; }
        }

        /// <summary>
        /// Lesen aller Datensätze der Tabelle Depotinformation.
        /// </summary>
        /// <returns>Datensätze</returns>
        public IEnumerable<IDepotinformation> GetAll(IDbContext ctx)
        {
            // Uses the caller's context. Any IDbContext that is not a DbContext is handed over as
            // null by the as-cast.
            return DatabaseConnector.OpenCursor((ctx as DbContext), ident)
                .Select(c => FromCursor(c));
        }

        /// <summary>
        /// Lesen aller Datensätze der Tabelle Depotinformation.
        /// </summary>
        /// <returns>Datensätze</returns>
        public IEnumerable<IDepotinformation> GetAll(CancellationToken cancelToken = default)
        {
            // Opens a cursor over the whole table; each row is mapped only when the sequence
            // reaches it.
            return DatabaseConnector.OpenCursor(ident, cancelToken)
                .Select(c => FromCursor(c));
        }

        /// <summary>
        /// Lesen aller Datensätze der Tabelle Depotinformation zu einem gegebenen Alias.
        /// </summary>
        /// <returns>Datensätze</returns>
        public IEnumerable<IDepotinformation> GetByAlias(string alias, CancellationToken cancelToken = default)
        {
            // Iterator: the connection and the table stay open until enumeration ends or the
            // enumerator is disposed. If Get returns null or the table cannot be opened, the
            // sequence is empty.
            using (var db = DatabaseConnector.Get(null, ProfiCashContext.Passwd))
            {
                using (var table = db?.OpenTable(ident))
                {
                    if (table == null) yield break;

                    var cursor = table.OpenCursor();
                    // Seeks to the first key not less than the given alias with an empty code and
                    // zero type, number and status. ok reports whether the seek found a row.
                    var ok = cursor.IdxGreaterOrEqual(new IdxWpd1(alias, String.Empty, 0, 0, 0));

                    // Moves forward while ALIAS still equals alias; the first row of another alias
                    // or the end of the rows ends the sequence. Example: rows keyed D1/A, D1/B and
                    // D2/A, with alias D1, yield two records.
                    while (ok && cursor.GetString(62000) == alias)
                    {
                        // Each record is built from the current row before Next moves the cursor,
                        // so the consumer gets a new model holding the values read.
                        yield return FromCursor(cursor);
                        ok = cursor.Next();
                        // Cancellation is checked only after moving on, when the consumer asks for
                        // the next record. A cancelled enumeration ends with
                        // OperationCanceledException, not with a normal end of sequence.
                        cancelToken.ThrowIfCancellationRequested();
                    }
                }
            }
        }
        /// <summary>
        /// Lesen eines einzelnen Datensatzes der Tabelle Depotinformation.
        /// </summary>
        /// <param name="alias">Alias</param>
        /// <param name="wprefcode">Wertpapierreferenz-Code</param>
        /// <param name="wprefart">WP-Referenzart</param>
        /// <param name="lfdnr">Laufende Nummer</param>
        /// <param name="status">Datensatzstatus</param>
        /// <returns>Datensatz</returns>
        public IDepotinformation GetByPK(String alias, String wprefcode, Int32 wprefart, Int64 lfdnr, Int32 status)
        {
            // Matches the full IdxWpd1 key exactly. Returns null when no row matches;
            // SingleOrDefault throws InvalidOperationException if more than one row does.
            return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxWpd1(alias, wprefcode, wprefart, lfdnr, status), QueryOperator.Equal, CancellationToken.None)
                .Select(c => FromCursor(c))
                .SingleOrDefault();
        }

        /// <summary>
        /// Löschen eines Datensatzes.
        /// </summary>
        /// <param name="data">Zu löschender Datensatz</param>
        /// <returns>Success</returns>
        public bool Delete(IDepotinformation data)
        {
            // Only the first row matching the full key is deleted; returning inside the foreach
            // ends the enumeration immediately.
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxWpd1(data.ALIAS, data.WPREFCODE, data.WPREFART, data.LFDNR, data.STATUS), QueryOperator.Equal, CancellationToken.None))
            {
                return c.Delete();
            }
            // If no row has this key, nothing is deleted and the method returns false.
            return false;
        }

        /// <summary>
        /// Update eines Datensatzes. Wenn der Datensatz noch nicht existiert wird er eingefügt.
        /// </summary>
        /// <param name="data">Datensatz</param>
        /// <returns>Success</returns>
        public bool Update(IDepotinformation data)
        {
            // For an existing row, all 48 columns, key columns included, are overwritten from data
            // and written back with Update.
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxWpd1(data.ALIAS, data.WPREFCODE, data.WPREFART, data.LFDNR, data.STATUS), QueryOperator.Equal, CancellationToken.None))
            {
                ToCursor(c, data);

                return c.Update();
            }

            // If no row matches, the record is written as a new row through a separately opened
            // connection and table. The method returns false if the table cannot be opened.
            using (var db = DatabaseConnector.Get(null, ProfiCashContext.Passwd))
            {
                using (var table = db?.OpenTable(ident))
                {
                    if (table == null) return false;

                    var cursor = table.OpenCursor();

                    // Top and then Clear run before any column is set. ToCursor then sets all 48
                    // columns, so no value comes from whatever row the cursor was on.
                    cursor.Top();
                    cursor.Clear();

                    ToCursor(cursor, data);

                    // The result of this Update is the result of the whole insert path.
                    return cursor.Update();
                }
            }
        }

        /// <summary>
        /// Erstellt einen neuen leeren Datensatz
        /// </summary>
        /// <returns>Datensatz</returns>
        public IDepotinformation Create()
        {
            // Returns an unsaved model; nothing is stored until it is passed to Update.
            return new ProfiCash.Models.Depotinformation();
        }

        /// <summary>
        /// Liest den durch den Dateneinstiegspunkt definierten aktuellen Datensatz
        /// und gibt ein Exemplar vom Typ IDepotinformation zurück
        /// </summary>
        /// <param name="cursor">Dateneinstiegspunkt</param>
        /// <returns>Datensatz</returns>
        public IDepotinformation FromCursor(ICursor cursor)
        {
            // Column ids run from 62000 to 62047, one for each property. Each Get* type must match
            // the Set* call for the same id in ToCursor, so adding or changing a column means
            // editing both methods.
            return new ProfiCash.Models.Depotinformation()
            {
                ALIAS = cursor.GetString(62000),
                LFDNR = cursor.GetLong(62001),
                GESAMTWERT = cursor.GetDecimal(62002),
                GESAMTWKZ = cursor.GetString(62003),
                STICHTAG = cursor.GetDateTime(62004),
                WPNAME = cursor.GetString(62005),
                WPREFCODE = cursor.GetString(62006),
                WPREFART = cursor.GetInt(62007),
                WPANZAHL = cursor.GetDecimal(62008),
                WPKURS = cursor.GetDecimal(62009),
                KURSWKZ = cursor.GetString(62010),
                KURSDATUM = cursor.GetDateTime(62011),
                STCKZINS_N = cursor.GetDecimal(62012),
                ZINSTAGE_N = cursor.GetInt(62013),
                ZINSWKZ_N = cursor.GetString(62014),
                STCKZINS_P = cursor.GetDecimal(62015),
                ZINSTAGE_P = cursor.GetInt(62016),
                ZINSWKZ_P = cursor.GetString(62017),
                DEVKURS = cursor.GetDecimal(62018),
                WPWERT = cursor.GetDecimal(62019),
                WERTWKZ = cursor.GetString(62020),
                CODEWORT = cursor.GetString(62021),
                DEPOTWKZ = cursor.GetString(62022),
                WPART = cursor.GetInt(62023),
                ABRECHART = cursor.GetInt(62024),
                LAGERLAND = cursor.GetString(62025),
                VERWAHRART = cursor.GetInt(62026),
                BRANCHE = cursor.GetInt(62027),
                EMITLAND = cursor.GetString(62028),
                EMITKEY = cursor.GetInt(62029),
                SPERRE = cursor.GetDateTime(62030),
                SPERRTEXT = cursor.GetString(62031),
                FAELLIG = cursor.GetDateTime(62032),
                SYMBOL = cursor.GetString(62033),
                SCHLUESSEL = cursor.GetString(62034),
                VERFALL = cursor.GetString(62035),
                BASISPREIS = cursor.GetDecimal(62036),
                BASISWKZ = cursor.GetString(62037),
                BUCHVERS = cursor.GetInt(62038),
                UNIT = cursor.GetString(62039),
                UNDERLYING = cursor.GetString(62040),
                KAUFKURS_J = cursor.GetBool(62041),
                KAUFSUMME = cursor.GetDecimal(62042),
                KAUFDATUM = cursor.GetDateTime(62043),
                KAT = cursor.GetString(62044),
                UKAT = cursor.GetString(62045),
                INFO = cursor.GetString(62046),
                STATUS = cursor.GetInt(62047)
            };
        }

        /// <summary>
        /// Schreibt einen Datensatz in den aktuellen Datensatz des Dateneinstiegspunkts
        /// </summary>
        /// <param name="cursor">Dateneinstiegspunkt</param>
        /// <param name="from">Datensatz</param>
        private void ToCursor(ICursor cursor, IDepotinformation from)
        {
            // Writes only into the cursor's current record; storing it is left to the Update call
            // that follows in Update.
            cursor.SetString(62000, from.ALIAS);
            cursor.SetLong(62001, from.LFDNR);
            cursor.SetDecimal(62002, from.GESAMTWERT);
            cursor.SetString(62003, from.GESAMTWKZ);
            cursor.SetDateTime(62004, from.STICHTAG);
            cursor.SetString(62005, from.WPNAME);
            // Key columns are written as well. A row found by the key in data therefore keeps that
            // same key after the write.
            cursor.SetString(62006, from.WPREFCODE);
            cursor.SetInt(62007, from.WPREFART);
            cursor.SetDecimal(62008, from.WPANZAHL);
            cursor.SetDecimal(62009, from.WPKURS);
            cursor.SetString(62010, from.KURSWKZ);
            cursor.SetDateTime(62011, from.KURSDATUM);
            cursor.SetDecimal(62012, from.STCKZINS_N);
            cursor.SetInt(62013, from.ZINSTAGE_N);
            cursor.SetString(62014, from.ZINSWKZ_N);
            cursor.SetDecimal(62015, from.STCKZINS_P);
            cursor.SetInt(62016, from.ZINSTAGE_P);
            cursor.SetString(62017, from.ZINSWKZ_P);
            cursor.SetDecimal(62018, from.DEVKURS);
            cursor.SetDecimal(62019, from.WPWERT);
            cursor.SetString(62020, from.WERTWKZ);
            cursor.SetString(62021, from.CODEWORT);
            cursor.SetString(62022, from.DEPOTWKZ);
            cursor.SetInt(62023, from.WPART);
            cursor.SetInt(62024, from.ABRECHART);
            cursor.SetString(62025, from.LAGERLAND);
            cursor.SetInt(62026, from.VERWAHRART);
            cursor.SetInt(62027, from.BRANCHE);
            cursor.SetString(62028, from.EMITLAND);
            cursor.SetInt(62029, from.EMITKEY);
            cursor.SetDateTime(62030, from.SPERRE);
            cursor.SetString(62031, from.SPERRTEXT);
            cursor.SetDateTime(62032, from.FAELLIG);
            cursor.SetString(62033, from.SYMBOL);
            cursor.SetString(62034, from.SCHLUESSEL);
            cursor.SetString(62035, from.VERFALL);
            cursor.SetDecimal(62036, from.BASISPREIS);
            cursor.SetString(62037, from.BASISWKZ);
            cursor.SetInt(62038, from.BUCHVERS);
            cursor.SetString(62039, from.UNIT);
            cursor.SetString(62040, from.UNDERLYING);
            // KAUFKURS_J is the only boolean column, read with GetBool in FromCursor.
            cursor.SetBool(62041, from.KAUFKURS_J);
            cursor.SetDecimal(62042, from.KAUFSUMME);
            cursor.SetDateTime(62043, from.KAUFDATUM);
            cursor.SetString(62044, from.KAT);
            cursor.SetString(62045, from.UKAT);
            cursor.SetString(62046, from.INFO);
            // STATUS is the last key part of IdxWpd0, IdxWpd1 and IdxWpd3.
            cursor.SetInt(62047, from.STATUS);
        }
    }
}
