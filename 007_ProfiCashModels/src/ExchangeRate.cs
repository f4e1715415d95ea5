using ProfiCash.Interfaces.Models;
using System;

namespace ProfiCash.Models
{
    public class ExchangeRate : Model, IExchangeRate
    {
        public string KurFremd { get; set; }
        public string KurLand { get; set; }
        public Decimal KurKurs { get; set; }
        public DateTime KurDatum { get; set; }
        public string KurEur { get; set; }
        /// <summary>
        /// Only the foreign currency code is the key, so two rates for the same currency on
        /// different dates compare equal.
        /// </summary>
        static string getPK(IExchangeRate obj)
        {
            return obj.KurFremd;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is IExchangeRate))
            {
                return false;
            }
            return object.Equals(getPK(this), getPK((IExchangeRate)obj));
        }
        /// <summary>
        /// A null KurFremd gives a hash code of zero, as Equals treats two null keys as equal.
        /// </summary>
        public override int GetHashCode()
        {
            return getPK(this)?.GetHashCode() ?? 0;
        }
    }
}
