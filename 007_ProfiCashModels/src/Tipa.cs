/*
 * Holds one entry keyed by LKZ, with flags UEB, SCH and GEB, decimal pairs UEBVON/UEBBIS and
 * SCHVON/SCHBIS, and strings WKZ and NAME. Only LKZ feeds Equals and GetHashCode.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Tipa : Model, ITipa
    {
        public string LKZ { get; set; }
        public bool UEB { get; set; }
        public bool SCH { get; set; }
        public decimal UEBVON { get; set; }
        public decimal UEBBIS { get; set; }
        public decimal SCHVON { get; set; }
        public decimal SCHBIS { get; set; }
        public int LKZKURZ { get; set; }
        public string WKZ { get; set; }
        public string NAME { get; set; }
        public bool GEB { get; set; }

        private static string getPK(ITipa obj)
        {
            return obj.LKZ;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is ITipa)
            {
                // Object.Equals treats two null LKZ values as equal, while a null LKZ against a
                // set one does not match; a non-ITipa argument returns false.
                return Object.Equals(getPK(this), getPK((ITipa)obj));
            }
            return false;
        }

        public override int GetHashCode()
        {
            // A null LKZ gives a hash code of zero.
            return getPK(this)?.GetHashCode() ?? 0;
        }
    }
}
