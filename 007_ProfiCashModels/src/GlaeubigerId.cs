/*
 * Holds an entry keyed by SEPA_LS_ID with Alias, Name and two address lines; equality and hashing
 * read only SEPA_LS_ID.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class GlaeubigerId : Model, IGlaeubigerId
    {
        public string SEPA_LS_ID { get; set; }
        public string Alias { get; set; }
        public string Name { get; set; }
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }

        private static string getPK(IGlaeubigerId obj)
        {
            return obj.SEPA_LS_ID;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is IGlaeubigerId)
            {
                // Inside the class, this two-argument Equals binds to the static object.Equals.
                // That method returns true for two null keys, so entries without a SEPA_LS_ID
                // compare equal.
                return Equals(getPK(this), getPK((IGlaeubigerId)obj));
            }
            return false;
        }

        /// <summary>
        /// A null SEPA_LS_ID gives a hash code of zero.
        /// </summary>
        public override int GetHashCode()
        {
            return getPK(this)?.GetHashCode() ?? 0;
        }
    }
}
