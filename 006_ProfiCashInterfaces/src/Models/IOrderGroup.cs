/*
 * Declares a cloneable template with a number and name, fourteen Zweck lines, an amount with WKZ,
 * a Beginn to Ende period with a Turnus, and optional discount, tax, category and reference
 * fields.
 */
namespace ProfiCash.Interfaces.Models
{
  using ProfiCash.Interfaces.Models.Base;
  using System;

  public interface IOrderGroup : IModel, ICloneable
  {
    /// <summary>
    /// NrAndName has only a getter, so an implementation derives it. How Nr and Name are combined
    /// is left to that implementation.
    /// </summary>
    string NrAndName { get; }

    int Nr { get; set; }

    string Name { get; set; }

    string Zweck1 { get; set; }

    string Zweck2 { get; set; }

    string Zweck3 { get; set; }

    string Zweck4 { get; set; }

    string Zweck5 { get; set; }

    string Zweck6 { get; set; }

    string Zweck7 { get; set; }

    string Zweck8 { get; set; }

    string Zweck9 { get; set; }

    string Zweck10 { get; set; }

    string Zweck11 { get; set; }

    string Zweck12 { get; set; }

    string Zweck13 { get; set; }

    string Zweck14 { get; set; }

    string WKZ { get; set; }

    /// <summary>
    /// Betrag and Brutto are independent decimals, and nothing here computes one from the other.
    /// </summary>
    decimal Betrag { get; set; }

    DateTime Beginn { get; set; }

    DateTime Ende { get; set; }

    string Turnus { get; set; }

    string TxtSchl { get; set; }

    decimal Brutto { get; set; }

    /// <summary>
    /// Skontopro with Skontoabs, and Mwstpro with Mwstabs, come in pairs, but the contract does not
    /// derive either member of a pair from the other.
    /// </summary>
    decimal Skontopro { get; set; }

    decimal Skontoabs { get; set; }

    string BelegNr { get; set; }

    string Fibu { get; set; }

    decimal Mwstpro { get; set; }

    decimal Mwstabs { get; set; }

    string Kategorie { get; set; }

    string UKategorie { get; set; }

    /// <summary>
    /// Chk_Beginn is a separate flag stored next to Beginn and is not derived from the date.
    /// </summary>
    bool Chk_Beginn { get; set; }

    string VerwSchl { get; set; }

    string Referenz { get; set; }

    string AAlias { get; set; }
  
    string abweichKnd { get; set; }
  }
}
