/*
 * Holds a BraKz number with its BraBez text, and identity is BraKz alone.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Branche : Model, IBranche
    {
        public int BraKz { get; set; }
        public string BraBez { get; set; }

        private static int getPK(IBranche obj)
        {
            return obj.BraKz;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is IBranche)
            {
                // Compares the int keys directly with ==, so BraBez is ignored and no null case
                // arises.
                return getPK(this) == getPK((IBranche)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // int.GetHashCode returns the value itself, so BraKz 7 hashes to 7.
            return getPK(this).GetHashCode();
        }
    }
}
