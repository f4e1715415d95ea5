/*
 * Holds one record keyed by its Iso text: Equals matches any IStp with the same Iso, and
 * GetHashCode hashes it, yielding 0 when Iso is null. Name, the three dates and the NotEu flag do
 * not affect identity.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class Stp : Model, IStp
    {
        public String Iso { get; set; }
        public String Name { get; set; }
        public DateTime Datum { get; set; }
        public DateTime DatumSepa { get; set; }
        public DateTime DatumEu { get; set; }
        public Boolean NotEu { get; set; }


        private static String getPK(IStp obj)
        {
            return obj.Iso;
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is IStp)) return false;

            return Object.Equals(getPK(this), getPK((IStp)obj));
        }

        public override int GetHashCode()
        {
            return getPK(this)?.GetHashCode() ?? 0;
        }
    }
}
