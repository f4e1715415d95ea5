/*
 * Draggable and droppable ribbon item with licensing, which also carries an order number, a
 * caption and a drop flag for a favorites panel.
 */
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonItemViewModel : IRibbonBaseItemViewModel, ILicensedModuleViewModel, IDropableItem, IDragableItem
    {
        int FavoritePanelOrderNumber { get; set; }
        bool AllowDropOnFavorite { get; }
        string FavoriteCaption { get; }
    }
}
