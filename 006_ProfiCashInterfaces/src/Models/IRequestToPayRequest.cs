/*
 * Declares a cloneable record that repeats the core fields of IRequestToPay, partly with different
 * casing such as E2E_Ref, BelegName and AnfBeleg. It adds an order number, IBAN and BIC for both
 * sides, a Z name and OrgId, the original message and PmtInf references, creation and receive
 * timestamps, and a response status, amount and payment date. It does not inherit from
 * IRequestToPay, so shared values must be copied field by field.
 */
namespace ProfiCash.Interfaces.Models
{
  using System;

  using ProfiCash.Interfaces.Models.Base;

  public interface IRequestToPayRequest : IModel, ICloneable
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

    string E2E_Ref { get; set; }

    string Zweck1 { get; set; }

    string Zweck2 { get; set; }

    string Zweck3 { get; set; }

    string Zweck4 { get; set; }

    DateTime Abldat { get; set; }

    DateTime Zahldat { get; set; }

    string BelegName { get; set; }

    string BelegPath { get; set; }

    bool AnfBeleg { get; set; }

    bool AendBetr { get; set; }

    bool AendDatum { get; set; }

    string Zahlart { get; set; }

    string Status { get; set; }

    int JobNr { get; set; }

    long OrderNr { get; set; }

    string AIBAN { get; set; }

    string ABIC { get; set; }

    string ZBIC { get; set; }

    string ZName { get; set; }

    string ZOrgId { get; set; }

    string OriMsgId { get; set; }

    string OriPmtInf { get; set; }

    DateTime CrtDtTm { get; set; }

    DateTime RcvDtTm { get; set; }

    /// <summary>
    /// RspStatus, RspBetrag and RspZahlDat sit beside Status, Betrag and Zahldat, and nothing here
    /// reconciles the two sets.
    /// </summary>
    string RspStatus { get; set; }

    decimal RspBetrag { get; set; }

    DateTime RspZahlDat { get; set; }
  }
}
