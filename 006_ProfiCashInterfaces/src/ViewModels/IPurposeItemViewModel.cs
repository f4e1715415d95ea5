/*
 * Declares a purpose item over IPurpose with a required Art bounded at 1 and a required Zweck
 * bounded at 35.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IPurposeItemViewModel : IBaseItemViewModel<IPurpose>
{
    [Required]
    [MaxLength(1)]
    int? Art { get; set; }
    [Required]
    [MaxLength(35)]
    string Zweck { get; set; }

}
