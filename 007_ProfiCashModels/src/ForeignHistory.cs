/*
 * Holds one history record of the His fields, identified only by HisLfd: Equals matches any
 * IForeignHistory whose HisLfd gives the same text, and GetHashCode hashes that text. Most fields
 * match ForeignOrders with His in place of Auf. The HisAbs and HisEmp groups share their suffixes
 * one for one, from Id through B3.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class ForeignHistory : Model, IForeignHistory
    {
        public int LS_Art { get; set; }
        public long HisLfd { get; set; }
        public String HisAbsId { get; set; }
        public String HisAbsNa { get; set; }
        public String HisAbsLk { get; set; }
        public String HisAbsSw { get; set; }
        public String HisAbsKt { get; set; }
        public String HisAbsB1 { get; set; }
        public String HisAbsB2 { get; set; }
        public String HisAbsB3 { get; set; }
        public String HisOption { get; set; }
        public String HisEmpId { get; set; }
        public String HisEmpNa { get; set; }
        public String HisEmpLk { get; set; }
        public String HisEmpSw { get; set; }
        public String HisEmpKt { get; set; }
        public String HisEmpB1 { get; set; }
        public String HisEmpB2 { get; set; }
        public String HisEmpB3 { get; set; }
        /// <summary>
        /// HisFaell and the other DateTime fields cannot be null, so an unset date reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime HisFaell { get; set; }
        public String HisArt { get; set; }
        public String HisZusa { get; set; }
        /// <summary>
        /// HisBetr, HisKurs, HisGeb and HisNetto are decimals that default to 0, so an unset value
        /// cannot be told apart from a real zero.
        /// </summary>
        public decimal HisBetr { get; set; }
        public decimal HisKurs { get; set; }
        public decimal HisGeb { get; set; }
        public decimal HisNetto { get; set; }
        public String HisZweck1 { get; set; }
        public String HisZweck2 { get; set; }
        public String HisZweck3 { get; set; }
        public String HisZweck4 { get; set; }
        public DateTime HisDatAus1 { get; set; }
        public String HisAbsRef { get; set; }
        public String HisTrCode { get; set; }
        public DateTime HisDatRec1 { get; set; }
        public String HisEmpRef { get; set; }
        public DateTime HisDatAus2 { get; set; }
        public String HisWkz { get; set; }
        public Boolean HisMeldkz { get; set; }
        public String HisMeldAnz { get; set; }
        public String HisNeu { get; set; }
        public String HisGebZuL { get; set; }
        public int HisJobnr { get; set; }
        public int HisW1 { get; set; }
        public int HisW2 { get; set; }
        public int HisW3 { get; set; }
        public int HisW4 { get; set; }
        public String HisWText { get; set; }
        public String HisOrd1 { get; set; }
        public String HisOrd2 { get; set; }
        public int HisLfdBan { get; set; }
        public int HisGrp { get; set; }
        public String HisTurnus { get; set; }
        public DateTime HisEnde { get; set; }
        public DateTime HisLAusf { get; set; }
        public DateTime HisBegin { get; set; }
        public Boolean HisAbr { get; set; }
        /// <summary>
        /// HisEurGeg, HisKursEur, HisBetr95 and HisKurs95 are stored as separate decimals. Nothing
        /// here derives one from another, so each must be set on its own.
        /// </summary>
        public decimal HisEurGeg { get; set; }
        public String HisStell { get; set; }
        public decimal HisKursEur { get; set; }
        public decimal HisBetr95 { get; set; }
        public decimal HisKurs95 { get; set; }
        /// <summary>
        /// HisRW1 is a Boolean here, while the matching AufRW1 in ForeignOrders is an int, so
        /// values copied between the two need converting.
        /// </summary>
        public Boolean HisRW1 { get; set; }
        public long HisAuflfd { get; set; }
        public String HisBelegNr { get; set; }
        public String HisAbsIdGe { get; set; }
        public long HisKtoGeb { get; set; }
        public int HisBLZGeb { get; set; }
        public String HisWKZGeb { get; set; }
        public int HisHBCIkz { get; set; }
        public int HisHBCIlkz { get; set; }
        public String Ref_Auftr { get; set; }
        public String Ref_Mandat { get; set; }
        public DateTime Dat_Mandat { get; set; }

        private static String getPK(IForeignHistory obj)
        {
            // HisLfd 42 gives "42"; long.ToString never returns null. Records with the same HisLfd
            // are equal even when every other field differs, so adding a second one to a HashSet
            // leaves the first in place.
            return obj.HisLfd.ToString();
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is IForeignHistory)) return false;

            return Object.Equals(getPK(this), getPK((IForeignHistory)obj));
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
