/*
 * Holds two address strings, ZugangsAdresseRDH and ZugangsAdressePINTAN, and no behavior.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class KOM : IKOM
    {
        public string ZugangsAdresseRDH { get; set; }
        public string ZugangsAdressePINTAN { get; set; }
    }
}
