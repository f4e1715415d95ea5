/*
 * Holds one customer record identified only by Alias: Equals compares this object's Alias with
 * that of any ICustomer, and GetHashCode hashes the same Alias, returning 0 when it is null.
 * RemitteeAndPayer derives from this class and inherits this identity unchanged.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class Customer : Model, ICustomer
    {
        public String Alias { get; set; }
        public String Name { get; set; }
        public String Zusatz { get; set; }
        public String Addr1 { get; set; }
        public String Addr2 { get; set; }
        public String Kndnr { get; set; }
        public String Fibu { get; set; }
        public Boolean StKnd { get; set; }
        public Boolean LS { get; set; }
        public decimal Skonto { get; set; }
        public String Zweck { get; set; }
        public String Zweck2 { get; set; }
        public String Zweck3 { get; set; }
        public String Zweck4 { get; set; }
        public int Gruppe { get; set; }
        public String Kategorie { get; set; }
        public String UKategorie { get; set; }
        public int ZahlgsZiel { get; set; }
        public String Referenz { get; set; }

        private static String getPK(ICustomer obj)
        {
            return obj.Alias;
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            // Any ICustomer implementation can match, not only Customer, so a RemitteeAndPayer and
            // a Customer with the same Alias are equal.
            if (!(obj is ICustomer)) return false;

            return Object.Equals(getPK(this), getPK((ICustomer)obj));
        }

        public override int GetHashCode()
        {
            String pk = getPK(this);
            return pk == null ? 0 : pk.GetHashCode();
        }
    }
}
