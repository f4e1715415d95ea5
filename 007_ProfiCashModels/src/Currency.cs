/*
 * Holds one currency row whose identity is the WaehKz text alone; Equals accepts any ICurrency,
 * and GetHashCode hashes the same key.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class Currency : Model, ICurrency
    {
        public String WaehKz { get; set; }
        public String WaehBez { get; set; }
        public int WaehNk { get; set; }
        public decimal WaehBet { get; set; }
        public DateTime WaehDat { get; set; }


        private static String getPK(ICurrency obj)
        {
            return obj.WaehKz;
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is ICurrency)) return false;

            // Object.Equals treats two null keys as equal, so two currencies without a WaehKz
            // compare equal, and GetHashCode then falls back to 0 for both.
            return Object.Equals(getPK(this), getPK((ICurrency)obj));
        }

        public override int GetHashCode()
        {
            String pk = getPK(this);
            return pk == null ? 0 : pk.GetHashCode();
        }
    }
}
