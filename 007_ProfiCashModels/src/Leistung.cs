/*
 * Holds WirtKz, WirtBez and WirtArt, and identity is the int WirtKz alone. WirtBez and WirtArt
 * never affect Equals or GetHashCode.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Leistung : Model, ILeistung
    {
        public int WirtKz { get; set; }
        public string WirtBez { get; set; }
        public int WirtArt { get; set; }

        private static int getPK(ILeistung obj)
        {
            return obj.WirtKz;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is ILeistung)
            {
                // The int keys are compared with ==, so WirtKz 4 matches only another ILeistung
                // whose WirtKz is 4.
                return getPK(this) == getPK((ILeistung)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }
    }
}
