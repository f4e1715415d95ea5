/*
 * Holds one address record of four AbsAdrTip text lines plus numeric fields, identified by
 * AbsAdrId alone. Equals accepts any ITipanetAdressen, and GetHashCode hashes the same id.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class TipanetAdressen : Model, ITipanetAdressen
    {
        public string AbsAdrId { get; set; }
        public int AbsAdrLkz { get; set; }
        public string AbsAdrIso { get; set; }
        public string AbsAdrTip1 { get; set; }
        public string AbsAdrTip2 { get; set; }
        public string AbsAdrTip3 { get; set; }
        public string AbsAdrTip4 { get; set; }
        public int LzbNr { get; set; }
        public long FrNr { get; set; }

        private static String getPK(ITipanetAdressen obj)
        {
            return obj.AbsAdrId;
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is ITipanetAdressen)) return false;

            // Two records whose AbsAdrId is null are equal, because Object.Equals returns true for
            // two nulls, and both hash to 0.
            return Object.Equals(getPK(this), getPK((ITipanetAdressen)obj));
        }

        public override int GetHashCode()
        {
            return getPK(this)?.GetHashCode() ?? 0;
        }
    }
}
