/*
 * Adds images, ribbon style, favorite-panel data and drag-and-drop hooks to the base ribbon item.
 * Glyph paths are stored at construction and turned into ImageSource objects through ImageHelper
 * only when Glyph or LargeGlyph is first read. UpdateGlyphs later swaps the paths, reloads at once
 * and notifies bindings. Drop behaviour is supplied from outside as delegates.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    public abstract class RibbonIconBaseItemViewModel : RibbonBaseItemViewModel, IRibbonIconBaseItemViewModel
    {
        protected string glyphPath;
        protected string largeGlyphPath;

        private ImageSource glyph;
        /// <summary>
        /// The image is cached after the first read, but a null result from GetImageSource is not
        /// kept, so it is fetched again on the next read.
        /// </summary>
        public ImageSource Glyph => glyph ?? (glyph = ImageHelper.Instance.GetImageSource(glyphPath));

        private ImageSource largeGlyph;
        public ImageSource LargeGlyph => largeGlyph ?? (largeGlyph = ImageHelper.Instance.GetImageSource(largeGlyphPath));

        public RibbonItemStyles RibbonStyle { get; }

        private int favoritePanelOrderNumber;
        public int FavoritePanelOrderNumber
        {
            get => favoritePanelOrderNumber;
            // Unlike IsVisible, this setter has no equality check, so every assignment raises
            // PropertyChanged.
            set
            {
                favoritePanelOrderNumber = value;
                RaisePropertyChanged(() => FavoritePanelOrderNumber);
            }
        }

        public string FavoriteCaption { get; }

        public bool AllowDropOnFavorite { get; }

        protected RibbonIconBaseItemViewModel(IRibbonBaseItemViewModel parent, string caption, Guid ID, string glyph, string largeGlyph, RibbonItemStyles ribbonStyle, bool allowDropOnFavorite, string tooltip, string favoriteCaption)
            : base(parent, caption, ID, tooltip)
        {
            glyphPath = glyph;
            largeGlyphPath = largeGlyph;
            RibbonStyle = ribbonStyle;
            AllowDropOnFavorite = allowDropOnFavorite;
            FavoriteCaption = favoriteCaption;
        }

        public Action<IDragDropItem> DoDropAction { get; set; }
        public Predicate<IDragDropItem> CanDropPredicate { get; set; }
        /// <summary>
        /// With no predicate assigned, CanDrop returns false, so items reject drops by default.
        /// </summary>
        public bool CanDrop(IDragDropItem dragDropItem) => CanDropPredicate?.Invoke(dragDropItem) ?? false;
        /// <summary>
        /// With no action assigned, Drop does nothing.
        /// </summary>
        public void Drop(IDragDropItem dragDropItem) => DoDropAction?.Invoke(dragDropItem);

        public void UpdateGlyphs(string glyphPath, string largeGlyphPath)
        {
            // Each path is compared separately, so changing only the large path reloads and
            // notifies only LargeGlyph.
            if (glyphPath != this.glyphPath)
            {
                this.glyphPath = glyphPath;
                glyph = ImageHelper.Instance.GetImageSource(this.glyphPath);
                RaisePropertyChanged(() => Glyph);
            }
            if (largeGlyphPath != this.largeGlyphPath)
            {
                this.largeGlyphPath = largeGlyphPath;
                largeGlyph = ImageHelper.Instance.GetImageSource(this.largeGlyphPath);
                RaisePropertyChanged(() => LargeGlyph);
            }
        }
    }
}
