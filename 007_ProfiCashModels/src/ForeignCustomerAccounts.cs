/*
 * Holds one record of the Ban fields, identified by BanId together with BanLfdnr, so one BanId can
 * carry several entries that differ in BanLfdnr. Equals and GetHashCode both use the joined key;
 * all other fields, BanIBAN and BanSwift included, play no part in identity.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class ForeignCustomerAccounts : Model, IForeignCustomerAccounts
    {
        public String BanId { get; set; }
        public int BanLfdnr { get; set; }
        public String BanKonto { get; set; }
        public String BanSwift { get; set; }
        public String BanVer { get; set; }
        public String BanName { get; set; }
        public String BanAdr1 { get; set; }
        public String BanAdr2 { get; set; }
        public String BanAdr3 { get; set; }
        public int BanCode { get; set; }
        public String BanWae { get; set; }
        public int BanLzb { get; set; }
        public String BanLeit { get; set; }
        public String BanIBAN { get; set; }
        public String BanLC { get; set; }
        public Boolean BanTipa { get; set; }
        public String BanIso { get; set; }
        public String BanAdr2Tip { get; set; }
        public String BanAdr3Tip { get; set; }
        public String BanAdr4Tip { get; set; }
        public String BanAdr5Tip { get; set; }
        public String BanInfo { get; set; }
        public Boolean BanMonaco { get; set; }


        private static String getPK(IForeignCustomerAccounts obj)
        {
            // The number is appended directly: BanId "X" with BanLfdnr 3 gives "X3". A null BanId
            // gives just "3", so the key is never null and GetHashCode needs no null check.
            return obj.BanId + obj.BanLfdnr.ToString();
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is IForeignCustomerAccounts)) return false;

            return Object.Equals(getPK(this), getPK((IForeignCustomerAccounts)obj));
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
