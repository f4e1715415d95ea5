/*
 * Holds one record of the Emp fields, identified by EmpId alone: Equals matches any
 * IForeignCustomer with the same EmpId, and GetHashCode hashes that id, returning 0 for null.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class ForeignCustomer : Model, IForeignCustomer
    {
        public String EmpId { get; set; }
        public String EmpName { get; set; }
        public String EmpAdr1 { get; set; }
        public String EmpAdr2 { get; set; }
        public String EmpAdr3 { get; set; }
        public int EmpCode { get; set; }
        public String EmpWirt { get; set; }
        public String EmpFibu { get; set; }
        public int EmpGrp { get; set; }
        public String EmpIso { get; set; }


        private static String getPK(IForeignCustomer obj)
        {
            return obj.EmpId;
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is IForeignCustomer)) return false;

            // Two records with a null EmpId are equal here, because Object.Equals returns true for
            // two null references.
            return Object.Equals(getPK(this), getPK((IForeignCustomer)obj));
        }

        public override int GetHashCode()
        {
            String pk = getPK(this);
            return pk == null ? 0 : pk.GetHashCode();
        }
    }
}
