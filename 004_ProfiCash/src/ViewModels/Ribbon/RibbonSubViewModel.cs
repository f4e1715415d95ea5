/*
 * Ribbon item with a child list, set up like the gallery item: allowDropOnFavorite is always false
 * and no favorite caption is passed to the icon base.
 */
using System;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Bars;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    public class RibbonSubViewModel : RibbonIconBaseItemViewModel, IRibbonSubViewModel
    {
        private ObservableRangeCollection<IRibbonBaseItemViewModel> children;

        public RibbonSubViewModel(IRibbonBaseItemViewModel parent, string caption, Guid ID, string glyph, string largeGlyph, RibbonItemStyles ribbonStyle, string tooltip = null)
            : base(parent, caption, ID, glyph, largeGlyph, ribbonStyle, false, tooltip, null)
        {
        }

        /// <summary>
        /// The list is created on first access, and later reads return that same instance.
        /// </summary>
        public ObservableCollection<IRibbonBaseItemViewModel> Children =>
            children ?? (children = new ObservableRangeCollection<IRibbonBaseItemViewModel>());
    }
}
