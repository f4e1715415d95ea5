/*
 * Docking grid of historical orders that exposes item view models with both a single and a
 * multiple selection, prepared by Init or by InitForSplitEntryCreation.
 */
using System;
using System.Collections.Generic;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Interfaces.ViewModels
{
	public interface IHistoricalOrderGridViewModel : IDockingViewModel, ILoadDataViewModel
	{
        void Init();

        /// <summary>
        /// The callback is typed to receive IHistory models rather than the grid's item view
        /// models.
        /// </summary>
        void InitForSplitEntryCreation(string alias, Action<IEnumerable<IHistory>> callback);

        ObservableRangeCollection<IHistoryItemViewModel> ItemViewModels { get; }

        IHistoryItemViewModel SelectedItemViewModel { get; set; }

        ObservableRangeCollection<IHistoryItemViewModel> SelectedItemViewModels { get; }
    }
}
