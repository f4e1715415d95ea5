/*
 * Declares a purpose editor over IPurposeItemViewModel rows and IPurpose models, exposing a
 * read-only PurposeType.
 */
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IPurposeEditorViewModel: IBaseEditorViewModel<IPurposeItemViewModel, IPurpose>
{
    PurposeType PurposeType { get; }
}
