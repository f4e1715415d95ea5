namespace ProfiCash.Interfaces.ViewModels
{
  using ProfiCash.Interfaces.Helper;
  using ProfiCash.Interfaces.Services;

  /// <summary>
  /// ViewModel des aktuellen beleuchteten Feedbacks
  /// </summary>
  public interface IVoPFeedbackItemViewModel
  {
    #region Properties

    /// <summary>
    /// Result is read and written by both the item and its hosting dialog.
    /// </summary>
    int  Result  { get; set; }
    #endregion Properties

    #region Methods

    /// <summary>Initializes all properties from model</summary>
    void InitFromModel(VoPResponse response, string headline, VopMatch.Type type);

    #endregion Methods
  }
}
