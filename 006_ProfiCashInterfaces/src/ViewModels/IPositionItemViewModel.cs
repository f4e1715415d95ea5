/*
 * Declares the editable fields of one position row over an IPosition model, each tagged with the
 * Required and MaxLength attributes from ProfiCash.Common.Attributes. Six members, Alias through
 * Datum, are marked Required. Numeric and date members are nullable, so an unset value stays
 * distinct from zero or a default date. In .NET reflection, an implementing class's properties do
 * not inherit attributes placed on interface members, so these attributes are found only on this
 * interface's properties.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;
namespace ProfiCash.Interfaces.ViewModels;
[SuppressMessage("Maintainability", "CA1508:Avoid dead conditional code", Justification = "<Pending>")]
public interface IPositionItemViewModel : IBaseItemViewModel<IPosition>
{
    [Required]
    [MaxLength(35)]
    string Alias { get; set; }
    [Required]
    [MaxLength(8)]
    int? BLZ { get; set; }
    [Required]
    [MaxLength(10)]
    long? KtoNr { get; set; }
    [Required]
    [MaxLength(35)]
    string IBAN { get; set; }
    [Required]
    [MaxLength(35)]
    string Referenz { get; set; }
    [Required]
    [MaxLength(8)]
    DateTime? Datum { get; set; }
    /// <summary>
    /// From Nr onward no member carries Required, so each of these may stay unset.
    /// </summary>
    [MaxLength(2)]
    int? Nr { get; set; }
    [MaxLength(35)]
    string Name { get; set; }
    [MaxLength(1)]
    int? Sequenz { get; set; }
    [MaxLength(1)]
    int? LS_Typ { get; set; }
    [MaxLength(8)]
    DateTime? Nutzung { get; set; }
    [MaxLength(35)]
    string SEPA_LS_ID { get; set; }
    [MaxLength(27)]
    string Zuordnung { get; set; }
    [MaxLength(35)]
    string A_Referenz { get; set; }
    [MaxLength(35)]
    string A_LS_ID { get; set; }
    [MaxLength(35)]
    string A_Name { get; set; }
    [MaxLength(35)]
    string A_IBAN { get; set; }
    [MaxLength(11)]
    string A_BIC { get; set; }
    [MaxLength(8)]
    DateTime? Chg_Datum { get; set; }
    [MaxLength(35)]
    string abweichKnd { get; set; }
}
