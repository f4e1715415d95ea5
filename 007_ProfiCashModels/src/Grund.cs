/*
 * Holds a GRUNDTXT with its GRUNDLANG text, and identity is GRUNDTXT alone. Two entries with the
 * same GRUNDTXT are therefore equal whatever GRUNDLANG holds.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Grund : Model, IGrund
    {
        public string GRUNDTXT { get; set; }
        public string GRUNDLANG { get; set; }

        private static string getPK(IGrund obj)
        {
            return obj.GRUNDTXT;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is IGrund)
            {
                // Object.Equals handles null keys: two null GRUNDTXT values compare equal, and a
                // null against a set value does not.
                return Object.Equals(getPK(this), getPK((IGrund)obj));
            }
            return false;
        }

        public override int GetHashCode()
        {
            // A null GRUNDTXT gives a hash code of zero.
            return getPK(this)?.GetHashCode() ?? 0;
        }
    }
}
