/*
 * Records a journal entry of integer Datum and Zeit with User, Datei, Titel and Alias, identified
 * by Datum and Zeit together.
 */
using ProfiCash.Interfaces.Models;
using System;

namespace ProfiCash.Models
{
    public class Journal : Model, IJournal
    {
        public int Datum { get; set; }
        public int Zeit { get; set; }
        public string User { get; set; }
        public string Datei { get; set; }
        public string Titel { get; set; }
        public string Alias { get; set; }
        /// <summary>
        /// Writes Datum, then Zeit, as text with no separator; Datum 5 and Zeit 12 give "512".
        /// User, Datei, Titel and Alias do not affect equality or hashing.
        /// </summary>
        static string getPK(IJournal obj)
        {
            return obj.Datum.ToString() + obj.Zeit.ToString();
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is IJournal))
            {
                return false;
            }
            return object.Equals(getPK(this), getPK((IJournal)obj));
        }
        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
