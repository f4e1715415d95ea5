namespace ProfiCash.Interfaces.ViewModels.Base
{
  using System;

  /// <summary>
  /// Single-line text input dialog with optional mask and validator.
  /// </summary>
  public interface IInputDialogViewModel : IDialogViewModel
  {
    #region Properties

    // Those three are peripheric to a text box. Better not assemble them to some kind of model.
    int MaxLength { set; }
    /// <summary>
    /// MaxLength can only be written, so callers cannot read back the limit.
    /// </summary>
    string Label { get; set; }
    string InputText { get; set; }

    string RegExMask
    {
      get;
      set;
    }

    /// <summary>Validator function, <c>true</c> returned from this function indicates valid input.</summary>
    Func<string, object, bool> ValidateFunc { get; set; }

    /// <summary>An additional context can be set on this property, that will be passed to the validator function on every keystroke.
    /// Do not forget to dispose this object if it is disposable!</summary>
    object InputContext { get; set; }
    #endregion Properties
  }
}
