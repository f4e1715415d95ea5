namespace ProfiCash.Common.Helpers.Database
{
    /// <summary>
    /// Field ids of the job table (33000), in column order.
    /// </summary>
    public static class Tabelle_Job
    {
        public const int JOB_NR = 33000;
        public const int ALIAS = 33001;
        public const int JOB_VON_DATUM = 33002;
        public const int JOB_BIS_DATUM = 33003;
        public const int JOB_GROUP = 33004;
        public const int JOB_SORT_GRP = 33005;
        public const int JOB_AuSZ_NR = 33006;
        public const int JOB_AuSZ_JAHR = 33007;
        public const int JOB_LAST = 33008;
        public const int JOB_UEB = 33009;
        public const int JOB_ANZLOG = 33010;
        public const int JOB_WKZ = 33011;
        public const int JOB_TAN = 33012;
        public const int JOB_HISNR = 33013;
        public const int JOB_FAELLIG = 33014;
        public const int JOB_DFUEVERF = 33015;
        public const int JOB_ART = 33016;
        public const int JOB_EXTERN = 33017;
        public const int JOB_TURNUS = 33018;
        public const int JOB_DATEINAME = 33019;
        public const int JOB_ERRCODE = 33020;
        public const int JOB_ERRMELDUNG = 33021;
        public const int JOB_RICHTUNG = 33022;
        public const int JOB_LGESDAT = 33023;
        public const int JOB_LGESZEIT = 33024;
        public const int JOB_NICHTOK = 33025;
        public const int JOB_OGESDAT = 33026;
        public const int JOB_OGESZEIT = 33027;
        public const int JOB_TAN_NR = 33028;
        public const int JOB_TAN_LFDNR = 33029;
        public const int JOB_FILENAME_FLAM = 33030;
        public const int JOB_OHNE_EU_FELD = 33031;
        public const int JOB_EU_STAT = 33032;
        public const int JOB_EU_AUFSTAT = 33033;
        public const int JOB_EU_DIENST = 33034;
        public const int JOB_EU_KAPGES = 33035;
        public const int JOB_EU_USER1 = 33036;
        public const int JOB_EU_USER2 = 33037;
        public const int JOB_EU_USER3 = 33038;
        public const int JOB_JOBNR = 33039;
        public const int JOB_CHK_DTA = 33040;
        public const int JOB_CHK_SEL = 33041;
        public const int JOB_VON_GRP = 33042;
        public const int JOB_BIS_GRP = 33043;
        public const int JOB_VHU_DATUM = 33044;
        public const int JOB_VHU_LFDNR = 33045;
        public const int JOB_KZ_OHNE_HIS = 33046;
        public const int JOB_SEPA_ART = 33047;
        public const int JOB_BITS = 33048;
        public const int JOB_RECORDLEN = 33049;
        public const int JOB_AUSFDAT = 33050;
        public const int JOB_DTA_BISHEUTE = 33051;
        public const int JOB_DA_DETAILS = 33052;
        public const int JOB_DATENSPEICHERN = 33053;
        public const int JOB_TORDEREL = 33054;
        public const int JOB_EU_OK = 33055;
        public const int JOB_VORLAUF = 33056;
        public const int JOB_VM_MONATE = 33057;
        public const int JOB_SEPA_DESCR = 33058;
        public const int JOB_ERSTELLER = 33059;
        public const int JOB_NO_BATCH = 33060;
        public const int JOB_ANZ_VORMERKEN = 33061;
        public const int JOB_ANZ_MSGS = 33062;
        public const int JOB_SEPA_STD = 33063;
        public const int JOB_ALIAS_UMBUCHUNG = 33064;
        public const int JOB_LTZT = 33065;
        public const int JOB_VOP = 33066;
    }
}
