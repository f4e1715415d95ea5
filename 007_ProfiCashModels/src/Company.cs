/*
 * Holds one company record identified by Nr alone: Equals and GetHashCode compare Nr's text, so
 * every other field may differ between equal instances. DisplayName is the only derived value and
 * is rebuilt from Nr and Name on each read.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Company : Model, ICompany
    {
        /// <summary>
        /// string.Format turns a null Name into empty text. Nr 12 with Name null gives "12 ", and
        /// Nr 12 with Name "Nord" gives "12 Nord".
        /// </summary>
        public string DisplayName { get { return string.Format("{0} {1}", this.Nr, this.Name); } }

        public int PwrStat { get; set; }
        public string PwrCode { get; set; }
        /// <summary>
        /// PwrDate is kept as a string, not a DateTime, unlike LastSich and DtaDat.
        /// </summary>
        public string PwrDate { get; set; }
        public int PwrFbst { get; set; }
        public int Nr { get; set; }
        public string Name { get; set; }
        public string Zusatz { get; set; }
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        /// <summary>
        /// IzvNr, KalkNr, MgeNr, MgeDNr, AzvNr, RtpNr and RtpReqNr are longs, while DtaNr, DtaLtNr
        /// and RNummer are ints. Their types must match ICompany's property types.
        /// </summary>
        public long IzvNr { get; set; }
        public int DtaNr { get; set; }
        public string Disk_Lw { get; set; }
        public int Anz_B_Z { get; set; }
        public int Vorbelg { get; set; }
        public int VorbelgAZV { get; set; }
        public bool Fibu { get; set; }
        public bool Kurzprot { get; set; }
        public bool KundenID { get; set; }
        public bool KndID_AZV { get; set; }
        public bool DATEVMT940 { get; set; }
        public string TORDEREL_EXT { get; set; }
        public string TORDEREL_Pfad { get; set; }
        public bool TORDERELAscii { get; set; }
        public int TORDEREL_ZS { get; set; }
        public long KalkNr { get; set; }
        public bool Stkrz { get; set; }
        public string Skertrag { get; set; }
        public string Skaufwand { get; set; }
        /// <summary>
        /// St1, St2 and St3 are decimals beside the string fields Vstkto1 to Vstkto3 and Ustkto1 to
        /// Ustkto3; no code here links them by index.
        /// </summary>
        public decimal St1 { get; set; }
        public decimal St2 { get; set; }
        public decimal St3 { get; set; }
        public string Vstkto1 { get; set; }
        public string Vstkto2 { get; set; }
        public string Vstkto3 { get; set; }
        public string Ustkto1 { get; set; }
        public string Ustkto2 { get; set; }
        public string Ustkto3 { get; set; }
        public long MgeNr { get; set; }
        public long MgeDNr { get; set; }
        public bool OhneFrage { get; set; }
        public bool OhneKat { get; set; }
        public bool OhneSkonto { get; set; }
        public bool OhneGrp { get; set; }
        /// <summary>
        /// The Ohne flags are plain bools defaulting to false, and nothing in this class reads
        /// them.
        /// </summary>
        public bool OhneFUeb { get; set; }
        public bool OhneBlgNr { get; set; }
        public int K_Liste { get; set; }
        public int PtkLoesch { get; set; }
        public int HisLoesch { get; set; }
        public int UmsLoesch { get; set; }
        public int RNummer { get; set; }
        public int VmkLoesch { get; set; }
        public bool SichAlle { get; set; }
        public bool OhneSich { get; set; }
        public int SichTurn { get; set; }
        /// <summary>
        /// LastSich and DtaDat are non-nullable DateTime values, so an unset one holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime LastSich { get; set; }
        public string SEPALSID { get; set; }
        public string Disk_Name { get; set; }
        public bool MitAssist { get; set; }
        public bool Printtext { get; set; }
        public bool VMK2UMS { get; set; }
        public string Key_Dir { get; set; }
        public bool DTA_Crypt { get; set; }
        public string TxtSchl { get; set; }
        public int TORDEREL_DATS { get; set; }
        public string DATEVDATEI { get; set; }
        public bool VDO2KTO { get; set; }
        public int ZE_Sepa_LS { get; set; }
        public bool OhneMeda { get; set; }
        public bool SEPA_Anz { get; set; }
        public int OhneRueckF { get; set; }
        public long AzvNr { get; set; }
        public DateTime DtaDat { get; set; }
        public int DtaLtNr { get; set; }
        public bool CAMTexport { get; set; }
        public string CAMT_Pfad { get; set; }
        public bool MitUltimat { get; set; }
        public int KursTage { get; set; }
        public bool Saldenausgabe { get; set; }
        public string Saldenagvzs { get; set; }
        public string Saldenadatei { get; set; }
        public string Saldensbsng { get; set; }
        public long RtpNr { get; set; }
        public long RtpReqNr { get; set; }
        public bool Vopaktiv { get; set; }
        /// <summary>
        /// Nr.ToString() is never null, so GetHashCode has no null case; Nr 0 gives the key "0".
        /// </summary>
        private static string getPK(ICompany obj)
        {
            return obj.Nr.ToString();
        }

        /// <summary>
        /// Any ICompany implementation with the same Nr counts as equal, not just a Company. A null
        /// or non-ICompany argument yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is ICompany)
            {
                return Object.Equals(getPK(this), getPK((ICompany)obj));
            }
            return false;
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
