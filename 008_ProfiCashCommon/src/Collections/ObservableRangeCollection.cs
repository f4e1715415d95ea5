using System.Collections.Generic;

namespace ProfiCash.Common.Collections
{
    /// <summary>
    /// An observable collection that adds, removes and replaces ranges of items with one change
    /// notification (MvvmHelpers).
    /// </summary>
    public class ObservableRangeCollection<T> : MvvmHelpers.ObservableRangeCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Puts newItem in the place of oldItem, so the order of the items is kept.
        /// </summary>
        public void Replace(T oldItem, T newItem)
        {
            this[IndexOf(oldItem)] = newItem;
        }

        private bool suspendCollectionChangedEvent;

        /// <summary>
        /// While true, changes raise no CollectionChanged; setting it back to false raises one
        /// Reset for all changes made meanwhile.
        /// </summary>
        public bool SuspendCollectionChangedEvent
        {
            get => suspendCollectionChangedEvent;
            set
            {
                var resume = suspendCollectionChangedEvent && !value;
                suspendCollectionChangedEvent = value;
                if (resume)
                {
                    OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
                }
            }
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (!suspendCollectionChangedEvent)
            {
                base.OnCollectionChanged(e);
            }
        }
    }

    /// <summary>
    /// An ObservableRangeCollection that finds the index of an item by a condition.
    /// </summary>
    public class ObservableRangeCollection2<T> : ObservableRangeCollection<T>
    {
        /// <summary>
        /// The index of the first item that matches, or -1.
        /// </summary>
        public int FindIndex(System.Predicate<T> match)
        {
            for (int i = 0; i < Count; i++)
            {
                if (match(this[i]))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
