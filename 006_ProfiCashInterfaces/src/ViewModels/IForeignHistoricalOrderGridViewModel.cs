/*
 * Docking grid of history item view models with single and multiple selection. Its collections are
 * get-only, so callers change their contents, not the instances.
 */
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IForeignHistoricalOrderGridViewModel : IDockingViewModel, ILoadDataViewModel
    {
        void Init();
        ObservableRangeCollection<IForeignHistoryItemViewModel> ItemViewModels { get; }
        IForeignHistoryItemViewModel SelectedItemViewModel { get; set; }
        ObservableRangeCollection<IForeignHistoryItemViewModel> SelectedItemViewModels { get; }
    }
}
