/*
 * Holds one row of country data whose identity is LanCode alone. Two objects are equal when both
 * implement ICountry and their LanCode values give the same text, and GetHashCode hashes that same
 * text, so equal objects hash alike.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class Country : Model, ICountry
    {
        public int LanCode { get; set; }
        public String LanBez { get; set; }
        public String LanKurzBez { get; set; }
        public String LanWae1 { get; set; }
        public String LanWae2 { get; set; }
        public String LanWae3 { get; set; }
        public String LanLeit { get; set; }
        public String LanIso { get; set; }
        public int Lan3611 { get; set; }
        public String LanZus { get; set; }
        public DateTime LanDat { get; set; }


        /// <summary>
        /// For example, LanCode 5 gives "5"; int.ToString never returns null, so GetHashCode needs
        /// no null check.
        /// </summary>
        private static String getPK(ICountry obj)
        {
            return obj.LanCode.ToString();
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is ICountry)) return false;

            return Object.Equals(getPK(this), getPK((ICountry)obj));
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
