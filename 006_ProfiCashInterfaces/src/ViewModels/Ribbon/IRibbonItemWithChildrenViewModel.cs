/*
 * Exposes child ribbon items as an observable list, so bound views see additions and removals.
 */
using System.Collections.ObjectModel;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonItemWithChildrenViewModel
    {
        ObservableCollection<IRibbonBaseItemViewModel> Children { get; }
    }
}
