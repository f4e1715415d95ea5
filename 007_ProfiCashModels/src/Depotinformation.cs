/*
 * Holds one row of depot data as settable properties and defines equality by a string key built
 * from five of them. getPK joins ALIAS, WPREFCODE, WPREFART, LFDNR and STATUS. Equals and
 * GetHashCode both go through that key, so two rows with the same five values count as one entry
 * in hash-based collections, whatever their other fields hold.
 */
using ProfiCash.Interfaces.Models;
using System;

namespace ProfiCash.Models
{
    public class Depotinformation : Model, IDepotinformation
    {
        public string ALIAS { get; set; }
        public long LFDNR { get; set; }
        public Decimal GESAMTWERT { get; set; }
        public string GESAMTWKZ { get; set; }
        public DateTime STICHTAG { get; set; }
        public string WPNAME { get; set; }
        public string WPREFCODE { get; set; }
        public int WPREFART { get; set; }
        public Decimal WPANZAHL { get; set; }
        public Decimal WPKURS { get; set; }
        public string KURSWKZ { get; set; }
        public DateTime KURSDATUM { get; set; }
        public Decimal STCKZINS_N { get; set; }
        public int ZINSTAGE_N { get; set; }
        public string ZINSWKZ_N { get; set; }
        public Decimal STCKZINS_P { get; set; }
        public int ZINSTAGE_P { get; set; }
        public string ZINSWKZ_P { get; set; }
        public Decimal DEVKURS { get; set; }
        public Decimal WPWERT { get; set; }
        public string WERTWKZ { get; set; }
        public string CODEWORT { get; set; }
        public string DEPOTWKZ { get; set; }
        public int WPART { get; set; }
        public int ABRECHART { get; set; }
        public string LAGERLAND { get; set; }
        public int VERWAHRART { get; set; }
        public int BRANCHE { get; set; }
        public string EMITLAND { get; set; }
        public int EMITKEY { get; set; }
        public DateTime SPERRE { get; set; }
        public string SPERRTEXT { get; set; }
        public DateTime FAELLIG { get; set; }
        public string SYMBOL { get; set; }
        public string SCHLUESSEL { get; set; }
        public string VERFALL { get; set; }
        public Decimal BASISPREIS { get; set; }
        public string BASISWKZ { get; set; }
        public int BUCHVERS { get; set; }
        public string UNIT { get; set; }
        public string UNDERLYING { get; set; }
        public bool KAUFKURS_J { get; set; }
        public Decimal KAUFSUMME { get; set; }
        public DateTime KAUFDATUM { get; set; }
        public string KAT { get; set; }
        public string UKAT { get; set; }
        public string INFO { get; set; }
        public int STATUS { get; set; }
        /// <summary>
        /// Joins the five values with no separator; the integers are written with ToString, and a
        /// null string adds nothing. Example: ALIAS "A", WPREFCODE "X1", WPREFART 2, LFDNR 7 and
        /// STATUS 0 give "AX1270". The result is never null.
        /// </summary>
        static string getPK(IDepotinformation obj)
        {
            return obj.ALIAS + obj.WPREFCODE + obj.WPREFART.ToString() + obj.LFDNR.ToString() + obj.STATUS.ToString();
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is IDepotinformation))
            {
                return false;
            }
            // Accepts any IDepotinformation, not only this class, and compares the two key
            // strings, so case matters.
            return object.Equals(getPK(this), getPK((IDepotinformation)obj));
        }
        /// <summary>
        /// Hashes the same key string that Equals compares, so equal instances of this class share
        /// a hash code. Changing a key property while the object sits in a HashSet or Dictionary
        /// changes its hash, and the collection will no longer find it.
        /// </summary>
        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
