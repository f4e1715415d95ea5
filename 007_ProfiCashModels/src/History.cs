/*
 * Holds one history entry with sender and receiver bank data, purpose lines Zweck1 to Zweck14,
 * amounts and bookkeeping fields, all as settable properties. Identity rests on LfdNr alone: getPK
 * turns it into a string, and both Equals and GetHashCode compare or hash that string, so two
 * entries with the same LfdNr are equal whatever their other values.
 */
using ProfiCash.Interfaces.Models;
using System;

namespace ProfiCash.Models
{
    public partial class History : Model, IHistory
    {
        /// <summary>
        /// This is the only field in the key. Every other property can differ between two equal
        /// entries.
        /// </summary>
        public long LfdNr { get; set; }
        public decimal Summe { get; set; }
        public string AAlias { get; set; }
        public int ABLZ { get; set; }
        public long AKtoNr { get; set; }
        public string EName { get; set; }
        public int EBLZ { get; set; }
        public long EKtoNr { get; set; }
        /// <summary>
        /// The purpose text is spread over Zweck1 and Zweck2 here and Zweck3 to Zweck14 further
        /// down. None of them affects equality.
        /// </summary>
        public string Zweck1 { get; set; }
        public string Zweck2 { get; set; }
        public decimal Betrag { get; set; }
        public DateTime faellig { get; set; }
        public string Turnus { get; set; }
        public int Gruppe { get; set; }
        public string TxtSchl { get; set; }
        public string Jahr { get; set; }
        public decimal Brutto { get; set; }
        public decimal Skontopro { get; set; }
        public decimal Skontoabs { get; set; }
        public string BelegNr { get; set; }
        public DateTime UmsBuDat { get; set; }
        public int UmsZeit { get; set; }
        public long UmsLfdnr { get; set; }
        public int SplLfdnr { get; set; }
        public string Kategorie { get; set; }
        public string UKategorie { get; set; }
        public string Zweck3 { get; set; }
        public string Zweck4 { get; set; }
        public string Zweck5 { get; set; }
        public string Zweck6 { get; set; }
        public string Zweck7 { get; set; }
        public string Zweck8 { get; set; }
        public string Zweck9 { get; set; }
        public string Zweck10 { get; set; }
        public string Zweck11 { get; set; }
        public string Zweck12 { get; set; }
        public string Zweck13 { get; set; }
        public string Zweck14 { get; set; }
        public string Absname { get; set; }
        public string Empname { get; set; }
        public int Jobnr { get; set; }
        public string Fibu { get; set; }
        public decimal Mwstpro { get; set; }
        public decimal Mwstabs { get; set; }
        public decimal Netto { get; set; }
        public string EFibu { get; set; }
        public string AFibu { get; set; }
        public string StFibu { get; set; }
        public string SkFibu { get; set; }
        public long LfdNrIZV { get; set; }
        public string WKZ { get; set; }
        public string EIBAN { get; set; }
        public string ESwift { get; set; }
        public bool bank_vw { get; set; }
        public string AIBAN { get; set; }
        public string ABIC { get; set; }
        public string Ref_Auftr { get; set; }
        public string Ref_Mandat { get; set; }
        public DateTime Dat_Mandat { get; set; }
        public int LS_Art { get; set; }
        public string VerwSchl { get; set; }
        public string abweichAG { get; set; }
        public string abweichKnd { get; set; }
        /// <summary>
        /// Writes the long with ToString; LfdNr 305 gives "305". The result is never null, so
        /// hashing it cannot throw.
        /// </summary>
        static string getPK(IHistory obj)
        {
            return obj.LfdNr.ToString();
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is IHistory))
            {
                return false;
            }
            // Accepts any IHistory and compares the key strings. Since the key is the number's
            // text, this matches comparing the LfdNr values directly.
            return object.Equals(getPK(this), getPK((IHistory)obj));
        }
        /// <summary>
        /// Hashes the key string rather than the long, so the hash follows what Equals compares.
        /// Changing LfdNr while the entry sits in a hashed collection loses it there.
        /// </summary>
        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
