/*
 * Declares one request-to-pay request row over an IRequestToPayRequest model, with fields tagged
 * by the ProfiCash MaxLength and Required attributes and a read-only Model. It shares most field
 * names with IRequestToPayItemViewModel but differs in spelling and bounds. E2E_Ref, BelegName,
 * BelegPath, AnfBeleg, AendBetr and AendDatum use other casing, and ZAlias is bounded at 35
 * instead of 70. It also adds account identifiers, origin message fields and a group of
 * Rsp-prefixed members.
 */
using System;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IRequestToPayRequestItemViewModel : IBaseItemViewModel<IRequestToPayRequest>
{
    [Required]
    [MaxLength(10)]
    long? LfdNr { get; set; }
    [MaxLength(35)]
    string AAlias { get; set; }
    [MaxLength(8)]
    int? ABLZ { get; set; }
    [MaxLength(10)]
    long? AKtoNr { get; set; }
    [MaxLength(35)]
    string ZAlias { get; set; }
    [MaxLength(8)]
    int? ZBLZ { get; set; }
    [MaxLength(10)]
    long? ZKtoNr { get; set; }
    [MaxLength(35)]
    string ZIBAN { get; set; }
    [MaxLength(3)]
    string WKZ { get; set; }
    [MaxLength(12,2)]
    decimal? Betrag { get; set; }
    [MaxLength(32)]
    string E2E_Ref { get; set; }
    [MaxLength(35)]
    string Zweck1 { get; set; }
    [MaxLength(35)]
    string Zweck2 { get; set; }
    [MaxLength(35)]
    string Zweck3 { get; set; }
    [MaxLength(35)]
    string Zweck4 { get; set; }
    [MaxLength(8)]
    DateTime? Abldat { get; set; }
    [MaxLength(8)]
    DateTime? Zahldat { get; set; }
    [MaxLength(35)]
    string BelegName { get; set; }
    [MaxLength(260)]
    string BelegPath { get; set; }
    [MaxLength(1)]
    bool? AnfBeleg { get; set; }
    [MaxLength(1)]
    bool? AendBetr { get; set; }
    [MaxLength(1)]
    bool? AendDatum { get; set; }
    [MaxLength(15)]
    string Zahlart { get; set; }
    [MaxLength(50)]
    string Status { get; set; }
    [MaxLength(4)]
    int? JobNr { get; set; }
    [MaxLength(10)]
    long? OrderNr { get; set; }
    [MaxLength(35)]
    string AIBAN { get; set; }
    [MaxLength(11)]
    string ABIC { get; set; }
    [MaxLength(11)]
    string ZBIC { get; set; }
    [MaxLength(35)]
    string ZName { get; set; }
    [MaxLength(35)]
    string ZOrgId { get; set; }
    [MaxLength(35)]
    string OriMsgId { get; set; }
    [MaxLength(35)]
    string OriPmtInf { get; set; }
    /// <summary>
    /// CrtDtTm and RcvDtTm are non-nullable DateTime, unlike the nullable date fields above, so
    /// they cannot be reported as absent with null. Their default value is DateTime.MinValue.
    /// </summary>
    DateTime CrtDtTm { get; set; }
    DateTime RcvDtTm { get; set; }
    [MaxLength(12)]
    string RspStatus { get; set; }
    [MaxLength(12,2)]
    decimal? RspBetrag { get; set; }
    [MaxLength(8)]
    DateTime? RspZahlDat { get; set; }
    /// <summary>
    /// Model is get-only, so the wrapped request cannot be replaced through this interface.
    /// </summary>
    IRequestToPayRequest Model { get; }
}
