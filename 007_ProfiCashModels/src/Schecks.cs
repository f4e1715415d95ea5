/*
 * Holds one record whose identity is JobNr and lfdnr together. Amounts, dates, account and
 * category fields take no part in equality.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Schecks : Model, ISchecks
    {
        public int JobNr { get; set; }
        public int lfdnr { get; set; }
        public string Alias { get; set; }
        public DateTime Datum { get; set; }
        /// <summary>
        /// Datum and SPL_Datum are non-nullable DateTime values and hold DateTime.MinValue until
        /// set.
        /// </summary>
        public DateTime SPL_Datum { get; set; }
        public string WKZ { get; set; }
        public decimal Betrag { get; set; }
        public decimal Saldo { get; set; }
        public decimal Saldo_EUR { get; set; }
        public long Schecknr { get; set; }
        public long Ktonr { get; set; }
        public int BLZ { get; set; }
        public string IBAN { get; set; }
        public string Info { get; set; }
        public string Kategorie { get; set; }
        public string UKategorie { get; set; }

        /// <summary>
        /// The underscore keeps the two numbers apart: JobNr 1 with lfdnr 23 gives "1_23", while
        /// JobNr 12 with lfdnr 3 gives "12_3". The formatted string is never null, so hashing needs
        /// no null check.
        /// </summary>
        private static string getPK(ISchecks obj)
        {
            return string.Format("{0}_{1}", obj.JobNr, obj.lfdnr);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is ISchecks)
            {
                return Object.Equals(getPK(this), getPK((ISchecks)obj));
            }
            return false;
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
