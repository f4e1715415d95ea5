namespace ProfiCash.Interfaces.ViewModels
{
  using ProfiCash.Interfaces.Helper;
  using ProfiCash.Interfaces.Services;
  using ProfiCash.Interfaces.ViewModels.Base;

  /// <summary>
  /// Controller-Interface des Dialogs zur Reaktion auf eine VopResponse.
  /// </summary>
  public interface IVoPFeedbackDialogViewModel : IDockingViewModel
  {
    #region Properties

    /// <summary>Gets and sets the result</summary>
    int Result { get; set; }

    #endregion Properties

    #region Methods

    /// <summary>Initializes all properties from model</summary>
    void InitFromModel(string jobId, string filename, string IBAN, int mode, string ext, bool showPaymentButton = true, int gvArt = 0, string gvKennung = null, bool isVopSignMode = false, int verfahren = 0, string srzAmount = "", bool waitForDialog = false);
    /// <summary>Initializes all properties from model</summary>
    void InitFromModel(VopHbciResp vopHbciResp);
    /// <summary>Liest Laenge und Ergebnis aus temporärer Datei von vop.exe aus.</summary>
    void InitFromModel(int jobnr, string filepath, int vop, bool isSigning);

    #endregion Methods
  }

  /// <summary>
  /// Direction of a step between items, with Previous stored as 0 and Next as 1.
  /// </summary>
  public enum StepDirection
  {
    Previous = 0,
    Next     = 1
  }
}
