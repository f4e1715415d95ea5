/*
 * Holds one record identified by USER and BPDNAME together. Equals and GetHashCode both use the
 * joined key from getPK, so every other field may differ between equal instances.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Bpd : Model, IBpd
    {
        public string USER { get; set; }
        public string BPDNAME { get; set; }
        public int BLZ { get; set; }
        public string UERID { get; set; }
        public string PASS { get; set; }
        public string SKEY_A004 { get; set; }
        public string SKEY { get; set; }
        public int DFUEVERF { get; set; }
        public int ANZPINS { get; set; }
        public string KNDID { get; set; }
        public string HOSTNUA { get; set; }
        public string URL { get; set; }
        public string HOSTNAME { get; set; }
        public string HOSTEBICS { get; set; }
        public int BPZ { get; set; }
        public bool KOMPR_G { get; set; }
        public bool KOMPR_P { get; set; }
        public string MEDIUM { get; set; }
        public string MEDIUM_ID { get; set; }
        public string STATUS { get; set; }
        public int EBICSVERS { get; set; }
        public bool BGLZETTEL { get; set; }
        public bool OHNE_VEU { get; set; }
        public int EU_VERSION { get; set; }
        public int LEN_A00 { get; set; }
        public int LEN_X00 { get; set; }
        public int LEN_E00 { get; set; }
        public bool PROTOKOLL { get; set; }

        /// <summary>
        /// Joins the two strings with no separator, and a null part becomes empty text, so the key
        /// is never null and hashing cannot throw. For example, USER "U1" and BPDNAME "B" give
        /// "U1B".
        /// </summary>
        private static string getPK(IBpd obj)
        {
            return obj.USER + obj.BPDNAME;
        }

        /// <summary>
        /// Any IBpd implementation can match, not only this class; a null or non-IBpd argument
        /// returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is IBpd)
            {
                return Object.Equals(getPK(this), getPK((IBpd)obj));
            }
            return false;
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
