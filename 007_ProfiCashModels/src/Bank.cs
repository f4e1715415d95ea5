/*
 * Holds one bank entry identified by BLZ alone. Equals and GetHashCode compare the BLZ as text, so
 * Name, Ort, PZV and BIC never affect equality.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Bank : Model, IBank
    {
        public int BLZ { get; set; }
        public string Name { get; set; }
        public string Ort { get; set; }
        public string PZV { get; set; }
        public string BIC { get; set; }

        /// <summary>
        /// An int formatted as text is never null, so GetHashCode needs no null check here; BLZ 0
        /// gives the key "0".
        /// </summary>
        private static string getPK(IBank obj)
        {
            return obj.BLZ.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is IBank)
            {
                return Object.Equals(getPK(this), getPK((IBank)obj));
            }
            return false;
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
