/*
 * Supplies an observable range collection of T2 view models, each wrapping a model T, and raises
 * Completed.
 */
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Models.Base;
using ProfiCash.Interfaces.ViewModels.Base;
using System;

namespace ProfiCash.Interfaces.Common
{
    public interface IItemsProvider<T, T2>
        where T : IModel
        where T2 : IViewModelItemBase<T>
    {
        ObservableRangeCollection<T2> Items { get; }

        event EventHandler Completed;
    }
}
