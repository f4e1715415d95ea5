/*
 * Docking favorites panel that accepts drops, starts drags and is filled from ribbon page
 * categories.
 */
using System.Collections.Generic;
using System.Windows;


using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IFavoriteMenuItemsViewModel : IDockingViewModel, IDropable, IDragable
    {
        void InitFromCategories(IEnumerable<IRibbonPageCategoryViewModel> categories, bool clearSettings = false);
    }
}
