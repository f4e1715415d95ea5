using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ProfiCash.Common.Collections
{
    /// <summary>
    /// The trully observabable collection.
    /// </summary>
    public sealed class TrulyObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        #region Public Events

        /// <summary>
        /// The item changed.
        /// </summary>
        public event EventHandler<ItemChangedEventArgs<T>> ItemChanged;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TrulyObservableCollection{T}"/> class.
        /// </summary>
        public TrulyObservableCollection()
        {
            // Subscribes to its own CollectionChanged so items added or removed later get their
            // PropertyChanged handler attached or detached.
            CollectionChanged += FullObservableCollectionCollectionChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrulyObservableCollection{T}"/> class.
        /// </summary>
        /// <param name="Items">
        /// The Items.
        /// </param>
        public TrulyObservableCollection(IEnumerable<T> Items) : base(Items)
        {
            // The base constructor copies Items before this subscription exists, so those items
            // raise no CollectionChanged here and get no handler from it; they are hooked directly.
            foreach (INotifyPropertyChanged item in this)
            {
                item.PropertyChanged += ItemPropertyChanged;
            }

            CollectionChanged += FullObservableCollectionCollectionChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The full observable collection collection changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void FullObservableCollectionCollectionChanged(
            object sender,
            NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                // The T constraint guarantees every element implements INotifyPropertyChanged, so
                // this cast holds for any item that passes through the collection.
                foreach (INotifyPropertyChanged item in e.NewItems)
                {
                    item.PropertyChanged += ItemPropertyChanged;
                }
            }

            // Detaching on removal stops a removed item from raising ItemChanged through this
            // collection. A Replace carries both lists, so the new item is hooked and the old one
            // unhooked.
            if (e.OldItems != null)
            {
                foreach (INotifyPropertyChanged item in e.OldItems)
                {
                    item.PropertyChanged -= ItemPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Clears the items and detaches their PropertyChanged handlers.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (INotifyPropertyChanged item in this)
            {
                item.PropertyChanged -= ItemPropertyChanged;
            }

            base.ClearItems();
        }

        /// <summary>
        /// The item property changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // sender is the item that raised PropertyChanged. The cast to T holds because only
            // elements of this collection get this handler.
            var args = new ItemChangedEventArgs<T>((T)sender, e.PropertyName);
            // With no ItemChanged subscriber, the null-conditional call does nothing.
            ItemChanged?.Invoke(this, args);
        }

        #endregion
    }

    /// <summary>
    /// The item changed event args.
    /// </summary>
    public class ItemChangedEventArgs<T>
    {
        #region Fields

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemChangedEventArgs{T}"/> class.
        /// </summary>
        /// <param name="Item">
        /// The Item.
        /// </param>
        /// <param name="PropertyName">
        /// The Property Name.
        /// </param>
        public ItemChangedEventArgs(T Item, string PropertyName)
        {
            this.ChangedItem = Item;
            this.PropertyName = PropertyName;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the changed item.
        /// </summary>
        public T ChangedItem { get; }

        /// <summary>
        /// Gets the property name.
        /// </summary>
        public string PropertyName { get; }

        #endregion
    }
}
