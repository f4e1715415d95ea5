/*
 * Settable record of one user's settings, from BLZ and KUNDENID through the numbered ZSV and AZS
 * fields, whose identity is USER joined with HBCIID. Equals and GetHashCode both go through getPK,
 * so two records with the same pair compare equal even when every other field differs.
 */
using ProfiCash.Interfaces.Models;
using System;

namespace ProfiCash.Models
{
    public class HbciUser : Model, IHbciUser
    {
        public string USER { get; set; }
        public string HBCIID { get; set; }
        public int BLZ { get; set; }
        public string BENUTZER { get; set; }
        public string KUNDENID { get; set; }
        public string PIN { get; set; }
        public int KOMMPARA { get; set; }
        public int MEDIUM { get; set; }
        public int VERFAHREN { get; set; }
        public string ADRESSE_1 { get; set; }
        public string ADRESSE_2 { get; set; }
        public string ZUSATZ_2 { get; set; }
        public string SICHDAT { get; set; }
        public string ID_SICHDAT { get; set; }
        public string NAME_SICHD { get; set; }
        public string FLAG { get; set; }
        public int OKOMMPARA { get; set; }
        public string OADRESSE { get; set; }
        public string OZUSATZ { get; set; }
        public DateTime MTT_DATUM { get; set; }
        public long MTT_NR { get; set; }
        public int MTT_STATUS { get; set; }
        public bool OHNE_UPD { get; set; }
        public int KEYNR { get; set; }
        public int MODLEN { get; set; }
        public string ZSV_TLN { get; set; }
        public string ZSV_ALIAS { get; set; }
        public string ZSV_TANMED { get; set; }
        public int ZSV { get; set; }
        public string ZSV_1 { get; set; }
        public string ZSV_2 { get; set; }
        public string ZSV_3 { get; set; }
        public string ZSV_4 { get; set; }
        public string ZSV_5 { get; set; }
        public string ZSV_6 { get; set; }
        public string ZSV_7 { get; set; }
        public string ZSV_8 { get; set; }
        public string ZSV_9 { get; set; }
        public string ZSV_10 { get; set; }
        public string CID { get; set; }
        public bool AUTO_QTG { get; set; }
        public int AZS { get; set; }
        public int AZS_1 { get; set; }
        /// <summary>
        /// USER comes first, then HBCIID, with no separator: "U1" and "H" give "U1H". A null part
        /// adds nothing, so the key is never null and GetHashCode cannot throw on it.
        /// </summary>
        static string getPK(IHbciUser obj)
        {
            return obj.USER + obj.HBCIID;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is IHbciUser))
            {
                return false;
            }
            // Any IHbciUser implementation is accepted, and the two keys are compared as strings,
            // so case matters.
            return object.Equals(getPK(this), getPK((IHbciUser)obj));
        }
        /// <summary>
        /// Uses the hash of the key string, which matches Equals for instances of this class.
        /// Editing USER or HBCIID while the record sits in a hashed collection makes it unreachable
        /// there.
        /// </summary>
        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
