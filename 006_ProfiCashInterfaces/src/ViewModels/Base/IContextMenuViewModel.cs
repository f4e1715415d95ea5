/*
 * Declares a context menu entry that is itself a command entry and holds child entries.
 */
namespace ProfiCash.Interfaces.ViewModels.Base
{
  using System.Collections.Generic;

  public interface IContextMenuViewModel : ICommandViewModel, IContextMenuCommandViewModel
  {
    #region Properties

    IEnumerable<IContextMenuCommandViewModel> Children
    {
      get;
    }
    #endregion Properties
  }
}
