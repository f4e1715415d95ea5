/*
 * Holds one Depot row of decimal values such as Kurs, Limit and Wert, each paired with a text
 * property ending in Wkz, plus dates and descriptive text. It overrides neither Equals nor
 * GetHashCode, so comparing or hashing Depot objects uses whatever the base type provides rather
 * than a key.
 */
namespace ProfiCash.Models
{
    using System;

    using ProfiCash.Interfaces.Models;


    public class Depot : Model, IDepot
    {
        public String DepotValue { get; set; }
        public String Depot_Inh { get; set; }
        public int Depot_Blz { get; set; }
        public long Depot_Nr { get; set; }
        public long Kto_Nr { get; set; }
        public String Wknr { get; set; }
        public String Bezeichnung { get; set; }
        public decimal Kurs { get; set; }
        public String Kurs_Wkz { get; set; }
        /// <summary>
        /// Kurs_Datum reads as DateTime.MinValue when unset, and Kurs_Zeit is kept apart as text.
        /// </summary>
        public DateTime Kurs_Datum { get; set; }
        public String Kurs_Zeit { get; set; }
        public decimal Stk_Nom { get; set; }
        public decimal Limit { get; set; }
        public String Limit_Wkz { get; set; }
        public decimal Wert { get; set; }
        public String Wert_Wkz { get; set; }
        public String Boerse { get; set; }
        public DateTime Datum { get; set; }
        public String Telefon { get; set; }

    }
}
