/*
 * Holds the settings and status of one job as settable properties with no checks: Alias, VonDatum
 * and BisDatum, sorting, the sums, Errcode and Errmeld, the date and time fields, and the SEPA
 * fields. Equality and hashing rest on JobNr alone through getPK, so a job is identified by its
 * number whatever its other fields hold.
 */
using ProfiCash.Interfaces.Models;
using System;

namespace ProfiCash.Models
{
    public class Jobs : Model, IJobs
    {
        /// <summary>
        /// This is the only identity field: two Jobs with the same JobNr are equal even if every
        /// other property differs.
        /// </summary>
        public int JobNr { get; set; }
        public string Alias { get; set; }
        public DateTime VonDatum { get; set; }
        public DateTime BisDatum { get; set; }
        public int Sortierung { get; set; }
        public bool Sort_Grp { get; set; }
        public int AuszugNr { get; set; }
        public int AuszugJahr { get; set; }
        public decimal SumLast { get; set; }
        public decimal SumUeb { get; set; }
        public int AnzLog { get; set; }
        public string WKZ { get; set; }
        public int TAN { get; set; }
        public long HisNr { get; set; }
        public DateTime Faellig { get; set; }
        public int DfueVerf { get; set; }
        public int Art { get; set; }
        public int Extern { get; set; }
        public string Turnus { get; set; }
        public string DateiName { get; set; }
        public int Errcode { get; set; }
        public string Errmeld { get; set; }
        public string Richtung { get; set; }
        public DateTime LDatum { get; set; }
        public string LZeit { get; set; }
        public int Nicht_OK { get; set; }
        public DateTime ODatum { get; set; }
        public string OZeit { get; set; }
        public int TanNr { get; set; }
        public int TanLfdNr { get; set; }
        public bool Flam { get; set; }
        public bool Ohne_EU { get; set; }
        public int EUSTAT { get; set; }
        public string EU1 { get; set; }
        public string EU2 { get; set; }
        public string EU3 { get; set; }
        public string EUUSER1 { get; set; }
        public string EUUSER2 { get; set; }
        public string EUUSER3 { get; set; }
        /// <summary>
        /// Despite its name, this string takes no part in equality; only the int JobNr enters
        /// getPK.
        /// </summary>
        public string JOB_JOBNR { get; set; }
        public int CHK_DTA { get; set; }
        public int CHK_SEL { get; set; }
        public int VONGRP { get; set; }
        public int BISGRP { get; set; }
        public DateTime VHU_DATUM { get; set; }
        public int VHU_LFDNR { get; set; }
        public bool OhneHis { get; set; }
        public string Auftr_Art { get; set; }
        public string Bits { get; set; }
        public string Recordlen { get; set; }
        public DateTime AusfDatum { get; set; }
        public bool BisHeute { get; set; }
        public string DA_Details { get; set; }
        public bool DatSpeich { get; set; }
        public bool Ohne_Torderel { get; set; }
        public bool EU_ok { get; set; }
        public int Vorlauf { get; set; }
        public int Vorlauf_MM { get; set; }
        public string SEPA_Descr { get; set; }
        public string Ersteller { get; set; }
        public bool No_Batch { get; set; }
        public int AnzVHU { get; set; }
        public int AnzCAMT { get; set; }
        public string SEPA_Art { get; set; }
        public string Alias_Umb { get; set; }
        public string Ltzt { get; set; }
        public int VoP { get; set; }
        /// <summary>
        /// JobNr 12 gives "12". The string is never null, so GetHashCode can call into it without a
        /// check.
        /// </summary>
        static string getPK(IJobs obj)
        {
            return obj.JobNr.ToString();
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is IJobs))
            {
                return false;
            }
            // Accepts any IJobs implementation and compares the two key strings, so another IJobs
            // with the same number is equal to this one.
            return object.Equals(getPK(this), getPK((IJobs)obj));
        }
        /// <summary>
        /// Hash of the key string, consistent with Equals for this class. Altering JobNr while the
        /// job is stored in a HashSet or Dictionary makes it unreachable there.
        /// </summary>
        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
