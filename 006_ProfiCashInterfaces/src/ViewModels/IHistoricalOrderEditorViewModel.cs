/*
 * Docking editor for one historical order: it holds the edited HistoryItem and a separate
 * OriginalItemViewModel, links back to its grid through Parent, and exposes OnCloseEditorHandler.
 */
using System;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IHistoricalOrderEditorViewModel : IDockingViewModel, IViewModelItemBase<IHistory>
    {
        IHistoryItemViewModel HistoryItem { get; set; }
        event EventHandler OnCloseEditorHandler;
        IHistoricalOrderGridViewModel Parent { get; set; }
        IHistoryItemViewModel OriginalItemViewModel { get; set; }
        void InitFromRequestToPay(IHistory historyModel);
    }
}
