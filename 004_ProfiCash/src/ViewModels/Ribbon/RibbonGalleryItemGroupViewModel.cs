/*
 * Ribbon gallery group that adds a child list to RibbonBaseItemViewModel, passing the parent,
 * caption, ID and optional tooltip straight to the base.
 */
using System.Collections.ObjectModel;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
  public class RibbonGalleryItemGroupViewModel : RibbonBaseItemViewModel, IRibbonGalleryItemGroupViewModel
  {
    #region [rgion: Fields]
    private ObservableRangeCollection<IRibbonBaseItemViewModel> children;
    #endregion

    #region [rgion: Constructor]
    public RibbonGalleryItemGroupViewModel(IRibbonBaseItemViewModel parent, string caption, System.Guid ID, string tooltip = null) : base(parent, caption, ID, tooltip) { }
    #endregion

    #region [rgion: Properties]
    /// <summary>
    /// Created on first read as an ObservableRangeCollection but exposed through its
    /// ObservableCollection base type.
    /// </summary>
    public ObservableCollection<IRibbonBaseItemViewModel> Children { get { return children ?? (children = new ObservableRangeCollection<IRibbonBaseItemViewModel>()); } }
    #endregion
  }
}
