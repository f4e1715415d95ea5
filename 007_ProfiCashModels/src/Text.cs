/*
 * Holds a numbered text with a TextValue and a KeyField. Identity is Nr alone, so Equals and
 * GetHashCode ignore KeyField and TextValue.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Text : Model, IText
    {
        public string KeyField { get; set; }
        /// <summary>
        /// Returns the literal text "null" when TextValue is null, so callers never get null from
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            return this.TextValue ?? "null";
        }
        public int Nr { get; set; }
        public string TextValue { get; set; }

        private static string getPK(IText obj)
        {
            return obj.Nr.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is IText)
            {
                return Object.Equals(getPK(this), getPK((IText)obj));
            }
            return false;
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
