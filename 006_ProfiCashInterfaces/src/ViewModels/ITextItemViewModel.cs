/*
 * Declares a text item over IText with a required Nr bounded at 5 and a TextValue bounded at 80.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface ITextItemViewModel : IBaseItemViewModel<IText>
{
    [Required]
    [MaxLength(5)]
    int? Nr { get; set; }
    [MaxLength(80)]
    string TextValue { get; set; }

}
