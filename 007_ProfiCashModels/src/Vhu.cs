/*
 * Holds one row keyed by Datum plus lfdnr, with Saldo amounts and U_ and H_ fields. Equals accepts
 * any IVhu, and Equals and GetHashCode use the same key text.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models.TransactionVolume;


    public class Vhu : Model, IVhu
    {
        public DateTime Datum { get; set; }
        public int lfdnr { get; set; }
        public decimal Saldo { get; set; }
        public decimal Saldo_EUR { get; set; }
        public String SH { get; set; }
        public String U_Alias { get; set; }
        public DateTime U_BuDat { get; set; }
        public int U_Zeit { get; set; }
        public long U_lfdnr { get; set; }
        public long H_VON_NR { get; set; }
        public long H_BIS_NR { get; set; }
        public int U_EBLZ { get; set; }
        public long U_EKtoNr { get; set; }
        public String U_EIBAN { get; set; }
        public String Auf_ID { get; set; }


        private static String getPK(IVhu obj)
        {
            // DateTime.ToString() follows the current culture and includes the time, and lfdnr
            // follows with no separator, so for lfdnr 3 the key is the date text with "3"
            // appended. The key text therefore depends on the culture in effect.
            return obj.Datum.ToString() + obj.lfdnr.ToString();
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is IVhu)) return false;

            return Object.Equals(getPK(this), getPK((IVhu)obj));
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
