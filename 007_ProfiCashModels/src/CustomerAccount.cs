/*
 * Holds one customer account whose identity is a text key joining Alias, BLZ, KtoNr and IBAN.
 * Equals and GetHashCode both use that key, and RemitteeAndPayerAccount inherits them.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class CustomerAccount : Model, ICustomerAccount
    {
        public String Alias { get; set; }
        public int BLZ { get; set; }
        public long KtoNr { get; set; }
        public int Nr { get; set; }
        public Boolean LS { get; set; }
        public String Bezeichng { get; set; }
        public String IBAN { get; set; }
        public String ISOLKZ { get; set; }
        public String Swift { get; set; }
        public Boolean IBAN_ok { get; set; }

        private static String getPK(ICustomerAccount obj)
        {
            // The parts are joined without separators, and a null string part adds nothing: Alias
            // "K", BLZ 10, KtoNr 7 and IBAN null give "K107". The result is never null.
            return obj.Alias + obj.BLZ.ToString() + obj.KtoNr.ToString() + obj.IBAN;
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is ICustomerAccount)) return false;

            return Object.Equals(getPK(this), getPK((ICustomerAccount)obj));
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
