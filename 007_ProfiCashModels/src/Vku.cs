/*
 * Holds one record identified by A followed by B; C and Vorbeleg do not affect Equals or
 * GetHashCode.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class Vku : Model, IVku
    {
        public String A { get; set; }
        public String C { get; set; }
        public String B { get; set; }
        public String Vorbeleg { get; set; }

        private static String getPK(IVku obj)
        {
            // The parts are joined with no separator, and a null part adds nothing: A "1" and B
            // "23" give "123". The result is never null.
            return obj.A + obj.B;
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is IVku)) return false;

            return Object.Equals(getPK(this), getPK((IVku)obj));
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
