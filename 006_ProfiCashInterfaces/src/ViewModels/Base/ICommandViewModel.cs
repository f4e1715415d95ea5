/*
 * Declares a bindable entry pairing a caption and an icon with the command it runs.
 */
namespace ProfiCash.Interfaces.ViewModels.Base
{
  using System.Windows.Input;
  using System.Windows.Media;

  public interface ICommandViewModel : IPropertyChangedBase
  {
    #region Properties

    string Caption { get; }
    ICommand Command { get; }
    ImageSource Icon { get; }

    #endregion Properties
  }
}
