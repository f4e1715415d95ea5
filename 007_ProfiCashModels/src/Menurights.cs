/*
 * Pairs a User and a Menue with an Art number, and treats two entries as the same when all three
 * fields match through their joined key.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Menurights : Model, IMenurights
    {
        public string User { get; set; }
        public int Art { get; set; }
        public string Menue { get; set; }
        /// <summary>
        /// Joins User, Art as text, then Menue: "U", 3 and "M" give "U3M". Null strings add
        /// nothing.
        /// </summary>
        static string getPK(IMenurights obj)
        {
            return obj.User + obj.Art.ToString() + obj.Menue;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is IMenurights))
            {
                return false;
            }
            return object.Equals(getPK(this), getPK((IMenurights)obj));
        }
        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
