/*
 * Holds one top-level ribbon category. Its colour, default flag and context flag are fixed in the
 * constructor. The selection flag changes through the base class's Set. The page list starts empty
 * and is filled after construction.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    /// <summary>
    /// Top-level ribbon category; the default category holds the program's own pages, context
    /// categories belong to a view.
    /// </summary>
    public class RibbonPageCategoryViewModel : RibbonBaseItemViewModel, IRibbonPageCategoryViewModel
    {
        /// <summary>
        /// Backs IsSelected, which reads this field and writes it only through Set.
        /// </summary>
        private bool isSelected;

        public RibbonPageCategoryViewModel(IRibbonBaseItemViewModel parent, string caption, Guid ID, Color color, bool isDefault, bool isContextSensitive = false, string tooltip = null)
            : base(parent, caption, ID, tooltip)
        {
            Color = color;
            IsDefault = isDefault;
            IsContextSensitive = isContextSensitive;
        }

        public Color Color { get; }

        public bool IsDefault { get; }

        public bool IsContextSensitive { get; }

        public bool IsSelected
        {
            get => isSelected;
            set => Set(ref isSelected, value);
        }

        /// <summary>
        /// Never replaced; RibbonViewModel.Page adds each page right after creating it, so the
        /// order of those calls is the order of this list.
        /// </summary>
        public ObservableCollection<IRibbonPageViewModel> Pages { get; } = new ObservableCollection<IRibbonPageViewModel>();
    }
}
