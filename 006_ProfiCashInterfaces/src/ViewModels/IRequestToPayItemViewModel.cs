/*
 * Declares one request-to-pay row over an IRequestToPay model. It repeats the editor's fields from
 * LfdNr to Zahlart, with the same spellings and bounds. It then adds status, job, update,
 * turnover, order and creation members, plus the read-only Model, ZName and HasTurnover. Only
 * LfdNr is marked Required, so every other member may stay unset.
 */
using System;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IRequestToPayItemViewModel : IBaseItemViewModel<IRequestToPay>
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
    [MaxLength(70)]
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
    string E2e_ref { get; set; }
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
    string Belegname { get; set; }
    [MaxLength(260)]
    string Belegpath { get; set; }
    [MaxLength(1)]
    bool? Anfbeleg { get; set; }
    [MaxLength(1)]
    bool? Aendbetr { get; set; }
    [MaxLength(1)]
    bool? Aenddatum { get; set; }
    [MaxLength(15)]
    string Zahlart { get; set; }
    [MaxLength(50)]
    string Status { get; set; }
    [MaxLength(4)]
    int? JobNr { get; set; }
    /// <summary>
    /// UpdateDatum, UpdateZeit, TurnoverNumber, OrderId and ErstDatum carry no attributes, so no
    /// bound is declared for them. UpdateZeit is a string, kept beside the DateTime? UpdateDatum.
    /// </summary>
    DateTime? UpdateDatum { get; set; }
    string UpdateZeit { get; set; }
    long? TurnoverNumber { get; set; }
    string OrderId { get; set; }
    DateTime? ErstDatum { get; set; }
    [MaxLength(1)]
    string XXX { get; set; }
    /// <summary>
    /// Model, ZName and HasTurnover are get-only here, so ZName cannot be set through this
    /// interface, unlike ZAlias.
    /// </summary>
    IRequestToPay Model { get; }
    string ZName { get; }
    bool HasTurnover { get; }
}
