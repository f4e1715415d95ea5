/*
 * Stores a description identified by db_typ and db_alias. It holds line and record lengths, flags,
 * a file name, and 86 numbered entries, each a pos_feldN integer paired with a des_feldN string.
 * Nothing here reads or checks the values; the class only stores them and defines identity. getPK
 * joins db_typ and db_alias, and Equals and GetHashCode both use that string, so two descriptions
 * with the same type and alias are one entry in hashed collections.
 */
using ProfiCash.Interfaces.Models;
using System;

namespace ProfiCash.Models
{
    /// <summary>
    /// getPK reads db_typ and db_alias through IImportExportDescription, so both key properties are
    /// members of that interface as well as of this class.
    /// </summary>
    public class ImportExportDescription : Model, IImportExportDescription
    {
        /// <summary>
        /// This is the first half of the identity key. Changing it alters both equality and the
        /// hash code.
        /// </summary>
        public string db_typ { get; set; }
        public string db_trsatz { get; set; }
        public string db_trfeld { get; set; }
        public int db_lenzeil { get; set; }
        public int db_anzzeil { get; set; }
        public int db_lensatz { get; set; }
        public int db_startsa { get; set; }
        public bool db_mitcrlf { get; set; }
        public bool db_mithoch { get; set; }
        public int db_art { get; set; }
        public int db_zeisatz { get; set; }
        /// <summary>
        /// Not part of the key: two descriptions that differ only in db_fname are equal.
        /// </summary>
        public string db_fname { get; set; }
        /// <summary>
        /// Starts 86 numbered pairs, pos_feld1 with des_feld1 through pos_feld86 with des_feld86.
        /// Each pair is its own pair of properties with no array behind it, so code that walks them
        /// must name each property or use reflection. None of them takes part in equality.
        /// </summary>
        public int pos_feld1 { get; set; }
        public string des_feld1 { get; set; }
        public int pos_feld2 { get; set; }
        public string des_feld2 { get; set; }
        public int pos_feld3 { get; set; }
        public string des_feld3 { get; set; }
        public int pos_feld4 { get; set; }
        public string des_feld4 { get; set; }
        public int pos_feld5 { get; set; }
        public string des_feld5 { get; set; }
        public int pos_feld6 { get; set; }
        public string des_feld6 { get; set; }
        public int pos_feld7 { get; set; }
        public string des_feld7 { get; set; }
        public int pos_feld8 { get; set; }
        public string des_feld8 { get; set; }
        public int pos_feld9 { get; set; }
        public string des_feld9 { get; set; }
        public int pos_feld10 { get; set; }
        public string des_feld10 { get; set; }
        public int pos_feld11 { get; set; }
        public string des_feld11 { get; set; }
        public int pos_feld12 { get; set; }
        public string des_feld12 { get; set; }
        public int pos_feld13 { get; set; }
        public string des_feld13 { get; set; }
        public int pos_feld14 { get; set; }
        public string des_feld14 { get; set; }
        public int pos_feld15 { get; set; }
        public string des_feld15 { get; set; }
        public int pos_feld16 { get; set; }
        public string des_feld16 { get; set; }
        public int pos_feld17 { get; set; }
        public string des_feld17 { get; set; }
        public int pos_feld18 { get; set; }
        public string des_feld18 { get; set; }
        public int pos_feld19 { get; set; }
        public string des_feld19 { get; set; }
        public int pos_feld20 { get; set; }
        public string des_feld20 { get; set; }
        public int pos_feld21 { get; set; }
        public string des_feld21 { get; set; }
        public int pos_feld22 { get; set; }
        public string des_feld22 { get; set; }
        public int pos_feld23 { get; set; }
        public string des_feld23 { get; set; }
        public int pos_feld24 { get; set; }
        public string des_feld24 { get; set; }
        public int pos_feld25 { get; set; }
        public string des_feld25 { get; set; }
        public int pos_feld26 { get; set; }
        public string des_feld26 { get; set; }
        public int pos_feld27 { get; set; }
        public string des_feld27 { get; set; }
        public int pos_feld28 { get; set; }
        public string des_feld28 { get; set; }
        public int pos_feld29 { get; set; }
        public string des_feld29 { get; set; }
        public int pos_feld30 { get; set; }
        public string des_feld30 { get; set; }
        public int pos_feld31 { get; set; }
        public string des_feld31 { get; set; }
        public int pos_feld32 { get; set; }
        public string des_feld32 { get; set; }
        public int pos_feld33 { get; set; }
        public string des_feld33 { get; set; }
        public int pos_feld34 { get; set; }
        public string des_feld34 { get; set; }
        public int pos_feld35 { get; set; }
        public string des_feld35 { get; set; }
        public int pos_feld36 { get; set; }
        public string des_feld36 { get; set; }
        public int pos_feld37 { get; set; }
        public string des_feld37 { get; set; }
        public int pos_feld38 { get; set; }
        public string des_feld38 { get; set; }
        public int pos_feld39 { get; set; }
        public string des_feld39 { get; set; }
        public int pos_feld40 { get; set; }
        public string des_feld40 { get; set; }
        public int pos_feld41 { get; set; }
        public string des_feld41 { get; set; }
        public int pos_feld42 { get; set; }
        public string des_feld42 { get; set; }
        public int pos_feld43 { get; set; }
        public string des_feld43 { get; set; }
        public int pos_feld44 { get; set; }
        public string des_feld44 { get; set; }
        public int pos_feld45 { get; set; }
        public string des_feld45 { get; set; }
        public int pos_feld46 { get; set; }
        public string des_feld46 { get; set; }
        public int pos_feld47 { get; set; }
        public string des_feld47 { get; set; }
        public int pos_feld48 { get; set; }
        public string des_feld48 { get; set; }
        public int pos_feld49 { get; set; }
        public string des_feld49 { get; set; }
        public int pos_feld50 { get; set; }
        public string des_feld50 { get; set; }
        public int pos_feld51 { get; set; }
        public string des_feld51 { get; set; }
        public int pos_feld52 { get; set; }
        public string des_feld52 { get; set; }
        public int pos_feld53 { get; set; }
        public string des_feld53 { get; set; }
        public int pos_feld54 { get; set; }
        public string des_feld54 { get; set; }
        public int pos_feld55 { get; set; }
        public string des_feld55 { get; set; }
        public int pos_feld56 { get; set; }
        public string des_feld56 { get; set; }
        public int pos_feld57 { get; set; }
        public string des_feld57 { get; set; }
        public int pos_feld58 { get; set; }
        public string des_feld58 { get; set; }
        public int pos_feld59 { get; set; }
        public string des_feld59 { get; set; }
        public int pos_feld60 { get; set; }
        public string des_feld60 { get; set; }
        public int pos_feld61 { get; set; }
        public string des_feld61 { get; set; }
        public int pos_feld62 { get; set; }
        public string des_feld62 { get; set; }
        public int pos_feld63 { get; set; }
        public string des_feld63 { get; set; }
        public int pos_feld64 { get; set; }
        public string des_feld64 { get; set; }
        public int pos_feld65 { get; set; }
        public string des_feld65 { get; set; }
        public int pos_feld66 { get; set; }
        public string des_feld66 { get; set; }
        public int pos_feld67 { get; set; }
        public string des_feld67 { get; set; }
        public int pos_feld68 { get; set; }
        public string des_feld68 { get; set; }
        public int pos_feld69 { get; set; }
        public string des_feld69 { get; set; }
        public int pos_feld70 { get; set; }
        public string des_feld70 { get; set; }
        public int pos_feld71 { get; set; }
        public string des_feld71 { get; set; }
        public int pos_feld72 { get; set; }
        public string des_feld72 { get; set; }
        public int pos_feld73 { get; set; }
        public string des_feld73 { get; set; }
        public int pos_feld74 { get; set; }
        public string des_feld74 { get; set; }
        public int pos_feld75 { get; set; }
        public string des_feld75 { get; set; }
        public int pos_feld76 { get; set; }
        public string des_feld76 { get; set; }
        public int pos_feld77 { get; set; }
        public string des_feld77 { get; set; }
        public int pos_feld78 { get; set; }
        public string des_feld78 { get; set; }
        public int pos_feld79 { get; set; }
        public string des_feld79 { get; set; }
        public int pos_feld80 { get; set; }
        public string des_feld80 { get; set; }
        public int pos_feld81 { get; set; }
        public string des_feld81 { get; set; }
        public int pos_feld82 { get; set; }
        public string des_feld82 { get; set; }
        public int pos_feld83 { get; set; }
        public string des_feld83 { get; set; }
        public int pos_feld84 { get; set; }
        public string des_feld84 { get; set; }
        public int pos_feld85 { get; set; }
        public string des_feld85 { get; set; }
        public int pos_feld86 { get; set; }
        /// <summary>
        /// This is the last numbered pair. Of the three properties declared after it, only db_alias
        /// belongs to the key.
        /// </summary>
        public string des_feld86 { get; set; }
        public bool db_mitname { get; set; }
        /// <summary>
        /// This is the second half of the key, even though it is declared after the field pairs.
        /// db_typ "A" with db_alias "B" gives "AB", and a null db_alias adds nothing, giving just
        /// "A".
        /// </summary>
        public string db_alias { get; set; }
        public bool db_mitvorz { get; set; }
        /// <summary>
        /// Plain concatenation with no separator. String concatenation turns null into nothing, so
        /// the result is never null and GetHashCode needs no null check, unlike ExchangeRate and
        /// Note, whose key is a single property.
        /// </summary>
        static string getPK(IImportExportDescription obj)
        {
            return obj.db_typ + obj.db_alias;
        }
        /// <summary>
        /// Returns false for null and for objects that do not implement IImportExportDescription.
        /// Otherwise it compares the two key strings ordinally, so a difference in case in db_typ
        /// or db_alias makes the descriptions unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is IImportExportDescription))
            {
                return false;
            }
            // The cast cannot fail after the is test. The other object's key comes from its own
            // interface properties, so any implementation with the same db_typ and db_alias
            // matches.
            return object.Equals(getPK(this), getPK((IImportExportDescription)obj));
        }
        /// <summary>
        /// Hashes the same key string that Equals compares, which keeps equal instances of this
        /// class on equal hash codes as HashSet and Dictionary require. Editing db_typ or db_alias
        /// after insertion leaves the item under its old hash, where lookups no longer find it.
        /// </summary>
        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
