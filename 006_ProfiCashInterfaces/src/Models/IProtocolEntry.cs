/*
 * Holds one non-cloneable entry whose Datum and Uhrzeit are strings, with Firma, User, Text,
 * Status and a long Nummer.
 */
namespace ProfiCash.Interfaces.Models
{
  public interface IProtocolEntry
  {
    string Datum { get; set; }

    string Uhrzeit { get; set; }

    string Firma { get; set; }

    string User { get; set; }

    string Text { get; set; }

    string Status { get; set; }

    long Nummer { get; set; }
  }
}
