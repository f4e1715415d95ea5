namespace ProfiCash.Interfaces.ViewModels.Base
{
  using System;

  /// <summary>
  /// Base Interface for viewmodels that contain primarely backend logic.
  /// </summary>
  public interface IBackendViewModel : IDockingViewModel, IDisposable
  {
    #region Methods

    /// <summary>
    /// Backend view model hosted as a panel, and disposable so its resources are released when it
    /// closes.
    /// </summary>
    void InitFromModel(string t = "");
    #endregion Methods
  }
}
