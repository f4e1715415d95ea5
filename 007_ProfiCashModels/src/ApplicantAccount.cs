/*
 * Holds one account record of many settable values whose identity is Alias alone. Equals and
 * GetHashCode both go through getPK, so two instances with the same Alias are equal whatever their
 * other fields hold.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class ApplicantAccount : Model, IApplicantAccount
    {
        /// <summary>
        /// Alias is the key read by getPK. Changing it on an instance already stored in a hashed
        /// collection changes that instance's hash code.
        /// </summary>
        public string Alias { get; set; }
        public int Nr { get; set; }
        public int BLZ { get; set; }
        public long KtoNr { get; set; }
        public string Inhaber { get; set; }
        public string Zusatz { get; set; }
        public string Fibu { get; set; }
        public long Zv { get; set; }
        public long Ums { get; set; }
        public int Reg { get; set; }
        public string Rpf { get; set; }
        public string PIN { get; set; }
        public string PIN2 { get; set; }
        public string Kndnr { get; set; }
        public string Filiale { get; set; }
        public string Swift { get; set; }
        public string Untschr { get; set; }
        public string Bpd { get; set; }
        public int Frei2 { get; set; }
        public int SammlerNr { get; set; }
        public string DatName { get; set; }
        public string KtoArt { get; set; }
        public long Geldkenn { get; set; }
        public bool ManBu { get; set; }
        public string WKZ { get; set; }
        public bool CATServer { get; set; }
        public string Adr2 { get; set; }
        public string Adr3 { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
        public string SEPALSID { get; set; }
        public bool OhneZV { get; set; }
        public bool OhneAZV { get; set; }
        public string Kategorie { get; set; }
        public bool SEPAeinzel { get; set; }
        public int FrmNummer { get; set; }
        public bool CAMT { get; set; }
        public long KndNrAZV { get; set; }
        public string CM_Gruppe { get; set; }
        /// <summary>
        /// CM_Sockel, CM_SMax and CM_Kredit are decimals, each paired with a separate string field
        /// (CM_Sock_SH, CM_SMax_SH, CM_Kred_SH). No code here combines them.
        /// </summary>
        public decimal CM_Sockel { get; set; }
        public string CM_Sock_SH { get; set; }
        public decimal CM_SMax { get; set; }
        public string CM_SMax_SH { get; set; }
        public decimal CM_Kredit { get; set; }
        public string CM_Kred_SH { get; set; }
        public string CM_TxtSchl { get; set; }
        public int CM_Verf { get; set; }
        public bool CMM_Ziel { get; set; }
        public string CM_Zweck { get; set; }
        public bool IP_ZUL { get; set; }
        public bool SIP_EXC { get; set; }
        public bool VOP { get; set; }

        /// <summary>
        /// Takes the interface rather than the class, so any IApplicantAccount implementation is
        /// keyed the same way.
        /// </summary>
        private static string getPK(IApplicantAccount obj)
        {
            return obj.Alias;
        }

        /// <summary>
        /// Matches any object implementing IApplicantAccount, not only this class. Object.Equals on
        /// the two keys treats two null Aliases as equal, so accounts without an Alias all compare
        /// equal. A non-IApplicantAccount argument gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is IApplicantAccount)
            {
                return Object.Equals(getPK(this), getPK((IApplicantAccount)obj));
            }
            return false;
        }

        /// <summary>
        /// A null Alias gives a hash code of zero. Set Alias before putting an account in a hashed
        /// collection.
        /// </summary>
        public override int GetHashCode()
        {
            return getPK(this)?.GetHashCode() ?? 0;
        }
    }
}
