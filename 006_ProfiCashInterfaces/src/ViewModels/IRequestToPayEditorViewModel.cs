/*
 * Declares the docked request-to-pay editor, combining order management, data loading, refreshing
 * and an IViewModelItemBase<IRequestToPay> item with the editable fields of one request. Its
 * fields match IRequestToPayItemViewModel from LfdNr to Zahlart, with the same spellings and
 * bounds. It adds IsRTPEnabled but none of the item's status, job, update or turnover members.
 * Only LfdNr is marked Required, and every other attributed field is nullable or a string.
 */
using System;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IRequestToPayEditorViewModel : IBaseRequestToPayOrderManagementViewModel, IDockingViewModel, ILoadDataViewModel, IViewModelItemBase<IRequestToPay>, IRefreshableViewModel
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
    /// <summary>
    /// ZAlias allows 70 here, as in the item view model, while IRequestToPayRequestItemViewModel
    /// bounds it at 35.
    /// </summary>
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
    bool IsRTPEnabled { get; set; }
}
