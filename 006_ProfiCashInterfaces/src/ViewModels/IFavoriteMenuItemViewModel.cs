/*
 * One favorites group: an observable list of ribbon items and a settable expanded flag.
 */
using System.Collections.ObjectModel;

using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IFavoriteMenuItemViewModel
    {
        ObservableCollection<IRibbonItemViewModel> RibbonItemViewModels { get; }
        bool IsExpanded { get; set; }
    }
}
