/*
 * Holds one reporting record of amounts, references and dates. Its identity is a text key built
 * from LfdNrAuf, LfdNrHis, Timestamp and IZV0_AZV1, and every other property, Betrag included, is
 * ignored by Equals and GetHashCode.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class DataReporting : Model, IDataReporting
    {
        public long LfdNrAuf { get; set; }
        public long LfdNrHis { get; set; }
        public long Timestamp { get; set; }
        public DateTime Buchdatum { get; set; }
        public String Formular { get; set; }
        public int Art { get; set; }
        public int Belegart { get; set; }
        public int DKZ { get; set; }
        /// <summary>
        /// Betrag, like WertpAnz and WertpBetr, is a whole number (long), unlike the decimal
        /// amounts used by other models here.
        /// </summary>
        public long Betrag { get; set; }
        public String WKZ { get; set; }
        public Boolean Storno { get; set; }
        public String LKZ { get; set; }
        public String LKZBez { get; set; }
        public String VKZ { get; set; }
        public String Zweck { get; set; }
        public int WNR { get; set; }
        public String WNRBez { get; set; }
        public String ISIN { get; set; }
        public String ISINBEZ { get; set; }
        public long WertpAnz { get; set; }
        public long WertpBetr { get; set; }
        public String Investor { get; set; }
        public DateTime ErstDatum { get; set; }
        public String AAlias { get; set; }
        public int BUBAFrNr { get; set; }
        public int Radio_Z10 { get; set; }
        public int IZV0_AZV1 { get; set; }


        private static String getPK(IDataReporting obj)
        {
            // The four numbers are joined with no separator, so 1, 2, 3 and 0 give "1230". The key
            // is never null, so GetHashCode needs no null check.
            return obj.LfdNrAuf.ToString() + obj.LfdNrHis.ToString() + obj.Timestamp.ToString() + obj.IZV0_AZV1.ToString();
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is IDataReporting)) return false;

            return Object.Equals(getPK(this), getPK((IDataReporting)obj));
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
