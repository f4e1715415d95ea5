/*
 * Docking editor for one IForeignHistory entry. It holds the edited item and a separately settable
 * original item, points back to its grid and exposes OnCloseEditorHandler.
 */
using System;


using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IForeignHistoricalOrderEditorViewModel : IDockingViewModel, IViewModelItemBase<IForeignHistory>
    {
        IForeignHistoryItemViewModel HistoryItem { get; set; }
        event EventHandler OnCloseEditorHandler;
        IForeignHistoricalOrderGridViewModel Parent { get; set; }
        IForeignHistoryItemViewModel OriginalItemViewModel { get; set; }
    }
}
