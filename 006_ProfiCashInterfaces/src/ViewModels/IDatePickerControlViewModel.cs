/*
 * Extends IDialogViewModel with settable bounds, an initial value and texts, while Value and
 * SelectedValue are read-only. SelectedValue is nullable, so it can report that no date is chosen.
 */
using System;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IDatePickerControlViewModel : IDialogViewModel
    {
        bool IsDateOnly { get; set; }
        string Value { get; }
        string InvariantValue { get; set; }
        DateTime MinValue { get; set; }
        DateTime MaxValue { get; set; }
        DateTime InitialValue { get; set; }
        DateTime? SelectedValue { get; }
        string Description { get; set; }
        string Label { get; set; }
    }
}
