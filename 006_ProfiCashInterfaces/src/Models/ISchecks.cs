/*
 * Declares a cloneable record keyed by JobNr and lfdnr. It carries an alias, two dates, WKZ, an
 * amount, two balances, a check number, an account given by Ktonr and BLZ or by IBAN, an info text
 * and two category levels.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface ISchecks : IModel, ICloneable
  {
    int JobNr { get; set; }
    
    int lfdnr { get; set; }
    
    string Alias { get; set; }
    
    DateTime Datum { get; set; }

    DateTime SPL_Datum { get; set; }
    
    string WKZ { get; set; }
    
    decimal Betrag { get; set; }
    
    /// <summary>
    /// Saldo and Saldo_EUR are separate decimals, and no conversion between them happens here.
    /// </summary>
    decimal Saldo { get; set; }
    
    decimal Saldo_EUR { get; set; }

    long Schecknr { get; set; }
    
    long Ktonr { get; set; }
    
    int BLZ { get; set; }
    
    string IBAN { get; set; }
    
    string Info { get; set; }
    
    string Kategorie { get; set; }

    string UKategorie { get; set; }
  }
}
