/*
 * Holds one balance record whose identity is the string built from Alias, Sort and Datum. The two
 * AsDecimal properties turn the stored amounts plus their sign strings into signed values.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Balance : Model, IBalance
    {
        /// <summary>
        /// Negates StartSld only when StartSH is exactly "-"; null, "+" or any other text leaves it
        /// positive. For example, StartSld 150.00 with StartSH "-" gives -150.00, and
        /// EndSldAsDecimal below works the same way.
        /// </summary>
        public decimal StartSldAsDecimal
        {
            get
            {
                return this.StartSH == "-" ? -this.StartSld : this.StartSld;
            }
        }
        public decimal EndSldAsDecimal
        {
            get
            {
                return this.EndSH == "-" ? -this.EndSld : this.EndSld;
            }
        }

        public string Alias { get; set; }
        public string Sort { get; set; }
        public int AuszugsNr { get; set; }
        public DateTime Datum { get; set; }
        public decimal SumHaben { get; set; }
        public decimal SumSoll { get; set; }
        public decimal StartSld { get; set; }
        public string StartSH { get; set; }
        public decimal EndSld { get; set; }
        public string EndSH { get; set; }
        public int Typ { get; set; }
        public string WKZ { get; set; }
        public int BLZ { get; set; }
        public long KontoNr { get; set; }

        /// <summary>
        /// Concatenation turns a null Alias or Sort into empty text, so the key and the hash never
        /// throw. Datum is formatted with DateTime.ToString in the current culture.
        /// </summary>
        private static string getPK(IBalance obj)
        {
            return obj.Alias + obj.Sort + obj.Datum.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is IBalance)
            {
                return Object.Equals(getPK(this), getPK((IBalance)obj));
            }
            return false;
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
