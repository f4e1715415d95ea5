/*
 * Declares the base contract for windowed view models: OK, Cancel and Print commands, a title, a
 * view mode, size settings, and methods to show, hide, activate and close the window.
 */
namespace ProfiCash.Interfaces.ViewModels.Base
{
  using System.Windows;
  using System.Windows.Input;
  using DevExpress.Mvvm;

  public interface IDialogViewModel : IPropertyChangedBase, ISupportServices
  {
    #region Properties

    ICommand OkCommand { get; }
    ICommand CancelCommand { get; }
    ICommand PrintCommand { get; }

    ViewMode ViewMode { get; set; }
    string DisplayName { get; set; }
    double Width { get; set; }
    double Height { get; set; }
    double MaxWidth { get; set; }
    double MaxHeight { get; set; }
    bool CanResize { get; set; }
    /// <summary>
    /// AutoSize has only a getter, unlike the settable size fields above it.
    /// </summary>
    SizeToContent AutoSize { get; }

    bool IsEnabled { get; set; }
    #endregion Properties

    #region Methods

    void Close();
    void Hide();
    void Show();
    void Activate();
    void OnClosed();
    bool ConfirmClose();

    #endregion Methods
  }
}
