/*
 * Gallery item that reuses RibbonButtonViewModel unchanged and adds only the
 * IRibbonGalleryItemViewModel interface.
 */
using System;
using DevExpress.Xpf.Bars;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{

  public class RibbonGalleryItemViewModel : RibbonButtonViewModel, IRibbonGalleryItemViewModel
  {
    /// <summary>
    /// Forwards every argument in the same order to RibbonButtonViewModel; when omitted,
    /// allowDropOnFavorite is false and tooltip and favoriteCaption are null.
    /// </summary>
    public RibbonGalleryItemViewModel(IRibbonBaseItemViewModel parent,
                                      string caption,
                                      Guid ID,
                                      string glyph,
                                      string largeGlyph,
                                      RibbonItemStyles ribbonStyle,
                                      Action execute,
                                      Func<bool> canExecute,
                                      bool allowDropOnFavorite = false,
                                      string tooltip = null,
                                      string favoriteCaption = null) : base(parent, caption, ID, glyph, largeGlyph, ribbonStyle, execute, canExecute, allowDropOnFavorite, tooltip, favoriteCaption) { }
  }
}
