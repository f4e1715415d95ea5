/*
 * Company IModel with dozens of settable members grouped by name: Pwr and Salden settings,
 * TORDEREL_ members, St1 to St3 with Vstkto and Ustkto strings, Loesch ints, Sich members, DATEV
 * and CAMT settings, and long counters such as IzvNr, AzvNr, RtpNr and RtpReqNr. DisplayName is
 * the only read-only member, so implementations compute it.
 */
using System;
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public interface ICompany : IModel
    {
        int PwrStat { get; set; }
        string PwrCode { get; set; }
        /// <summary>
        /// PwrDate is a string, not a DateTime like LastSich and DtaDat, so the type itself does
        /// not enforce its format.
        /// </summary>
        string PwrDate { get; set; }
        int PwrFbst { get; set; }
        bool Saldenausgabe { get; set; }
        string Saldenagvzs { get; set; }
        string Saldenadatei { get; set; }
        string Saldensbsng { get; set; }
        /// <summary>
        /// This is the company-wide flag; IApplicantAccount has its own per-account VOP.
        /// </summary>
        bool Vopaktiv { get; set; }
        int Nr { get; set; }
        string Name { get; set; }
        string Zusatz { get; set; }
        string Addr1 { get; set; }
        string Addr2 { get; set; }
        long IzvNr { get; set; }
        int DtaNr { get; set; }
        string Disk_Lw { get; set; }
        int Anz_B_Z { get; set; }
        int Vorbelg { get; set; }
        int VorbelgAZV { get; set; }
        bool Fibu { get; set; }
        bool Kurzprot { get; set; }
        bool KundenID { get; set; }
        bool KndID_AZV { get; set; }
        bool DATEVMT940 { get; set; }
        string TORDEREL_EXT { get; set; }
        string TORDEREL_Pfad { get; set; }
        bool TORDERELAscii { get; set; }
        /// <summary>
        /// TORDEREL_ZS and TORDEREL_DATS are ints, while TORDEREL_EXT and TORDEREL_Pfad are
        /// strings.
        /// </summary>
        int TORDEREL_ZS { get; set; }
        long KalkNr { get; set; }
        bool Stkrz { get; set; }
        string Skertrag { get; set; }
        string Skaufwand { get; set; }
        /// <summary>
        /// St1 to St3 are decimals that share the 1 to 3 numbering with the Vstkto and Ustkto
        /// strings below.
        /// </summary>
        decimal St1 { get; set; }
        decimal St2 { get; set; }
        decimal St3 { get; set; }
        string Vstkto1 { get; set; }
        string Vstkto2 { get; set; }
        string Vstkto3 { get; set; }
        string Ustkto1 { get; set; }
        string Ustkto2 { get; set; }
        string Ustkto3 { get; set; }
        long MgeNr { get; set; }
        long MgeDNr { get; set; }
        bool OhneFrage { get; set; }
        bool OhneKat { get; set; }
        bool OhneSkonto { get; set; }
        bool OhneGrp { get; set; }
        bool OhneFUeb { get; set; }
        bool OhneBlgNr { get; set; }
        int K_Liste { get; set; }
        int PtkLoesch { get; set; }
        int HisLoesch { get; set; }
        int UmsLoesch { get; set; }
        int RNummer { get; set; }
        int VmkLoesch { get; set; }
        bool SichAlle { get; set; }
        bool OhneSich { get; set; }
        int SichTurn { get; set; }
        DateTime LastSich { get; set; }
        string SEPALSID { get; set; }
        string Disk_Name { get; set; }
        bool MitAssist { get; set; }
        bool Printtext { get; set; }
        bool VMK2UMS { get; set; }
        string Key_Dir { get; set; }
        bool DTA_Crypt { get; set; }
        string TxtSchl { get; set; }
        int TORDEREL_DATS { get; set; }
        string DATEVDATEI { get; set; }
        bool VDO2KTO { get; set; }
        int ZE_Sepa_LS { get; set; }
        bool OhneMeda { get; set; }
        bool SEPA_Anz { get; set; }
        /// <summary>
        /// OhneRueckF is an int, whereas every other Ohne member is a bool.
        /// </summary>
        int OhneRueckF { get; set; }
        long AzvNr { get; set; }
        DateTime DtaDat { get; set; }
        int DtaLtNr { get; set; }
        bool CAMTexport { get; set; }
        string CAMT_Pfad { get; set; }
        bool MitUltimat { get; set; }
        int KursTage { get; set; }
        long RtpNr { get; set; }
        long RtpReqNr { get; set; }
        string DisplayName { get; }

    }
}
