/*
 * Names the jobs table's field ids, each copied from a Constants member. The class sits in the
 * ProfiCash.Common.Helpers.Database namespace, and this using directive is what lets Constants
 * resolve from ProfiCash.Services.Database. Callers hold the values as compiled literals. Several
 * names here differ from their Constants member, so a field is traced by the member on the right.
 */
using ProfiCash.Services.Database;

namespace ProfiCash.Common.Helpers.Database
{
    /// <summary>
    /// Field ids of the jobs table (33000).
    /// </summary>
    public static class Tabelle_Job
    {
        /// <summary>
        /// JOB_NR and JOB_JOBNR are two distinct fields, taken from Constants.JobNr and
        /// Constants.JobJobnr.
        /// </summary>
        public const int JOB_NR = Constants.JobNr;
        public const int ALIAS = Constants.JobAlias;
        public const int JOB_VON_DATUM = Constants.JobVondat;
        public const int JOB_BIS_DATUM = Constants.JobBisdat;
        /// <summary>
        /// JOB_GROUP takes the id of Constants.JobSort, while JOB_SORT_GRP takes
        /// Constants.JobSortGrp.
        /// </summary>
        public const int JOB_GROUP = Constants.JobSort;
        public const int JOB_SORT_GRP = Constants.JobSortGrp;
        public const int JOB_AuSZ_NR = Constants.JobAuszugNr;
        public const int JOB_AuSZ_JAHR = Constants.JobAuszugJahr;
        public const int JOB_LAST = Constants.JobSumLast;
        public const int JOB_UEB = Constants.JobSumUeb;
        public const int JOB_ANZLOG = Constants.JobAnzlog;
        public const int JOB_WKZ = Constants.JobWkz;
        public const int JOB_TAN = Constants.JobTan;
        public const int JOB_HISNR = Constants.JobHisnr;
        public const int JOB_FAELLIG = Constants.JobFaellig;
        public const int JOB_DFUEVERF = Constants.JobVerfahren;
        public const int JOB_ART = Constants.JobArt;
        public const int JOB_EXTERN = Constants.JobExtern;
        public const int JOB_TURNUS = Constants.JobTurnus;
        public const int JOB_DATEINAME = Constants.JobDatei;
        /// <summary>
        /// JOB_ERRCODE and JOB_ERRMELDUNG are separate fields; GetInt on a text field parses it
        /// with the invariant culture and gives 0 when the text is not a number.
        /// </summary>
        public const int JOB_ERRCODE = Constants.JobErrcode;
        public const int JOB_ERRMELDUNG = Constants.JobErrmeld;
        public const int JOB_RICHTUNG = Constants.JobRichtung;
        /// <summary>
        /// Both the LGES and the OGES groups come as a DAT and a ZEIT field; SetDateTime stores
        /// only the date part of a DateTime, while SetDateTime2 stores the whole value.
        /// </summary>
        public const int JOB_LGESDAT = Constants.JobLdatum;
        public const int JOB_LGESZEIT = Constants.JobLzeit;
        public const int JOB_NICHTOK = Constants.JobNichtok;
        public const int JOB_OGESDAT = Constants.JobOdatum;
        public const int JOB_OGESZEIT = Constants.JobOzeit;
        public const int JOB_TAN_NR = Constants.JobTannr;
        public const int JOB_TAN_LFDNR = Constants.JobTanlfdnr;
        public const int JOB_FILENAME_FLAM = Constants.JobFlam;
        public const int JOB_OHNE_EU_FELD = Constants.JobOhneEu;
        public const int JOB_EU_STAT = Constants.JobEuStat;
        /// <summary>
        /// JOB_EU_AUFSTAT, JOB_EU_DIENST and JOB_EU_KAPGES take the ids of Constants.JobEu1, JobEu2
        /// and JobEu3.
        /// </summary>
        public const int JOB_EU_AUFSTAT = Constants.JobEu1;
        public const int JOB_EU_DIENST = Constants.JobEu2;
        public const int JOB_EU_KAPGES = Constants.JobEu3;
        public const int JOB_EU_USER1 = Constants.JobEuUser1;
        public const int JOB_EU_USER2 = Constants.JobEuUser2;
        public const int JOB_EU_USER3 = Constants.JobEuUser3;
        public const int JOB_JOBNR = Constants.JobJobnr;
        public const int JOB_CHK_DTA = Constants.JobChkDta;
        public const int JOB_CHK_SEL = Constants.JobChkSel;
        public const int JOB_VON_GRP = Constants.JobVongrp;
        public const int JOB_BIS_GRP = Constants.JobBisgrp;
        public const int JOB_VHU_DATUM = Constants.JobVhuDatum;
        public const int JOB_VHU_LFDNR = Constants.JobVhuLfdnr;
        public const int JOB_KZ_OHNE_HIS = Constants.JobOhnehis;
        /// <summary>
        /// JOB_SEPA_ART takes Constants.JobAuftrArt, whereas Constants.JobSepaArt goes to
        /// JOB_SEPA_STD further down; the two names cross over.
        /// </summary>
        public const int JOB_SEPA_ART = Constants.JobAuftrArt;
        public const int JOB_BITS = Constants.JobBits;
        public const int JOB_RECORDLEN = Constants.JobRecordlen;
        public const int JOB_AUSFDAT = Constants.JobAusfdatum;
        public const int JOB_DTA_BISHEUTE = Constants.JobBisheute;
        public const int JOB_DA_DETAILS = Constants.JobDaDetails;
        public const int JOB_DATENSPEICHERN = Constants.JobDatspeichern;
        /// <summary>
        /// JOB_TORDEREL takes Constants.JobOhneTorderel; the name here drops the Ohne part.
        /// </summary>
        public const int JOB_TORDEREL = Constants.JobOhneTorderel;
        public const int JOB_EU_OK = Constants.JobEuOk;
        public const int JOB_VORLAUF = Constants.JobVorlauf;
        public const int JOB_VM_MONATE = Constants.JobVorlaufMm;
        public const int JOB_SEPA_DESCR = Constants.JobSepaDescr;
        public const int JOB_ERSTELLER = Constants.JobErsteller;
        public const int JOB_NO_BATCH = Constants.JobNoBatch;
        /// <summary>
        /// JOB_ANZ_VORMERKEN takes Constants.JobAnzvhu, and JOB_ANZ_MSGS on the next line takes
        /// Constants.JobAnzcamt.
        /// </summary>
        public const int JOB_ANZ_VORMERKEN = Constants.JobAnzvhu;
        public const int JOB_ANZ_MSGS = Constants.JobAnzcamt;
        public const int JOB_SEPA_STD = Constants.JobSepaArt;
        public const int JOB_ALIAS_UMBUCHUNG = Constants.JobAliasUmb;
        public const int JOB_LTZT = Constants.JobLtzt;
        public const int JOB_VOP = Constants.JobVop;
    }
}
