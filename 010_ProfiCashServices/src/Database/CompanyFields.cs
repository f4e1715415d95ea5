/*
 * Gives the company table's field ids under upper-case names, each a const copied from the
 * matching Constants member, so callers can address company fields without naming Constants.
 * Because these are const fields, each value is compiled into every assembly that reads it. A
 * changed Constants value therefore reaches a caller only after that caller is rebuilt.
 */
namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Field ids of the company table (30000).
    /// </summary>
    public static class CompanyFields
    {
        /// <summary>
        /// Each id is taken from Constants as it is, with no offset or conversion, so changing a
        /// company field id means changing Constants and rebuilding its readers.
        /// </summary>
        public const int FRM_NR = Constants.FrmNr;
        public const int FRM_NAME = Constants.FrmName;
        public const int FRM_ZUSATZ = Constants.FrmZusatz;
        public const int FRM_ADDR1 = Constants.FrmAddr1;
        public const int FRM_ADDR2 = Constants.FrmAddr2;
        public const int FRM_IZVNR = Constants.FrmIzvnr;
        public const int FRM_DTANR = Constants.FrmDtanr;
        public const int FRM_DISK_LW = Constants.FrmDisklw;
        public const int FRM_ANZ_B_Z = Constants.FrmAnzBZ;
        public const int FRM_VORBELG = Constants.FrmVorbelg;
        public const int FRM_VORBELG_AZV = Constants.FrmVorbelgAzv;
        public const int FRM_FIBU = Constants.FrmFibu;
        public const int FRM_KURZPROT = Constants.FrmKurzprot;
        public const int FRM_KUNDENID = Constants.FrmKundenid;
        public const int FRM_KNDID_AZV = Constants.FrmKndidAzv;
        public const int FRM_DATEVMT940 = Constants.FrmDatevmt940;
        public const int FRM_TORDEREL_EXT = Constants.FrmTorderelExt;
        public const int FRM_TORDEREL_PFAD = Constants.FrmTorderelPfad;
        /// <summary>
        /// This name and its Constants member differ, DATEVASCII against TorderelAscii, so a search
        /// for one does not find the other. The same holds for FRM_DATEVDATEI and FrmTorderelDatei,
        /// while the other TORDEREL ids keep the Torderel name.
        /// </summary>
        public const int FRM_DATEVASCII = Constants.FrmTorderelAscii;
        public const int FRM_TORDEREL_ZS = Constants.FrmTorderelZs;
        public const int FRM_KALKNR = Constants.FrmKalknr;
        public const int FRM_STKRZ = Constants.FrmStkrz;
        public const int FRM_SKERTRAG = Constants.FrmSkertrag;
        public const int FRM_SKAUFWAND = Constants.FrmSkaufwand;
        public const int FRM_ST1 = Constants.FrmSt1;
        public const int FRM_ST2 = Constants.FrmSt2;
        public const int FRM_ST3 = Constants.FrmSt3;
        public const int FRM_VSTKTO1 = Constants.FrmVstkto1;
        public const int FRM_VSTKTO2 = Constants.FrmVstkto2;
        public const int FRM_VSTKTO3 = Constants.FrmVstkto3;
        public const int FRM_USTKTO1 = Constants.FrmUstkto1;
        public const int FRM_USTKTO2 = Constants.FrmUstkto2;
        public const int FRM_USTKTO3 = Constants.FrmUstkto3;
        public const int FRM_MGENR = Constants.FrmMgenr;
        public const int FRM_MGEDNR = Constants.FrmMgednr;
        public const int FRM_OHNEFRAGE = Constants.FrmOhnefrage;
        public const int FRM_OHNEKAT = Constants.FrmOhnekat;
        public const int FRM_OHNESKONTO = Constants.FrmOhneskonto;
        public const int FRM_OHNEGRP = Constants.FrmOhnegrp;
        /// <summary>
        /// Here and further down, some names are shorter than their Constants members: OHNEFUEB
        /// against Ohnefaellueb, OHNEBLGNR against Ohnebelegnr, MITASSIST against Mitassistent,
        /// OHNERUECKF against Ohnerueckfrage and MITULTIMAT against Mitultimates. When tracing one
        /// of these fields, search by the Constants name.
        /// </summary>
        public const int FRM_OHNEFUEB = Constants.FrmOhnefaellueb;
        public const int FRM_OHNEBLGNR = Constants.FrmOhnebelegnr;
        public const int FRM_K_LISTE = Constants.FrmKListe;
        public const int FRM_PTKLOESCH = Constants.FrmPtkLoesch;
        public const int FRM_HISLOESCH = Constants.FrmHisLoesch;
        public const int FRM_UMSLOESCH = Constants.FrmUmsLoesch;
        public const int FRM_RNUMMER = Constants.FrmRnummer;
        public const int FRM_VMKLOESCH = Constants.FrmVmkLoesch;
        public const int FRM_SICHALLE = Constants.FrmSichalle;
        public const int FRM_OHNESICH = Constants.FrmOhnesich;
        public const int FRM_SICHTURN = Constants.FrmSichturn;
        public const int FRM_LASTSICH = Constants.FrmLastsich;
        public const int FRM_SEPALSID = Constants.FrmSepaLsId;
        public const int FRM_DISK_NAME = Constants.FrmDiskname;
        public const int FRM_MITASSIST = Constants.FrmMitassistent;
        public const int FRM_VMK2UMS = Constants.FrmVmk2ums;
        public const int FRM_KEY_DIR = Constants.FrmKeydir;
        public const int FRM_DTA_CRYPT = Constants.FrmDtacrypt;
        public const int FRM_TXTSCHL = Constants.FrmTxtschl;
        public const int FRM_TORDEREL_DATS = Constants.FrmTorderelDats;
        public const int FRM_DATEVDATEI = Constants.FrmTorderelDatei;
        public const int FRM_VDO2KTO = Constants.FrmVdo2kto;
        public const int FRM_ZE_SEPA_LS = Constants.FrmZeSepaLs;
        public const int FRM_OHNEMEDA = Constants.FrmOhneMeda;
        public const int FRM_SEPA_ANZ = Constants.FrmSepaAnz;
        public const int FRM_OHNERUECKF = Constants.FrmOhnerueckfrage;
        public const int FRM_AZVNR = Constants.FrmAzvnr;
        public const int FRM_DTADAT = Constants.FrmDtadat;
        public const int FRM_DTALTNR = Constants.FrmDtaLtnr;
        /// <summary>
        /// FRM_CAMTEXPORT maps to FrmCamtExp, so the longer name here is not what Constants spells.
        /// </summary>
        public const int FRM_CAMTEXPORT = Constants.FrmCamtExp;
        public const int FRM_CAMT_PFAD = Constants.FrmCamtPfad;
        public const int FRM_MITULTIMAT = Constants.FrmMitultimates;
        public const int FRM_KURSTAGE = Constants.FrmKurstage;
        public const int FRM_PWRSTAT = Constants.FrmPwrStat;
        public const int FRM_PWRCODE = Constants.FrmPwrCode;
        public const int FRM_PWRDATE = Constants.FrmPwrDate;
        public const int FRM_PWRFBST = Constants.FrmPwrFbst;
        public const int FRM_PRINTTEXT = Constants.FrmPrinttext;
        /// <summary>
        /// The four SALDEN ids map to Constants members spelled Sden, such as FrmSdenausgab, so a
        /// search for SALDEN in Constants finds none of them.
        /// </summary>
        public const int FRM_SALDENAUSGABE = Constants.FrmSdenausgab;
        public const int FRM_SALDENADATEI = Constants.FrmSdenadatei;
        public const int FRM_SALDENAGVZS = Constants.FrmSdenagvzs;
        public const int FRM_SALDENSBSNG = Constants.FrmSdensbsng;
        public const int FRM_RTPNR = Constants.FrmRtpnr;
        public const int FRM_RTPREQNR = Constants.FrmRtpreqnr;
        public const int FRM_VOPAKTIV = Constants.FrmVopaktiv;
    }
}
