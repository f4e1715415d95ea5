/*
 * Flat account IModel with only settable properties and no logic. It holds identifiers such as
 * Alias, Nr, BLZ, KtoNr, IBAN, BIC and Swift, text fields, numeric settings, bool flags such as
 * CAMT and VOP, and a block of CM_ members. VOPParams carries one of these as its selected
 * account.
 */
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public interface IApplicantAccount : IModel
    {
        string Alias { get; set; }
        int Nr { get; set; }
        int BLZ { get; set; }
        /// <summary>
        /// KtoNr is a long, unlike the int BLZ, so values above 2,147,483,647 fit.
        /// </summary>
        long KtoNr { get; set; }
        string Inhaber { get; set; }
        string Zusatz { get; set; }
        string Fibu { get; set; }
        long Zv { get; set; }
        long Ums { get; set; }
        int Reg { get; set; }
        string Rpf { get; set; }
        string PIN { get; set; }
        string PIN2 { get; set; }
        string Kndnr { get; set; }
        string Filiale { get; set; }
        string Swift { get; set; }
        string Untschr { get; set; }
        string Bpd { get; set; }
        int Frei2 { get; set; }
        int SammlerNr { get; set; }
        string DatName { get; set; }
        string KtoArt { get; set; }
        long Geldkenn { get; set; }
        bool ManBu { get; set; }
        string WKZ { get; set; }
        bool CATServer { get; set; }
        string Adr2 { get; set; }
        string Adr3 { get; set; }
        string IBAN { get; set; }
        string BIC { get; set; }
        string SEPALSID { get; set; }
        bool OhneZV { get; set; }
        bool OhneAZV { get; set; }
        string Kategorie { get; set; }
        bool SEPAeinzel { get; set; }
        int FrmNummer { get; set; }

        bool CAMT { get; set; }
        long KndNrAZV { get; set; }
        string CM_Gruppe { get; set; }
        /// <summary>
        /// Each decimal CM_ amount (Sockel, SMax, Kredit) is paired with its own string _SH member,
        /// kept apart from the number.
        /// </summary>
        decimal CM_Sockel { get; set; }
        string CM_Sock_SH { get; set; }
        decimal CM_SMax { get; set; }
        string CM_SMax_SH { get; set; }
        decimal CM_Kredit { get; set; }
        string CM_Kred_SH { get; set; }
        string CM_TxtSchl { get; set; }
        int CM_Verf { get; set; }
        bool CMM_Ziel { get; set; }
        string CM_Zweck { get; set; }
        bool IP_ZUL { get; set; }
        bool SIP_EXC { get; set; }
        /// <summary>
        /// This is the per-account flag; ICompany carries a separate company-wide Vopaktiv.
        /// </summary>
        bool VOP { get; set; }
    }
}
