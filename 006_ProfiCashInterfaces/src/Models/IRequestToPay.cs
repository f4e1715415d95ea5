/*
 * Declares a cloneable record identified by a long LfdNr. It links an A side (alias, BLZ, account)
 * and a Z side (alias, BLZ, account, IBAN), and adds an amount with WKZ, four Zweck lines, dates,
 * a document name and path, change flags, a status and a job number.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface IRequestToPay : IModel, ICloneable
  {
    long LfdNr { get; set; }

    string AAlias { get; set; }

    int ABLZ { get; set; }

    long AKtoNr { get; set; }

    string ZAlias { get; set; }

    int ZBLZ { get; set; }

    long ZKtoNr { get; set; }

    string ZIBAN { get; set; }

    string WKZ { get; set; }

    decimal Betrag { get; set; }

    /// <summary>
    /// This property is spelled E2e_ref here but E2E_Ref in IRequestToPayRequest, so any name-based
    /// mapping between the two types must allow for the casing.
    /// </summary>
    string E2e_ref { get; set; }

    string Zweck1 { get; set; }

    string Zweck2 { get; set; }

    string Zweck3 { get; set; }

    string Zweck4 { get; set; }

    DateTime Abldat { get; set; }

    DateTime Zahldat { get; set; }

    string Belegname { get; set; }

    string Belegpath { get; set; }

    bool Anfbeleg { get; set; }

    bool Aendbetr { get; set; }

    bool Aenddatum { get; set; }

    string Zahlart { get; set; }

    string Status { get; set; }

    int JobNr { get; set; }

    /// <summary>
    /// UpdateDatum is a DateTime while UpdateZeit is a string.
    /// </summary>
    DateTime UpdateDatum { get; set; }

    string UpdateZeit { get; set; }

    long TurnoverNumber { get; set; }

    string OrderId { get; set; }

    DateTime ErstDatum { get; set; }

    string XXX { get; set; }
  }
}
