/*
 * Declares a cloneable record tied to an account by Alias, BLZ and KtoNr or IBAN. It carries a
 * reference, several dates, a name, a sequence and type codes.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface IPosition : IModel, ICloneable
  {
    string Alias { get; set; }

    int BLZ { get; set; }

    long KtoNr { get; set; }

    string IBAN { get; set; }

    string Referenz { get; set; }

    DateTime Datum { get; set; }

    int Nr { get; set; }

    string Name { get; set; }

    int Sequenz { get; set; }

    int LS_Typ { get; set; }

    DateTime Nutzung { get; set; }

    string SEPA_LS_ID { get; set; }

    string Zuordnung { get; set; }

    /// <summary>
    /// The A_ fields form a second set of reference, ID, name, IBAN and BIC values stored beside
    /// the main ones, and nothing here copies between the two sets.
    /// </summary>
    string A_Referenz { get; set; }

    string A_LS_ID { get; set; }

    string A_Name { get; set; }

    string A_IBAN { get; set; }

    string A_BIC { get; set; }

    DateTime Chg_Datum { get; set; }

    string abweichKnd { get; set; }
  }
}
