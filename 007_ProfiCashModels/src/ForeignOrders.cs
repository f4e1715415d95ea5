/*
 * Holds one order record of the Auf fields, identified only by AufLfd: Equals matches any
 * IForeignOrders whose AufLfd gives the same text, and GetHashCode hashes that text. Its fields
 * mostly match ForeignHistory with Auf in place of His. It keeps only AufAbsId, AufEmpId, AufEmpSw
 * and AufEmpKt of the Abs and Emp groups, adds AufNFael and AufUPD, and has no counterpart to
 * HisJobnr or HisAuflfd.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class ForeignOrders : Model, IForeignOrders
    {
        public int LS_Art { get; set; }
        public long AufLfd { get; set; }
        public String AufAbsId { get; set; }
        public String AufEmpId { get; set; }
        public String AufEmpSw { get; set; }
        public String AufEmpKt { get; set; }
        /// <summary>
        /// AufFaell, AufNFael and the other DateTime fields cannot be null; an unset one reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime AufFaell { get; set; }
        public String AufArt { get; set; }
        public String AufZusa { get; set; }
        /// <summary>
        /// Amounts and rates are decimals that default to 0. AufNetto is stored, not computed from
        /// AufBetr and AufGeb.
        /// </summary>
        public decimal AufBetr { get; set; }
        public decimal AufKurs { get; set; }
        public decimal AufGeb { get; set; }
        public decimal AufNetto { get; set; }
        public String AufZweck1 { get; set; }
        public String AufZweck2 { get; set; }
        public String AufZweck3 { get; set; }
        public String AufZweck4 { get; set; }
        public DateTime AufDatAus1 { get; set; }
        public String AufAbsRef { get; set; }
        public String AufTrCode { get; set; }
        public DateTime AufDatRec1 { get; set; }
        public String AufEmpRef { get; set; }
        public DateTime AufDatAus2 { get; set; }
        public String AufWkz { get; set; }
        public Boolean AufMeldkz { get; set; }
        public String AufMeldAnz { get; set; }
        public String AufNeu { get; set; }
        public String AufGebZuL { get; set; }
        public int AufW1 { get; set; }
        public int AufW2 { get; set; }
        public int AufW3 { get; set; }
        public int AufW4 { get; set; }
        public String AufWText { get; set; }
        public String AufOrd1 { get; set; }
        public String AufOrd2 { get; set; }
        public int AufLfdBan { get; set; }
        /// <summary>
        /// AufRW1 is an int, whereas ForeignHistory declares HisRW1 as a Boolean.
        /// </summary>
        public int AufRW1 { get; set; }
        public int AufGrp { get; set; }
        public String AufTurnus { get; set; }
        public DateTime AufEnde { get; set; }
        public DateTime AufLAusf { get; set; }
        public DateTime AufBegin { get; set; }
        public DateTime AufNFael { get; set; }
        public Boolean AufAbr { get; set; }
        /// <summary>
        /// AufEurGeg, AufKursEur, AufBetr95 and AufKurs95 are kept apart from AufBetr and AufKurs
        /// and are not derived from them here.
        /// </summary>
        public decimal AufEurGeg { get; set; }
        public String AufStell { get; set; }
        public decimal AufKursEur { get; set; }
        public decimal AufBetr95 { get; set; }
        public decimal AufKurs95 { get; set; }
        public String AufUPD { get; set; }
        public String AufBelegNr { get; set; }
        public String AufAbsIdGe { get; set; }
        public long AufKtoGeb { get; set; }
        public int AufBLZGeb { get; set; }
        public String AufWKZGeb { get; set; }
        public int AufHBCIkz { get; set; }
        public int AufHBCIlkz { get; set; }
        public String Ref_Auftr { get; set; }
        public String Ref_Mandat { get; set; }
        public DateTime Dat_Mandat { get; set; }


        private static String getPK(IForeignOrders obj)
        {
            // AufLfd 7 gives "7", and the key is never null. Orders with equal AufLfd are equal
            // whatever their other fields hold.
            return obj.AufLfd.ToString();
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is IForeignOrders)) return false;

            return Object.Equals(getPK(this), getPK((IForeignOrders)obj));
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
