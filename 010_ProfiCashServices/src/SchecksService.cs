/*
 * Reads and writes check records in one database table, keyed by the pair of job number and
 * running number. Lookups, deletes and updates build an IdxSchecks1 key from both values and open
 * an equality cursor on it, while GetAll scans the whole table. FromCursor and ToCursor translate
 * between a row and a Schecks object. Update changes the matching row when one exists and
 * otherwise inserts a new row.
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
    [IoCRegistration(typeof(ISchecksService), IoCInstantiationType.Transient)]
    public class SchecksService : Service, ISchecksService
    {
        /// <summary>
        /// Exposes the table identifier that every cursor and table call in this class uses.
        /// </summary>
        public int Ident => ident;

        protected int ident = ProfiCash.Services.Database.Identifier.Schecks;


        public IEnumerable<ISchecks> GetAll(CancellationToken cancelToken = default(CancellationToken))
            => DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);

        /// <summary>
        /// Both jobNr and lfdnr must match; SingleOrDefault yields null with no match and throws
        /// when several rows share the pair.
        /// </summary>
        public ISchecks GetByPK(int jobNr, int lfdnr)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxSchecks1(jobNr, lfdnr), QueryOperator.Equal);
            return c.Select(FromCursor).SingleOrDefault();
        }

        /// <summary>
        /// Removes the first row matching the record's job number and running number and returns
        /// the delete result, or false when no such row exists.
        /// </summary>
        public bool Delete(ISchecks data)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxSchecks1(data.JobNr, data.lfdnr), QueryOperator.Equal);
            foreach (var item in c)
                return item.Delete();

            return false;  // Satzanweisung nicht ausführbar, da identische Id noch nicht vorhanden ist
        }

        /// <summary>
        /// No key is generated here: the caller sets JobNr and lfdnr, which both find an existing
        /// row and become the key of an inserted one.
        /// </summary>
        public bool Update(ISchecks data)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxSchecks1(data.JobNr, data.lfdnr), QueryOperator.Equal);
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
                // cursor.Update stores it as a new row.
                cursor.Top(0);
                cursor.Clear();
                ToCursor(cursor, data);
                return cursor.Update();
            }
        }

        public ISchecks Create()
            => new Schecks();

        /// <summary>
        /// The Saldo_EUR property is read from the Betrag_EUR column here and written to the same
        /// column in ToCursor, so the two mappers must change together.
        /// </summary>
        public ISchecks FromCursor(ICursor c)
            => new Schecks
            {
                JobNr = c.GetInt(Identifier.SchecksJobNr),
                lfdnr = c.GetInt(Identifier.SchecksLfdNr),
                Alias = c.GetString(Identifier.SchecksAlias),
                Datum = c.GetDateTime(Identifier.SchecksDatum),
                SPL_Datum = c.GetDateTime(Identifier.SchecksSPL_Datum),
                WKZ = c.GetString(Identifier.SchecksWkz),
                Betrag = c.GetDecimal(Identifier.SchecksBetrag),
                Saldo = c.GetDecimal(Identifier.SchecksSaldo),
                Saldo_EUR = c.GetDecimal(Identifier.SchecksBetrag_EUR),
                Schecknr = c.GetLong(Identifier.SchecksScheck_nr),
                Ktonr = c.GetLong(Identifier.SchecksKtonr),
                BLZ = c.GetInt(Identifier.SchecksBlz),
                IBAN = c.GetString(Identifier.SchecksIban),
                Info = c.GetString(Identifier.SchecksInfo),
                Kategorie = c.GetString(Identifier.SchecksKategorie),
                UKategorie = c.GetString(Identifier.SchecksUKategorie)
            };

        /// <summary>
        /// Writes all sixteen fields, key fields included, onto the cursor's current record; the
        /// caller commits with Update.
        /// </summary>
        private void ToCursor(ICursor c, ISchecks from)
        {
            c.SetInt(Identifier.SchecksJobNr, from.JobNr);
            c.SetInt(Identifier.SchecksLfdNr, from.lfdnr);
            c.SetString(Identifier.SchecksAlias, from.Alias);
            c.SetDateTime(Identifier.SchecksDatum, from.Datum);
            c.SetDateTime(Identifier.SchecksSPL_Datum, from.SPL_Datum);
            c.SetString(Identifier.SchecksWkz, from.WKZ);
            c.SetDecimal(Identifier.SchecksBetrag, from.Betrag);
            c.SetDecimal(Identifier.SchecksSaldo, from.Saldo);
            c.SetDecimal(Identifier.SchecksBetrag_EUR, from.Saldo_EUR);
            c.SetLong(Identifier.SchecksScheck_nr, from.Schecknr);
            c.SetLong(Identifier.SchecksKtonr, from.Ktonr);
            c.SetInt(Identifier.SchecksBlz, from.BLZ);
            c.SetString(Identifier.SchecksIban, from.IBAN);
            c.SetString(Identifier.SchecksInfo, from.Info);
            c.SetString(Identifier.SchecksKategorie, from.Kategorie);
            c.SetString(Identifier.SchecksUKategorie, from.UKategorie);
        }
        

        /// <summary>
        /// Composite key: values are stored in the order of the field list, job number first and
        /// lfdnr second, and must stay aligned with it.
        /// </summary>
        public class IdxSchecks1 : Index
        {
            public IdxSchecks1(int jobNr, int lfdnr)
                : base(1, new int[] { 33000, ProfiCash.Services.Database.Identifier.SchecksLfdNr })
            {
                StoreValues(jobNr, lfdnr);
            }
        }
    }
}
