/*
 * Holds one order group record identified by Nr alone. NrAndName builds a label from Nr and Name
 * on each read.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class ForeignOrderGroup : Model, IForeignOrderGroup
    {
        /// <summary>
        /// Concatenation turns a null Name into empty text. Nr 5 with Name "Lohn" gives "5 Lohn",
        /// and Nr 5 with Name null gives "5 ".
        /// </summary>
        public string NrAndName
        {
            get
            {
                return this.Nr.ToString() + " " + this.Name;
            }
        }

        public int Nr { get; set; }
        public string Name { get; set; }
        public string Zweck1 { get; set; }
        public string Zweck2 { get; set; }
        public decimal Betrag { get; set; }
        public DateTime Beginn { get; set; }
        public DateTime Ende { get; set; }
        public string Turnus { get; set; }
        public string Art { get; set; }
        public string Gebzul { get; set; }
        public int W1 { get; set; }
        public string BelegNr { get; set; }

        private static string getPK(IForeignOrderGroup obj)
        {
            return obj.Nr.ToString();
        }

        /// <summary>
        /// Any IForeignOrderGroup with the same Nr matches, whatever its amounts, dates or texts; a
        /// null or non-IForeignOrderGroup argument returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is IForeignOrderGroup)
            {
                return Object.Equals(getPK(this), getPK((IForeignOrderGroup)obj));
            }
            return false;
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
