/*
 * Links a KTOID and a USER to an HBCIID. Equality and hashing are keyed on KTOID followed by USER,
 * and HBCIID plays no part in either.
 */
using ProfiCash.Interfaces.Models;
using System;

namespace ProfiCash.Models
{
    public class HbciAccount : Model, IHbciAccount
    {
        public string KTOID { get; set; }
        public string USER { get; set; }
        public string HBCIID { get; set; }
        /// <summary>
        /// KTOID "12" and USER "U" give "12U"; a null part adds nothing, so the key is never null.
        /// </summary>
        static string getPK(IHbciAccount obj)
        {
            return obj.KTOID + obj.USER;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is IHbciAccount))
            {
                return false;
            }
            return object.Equals(getPK(this), getPK((IHbciAccount)obj));
        }
        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
