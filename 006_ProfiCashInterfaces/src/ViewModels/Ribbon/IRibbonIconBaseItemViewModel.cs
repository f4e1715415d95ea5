/*
 * Ribbon item contract that adds a normal and a large image, a ribbon display style and
 * replaceable drop handling to the ribbon item, licensing and drop interfaces.
 */
using System;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonIconBaseItemViewModel : IRibbonItemViewModel, ILicensedModuleViewModel, IDropableItem, IDropable
    {
        ImageSource Glyph { get; }
        ImageSource LargeGlyph { get; }
        RibbonItemStyles RibbonStyle { get; }
        /// <summary>
        /// Both delegates have setters, so the code that builds an item can swap what a drop does
        /// and whether it is accepted.
        /// </summary>
        Action<IDragDropItem> DoDropAction { get; set; }
        Predicate<IDragDropItem> CanDropPredicate { get; set; }

        void UpdateGlyphs(string glyphPath, string largeGlyphPath);
    }
}
