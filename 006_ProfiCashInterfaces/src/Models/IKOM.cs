/*
 * Holds two string properties, ZugangsAdresseRDH and ZugangsAdressePINTAN, and unlike most models
 * here it is not cloneable.
 */
namespace ProfiCash.Interfaces.Models
{
  public interface IKOM
  {
    string ZugangsAdresseRDH { get; set; }

    string ZugangsAdressePINTAN { get; set; }
  }
}
