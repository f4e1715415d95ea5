/*
 * Holds three PIN flags and the PINmin and PINmax ints as plain settable values, with no checks
 * between them.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class PINadmin : IPINadmin
    {
        public bool HasPINchange { get; set; }
        public bool HasPINlock { get; set; }
        public bool HasPINunlock { get; set; }
        public int PINmin { get; set; }
        public int PINmax { get; set; }
    }
}
