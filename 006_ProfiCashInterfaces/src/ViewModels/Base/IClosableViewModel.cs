/*
 * Declares a view model that exposes only a command for closing itself.
 */
namespace ProfiCash.Interfaces.ViewModels.Base
{
  using System.Windows.Input;

  public interface IClosableViewModel
  {
    #region Properties

    /// <summary>Gets the close command</summary>
    ICommand CloseCommand { get; }

    #endregion Properties
  }
}
