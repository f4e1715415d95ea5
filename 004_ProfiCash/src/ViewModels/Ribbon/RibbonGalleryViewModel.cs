/*
 * Ribbon gallery item holding a list of child items; it always passes allowDropOnFavorite as false
 * and no favorite caption to the icon base.
 */
using System;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Bars;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    public class RibbonGalleryViewModel : RibbonIconBaseItemViewModel, IRibbonGalleryViewModel
    {
        private ObservableRangeCollection<IRibbonBaseItemViewModel> children;
        /// <summary>
        /// The list is created on first read and reused afterwards, so every caller gets the same
        /// collection instance.
        /// </summary>
        public ObservableCollection<IRibbonBaseItemViewModel> Children => children ?? (children = new ObservableRangeCollection<IRibbonBaseItemViewModel>());

        public RibbonGalleryViewModel(IRibbonBaseItemViewModel parent, string caption, Guid ID, string glyph, string largeGlyph, RibbonItemStyles ribbonStyle, string tooltip = null)
            : base(parent, caption, ID, glyph, largeGlyph, ribbonStyle, false, tooltip, null)
        {
        }
    }
}
