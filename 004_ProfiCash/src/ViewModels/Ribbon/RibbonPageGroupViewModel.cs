/*
 * Holds one group of a ribbon page: an observable list of items and a glyph that is looked up from
 * its stored path only when first read.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    /// <summary>
    /// Group of items on a ribbon page.
    /// </summary>
    public class RibbonPageGroupViewModel : RibbonBaseItemViewModel, IRibbonPageGroupViewModel
    {
        private readonly string glyphPath;
        private ImageSource glyph;

        public RibbonPageGroupViewModel(IRibbonBaseItemViewModel parent, string caption, Guid ID, string glyph = null, string tooltip = null)
            : base(parent, caption, ID, tooltip)
        {
            glyphPath = glyph;
        }

        /// <summary>
        /// A non-null image is kept after the first read. A lookup that gives null is repeated on
        /// each later read, because null also means not loaded yet.
        /// </summary>
        public ImageSource Glyph => glyph ?? (glyph = ImageHelper.Instance.GetImageSource(glyphPath));

        public ObservableCollection<IRibbonItemViewModel> Items { get; } = new ObservableCollection<IRibbonItemViewModel>();
    }
}
