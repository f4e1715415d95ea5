// ExchangeRateService.cs - ProfiCash.Services.ExchangeRateService: Dienstklasse für Tabelle 'ExchangeRate'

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
    /// Table service for exchange rates, table id 29000, with one record per foreign currency code.
    /// </summary>
    [IoCRegistration(typeof(IExchangeRateService))]
    public class ExchangeRateService : Service, IExchangeRateService
    {
        /// <summary>
        /// Tabellen-Id ExchangeRate
        /// </summary>
        protected int ident = 29000;

        /// <summary>
        /// Indexes 0 and 1 key only by the foreign currency; index 2 adds the country column.
        /// </summary>
        public class IdxKur0 : ProfiCash.Services.Database.Index
        {
            public IdxKur0(String kurfremd) : base(0, new[] { 29000 })
            {
                StoreValues(new Object[] { kurfremd });
            }
        }

        public class IdxKur1 : ProfiCash.Services.Database.Index
        {
            public IdxKur1(String kurfremd) : base(1, new[] { 29000 })
            {
                StoreValues(new Object[] { kurfremd });
            }
        }

        public class IdxKur2 : ProfiCash.Services.Database.Index
        {
            public IdxKur2(String kurfremd, String kurland) : base(2, new[] { 29000, 29001 })
            {
                StoreValues(new Object[] { kurfremd, kurland });
            }
        }

        /// <summary>
        /// Tabellen-Id
        /// </summary>
        public int Ident
        {
            get { return ident; }
        }

        /// <summary>
        /// Lesen aller Datensätze der Tabelle ExchangeRate.
        /// </summary>
        /// <returns>Datensätze</returns>
        public IEnumerable<IExchangeRate> GetAll(CancellationToken cancelToken = default)
        {
            return DatabaseConnector.OpenCursor(ident, cancelToken)
                .Select(c => FromCursor(c));
        }

        /// <summary>
        /// Lesen eines einzelnen Datensatzes der Tabelle ExchangeRate.
        /// </summary>
        /// <param name="kurfremd">Fremdwährung</param>
        /// <returns>Datensatz</returns>
        public IExchangeRate GetByPK(String kurfremd)
        {
            // Looks up by currency alone through index 1; null when the currency has no rate
            // stored.
            return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxKur1(kurfremd), QueryOperator.Equal, CancellationToken.None)
                .Select(c => FromCursor(c))
                .SingleOrDefault();
        }

        /// <summary>
        /// Löschen eines Datensatzes.
        /// </summary>
        /// <param name="data">Zu löschender Datensatz</param>
        /// <returns>Success</returns>
        public bool Delete(IExchangeRate data)
        {
            // Deletes at most the first record found for the currency; false when none exists.
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxKur1(data.KurFremd), QueryOperator.Equal, CancellationToken.None))
            {
                return c.Delete();
            }
            return false;
        }

        /// <summary>
        /// Update eines Datensatzes. Wenn der Datensatz noch nicht existiert wird er eingefügt.
        /// </summary>
        /// <param name="data">Datensatz</param>
        /// <returns>Success</returns>
        public bool Update(IExchangeRate data)
        {
            // Overwrites the stored rate for this currency, or falls through to insert one when
            // none exists.
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxKur1(data.KurFremd), QueryOperator.Equal, CancellationToken.None))
            {
                ToCursor(c, data);

                return c.Update();
            }

            using (var db = DatabaseConnector.Get(null, ProfiCashContext.Passwd))
            {
                using (var table = db?.OpenTable(ident))
                {
                    if (table == null) return false;

                    var cursor = table.OpenCursor();

                    // Clearing the buffer after moving to the top makes the following Update
                    // insert a fresh record instead of changing the current one.
                    cursor.Top();
                    cursor.Clear();

                    ToCursor(cursor, data);

                    return cursor.Update();
                }
            }
        }

        /// <summary>
        /// Erstellt einen neuen leeren Datensatz
        /// </summary>
        /// <returns>Datensatz</returns>
        public IExchangeRate Create()
        {
            return new ProfiCash.Models.ExchangeRate();
        }

        /// <summary>
        /// Liest den durch den Dateneinstiegspunkt definierten aktuellen Datensatz
        /// und gibt ein Exemplar vom Typ IExchangeRate zurück
        /// </summary>
        /// <param name="cursor">Dateneinstiegspunkt</param>
        /// <returns>Datensatz</returns>
        public IExchangeRate FromCursor(ICursor cursor)
        {
            return new ProfiCash.Models.ExchangeRate()
            {
                KurFremd = cursor.GetString(29000),
                KurLand = cursor.GetString(29001),
                KurKurs = cursor.GetDecimal(29002),
                KurDatum = cursor.GetDateTime(29003),
                KurEur = cursor.GetString(29004)
            };
        }

        /// <summary>
        /// Schreibt einen Datensatz in den aktuellen Datensatz des Dateneinstiegspunkts
        /// </summary>
        /// <param name="cursor">Dateneinstiegspunkt</param>
        /// <param name="from">Datensatz</param>
        private void ToCursor(ICursor cursor, IExchangeRate from)
        {
            cursor.SetString(29000, from.KurFremd);
            cursor.SetString(29001, from.KurLand);
            cursor.SetDecimal(29002, from.KurKurs);
            cursor.SetDateTime(29003, from.KurDatum);
            cursor.SetString(29004, from.KurEur);
        }
    }
}
