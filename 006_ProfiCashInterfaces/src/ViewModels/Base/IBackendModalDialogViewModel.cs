namespace ProfiCash.Interfaces.ViewModels.Base
{
  /// <summary>
  /// Modal dialog whose InitFromModel takes an optional text that defaults to empty.
  /// </summary>
  public interface IBackendModalDialogViewModel : IDialogViewModel
  {
    #region Methods

    /// <summary>Initializes all properties from model</summary>
    void InitFromModel(string t = "");

    #endregion Methods
  }
}
