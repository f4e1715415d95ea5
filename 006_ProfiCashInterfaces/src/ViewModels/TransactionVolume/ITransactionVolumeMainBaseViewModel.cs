/*
 * Main transaction list contract that extends the base list and adds draggable rows and
 * double-click, edit and history commands. It also covers single and multiple selection, a split
 * entries editor, start and end balances, and several display toggles.
 * CreateSplitEntriesFromHistoryCallback takes a sequence of history items.
 */
using System.Collections.Generic;
using System.Windows.Input;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.TransactionVolume
{
    public interface ITransactionVolumeMainBaseViewModel : ITransactionVolumeBaseViewModel, IDragable
    {
        ICommand RowDoubleClickCommand { get; }
        ICommand DetailRowDoubleClickCommand { get; }
        ICommand EditCommand { get; }
        ICommand HistoryCommand { get; }

        ITransactionVolumeItemViewModel SelectedItemViewModel { get; set; }
        ObservableRangeCollection<ITransactionVolumeItemViewModel> SelectedItemViewModels { get; }

        ISplitEntriesEditorViewModel SplitEntriesEditorViewModel { get; set; }

        decimal StartSaldo { get; set; }
        decimal EndSaldo { get; set; }
        /// <summary>
        /// Nullable, so besides true and false an implementation can hold null as a third value.
        /// </summary>
        bool? SplitEntriesVisible { get; set; }
        /// <summary>
        /// Write-only, with no getter; SplitEntriesVisible next to it is the readable state.
        /// </summary>
        bool IsShowSplitEntriesVisibleChecked { set; }
        bool IsShowSentPaymentOrderChecked { get; set; }
        bool IsShowPaymentGridSplitter { get; set; }
        bool? AllMasterRowsExpanded { get; set; }
        /// <summary>
        /// Read-only here, while the details view declares HasSplitEntriesPermission with a setter.
        /// </summary>
        bool HasSplitEntriesPermission { get; }
        bool HasHistoryPermission { get; }

        void CreateSplitEntriesFromHistoryCallback(IEnumerable<IHistory> historyItems);
}
}
