/*
 * Runs DevExpress best fit on a TableView's columns once the view is loaded and again when the
 * grid's data or column source changes. On load it subscribes to collection changes of the
 * ItemsSource and ColumnsSource present at that moment and to the grid's ItemsSourceChanged event;
 * detaching removes those handlers from the current sources. Virtual members let a subclass change
 * when and how fitting happens.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Behaviors
{
    public class TableViewBestFitBehavior : DevExpress.Mvvm.UI.Interactivity.Behavior<TableView>
    {
        protected TableView View => AssociatedObject;
        protected DevExpress.Xpf.Grid.GridControl Grid => View?.Grid;

        protected override void OnAttached()
        {
            base.OnAttached();
            // If the view is already loaded, setup runs immediately instead of waiting for Loaded.
            if (View.IsLoaded)
            {
                OnViewLoaded();
                return;
            }
            View.Loaded += OnViewLoaded;
        }

        protected override void OnDetaching()
        {
            UnsubscribeFromItemsSourceEvents(Grid?.ItemsSource);
            UnsubscribeFromItemsSourceEvents(Grid?.ColumnsSource);
            
            if (Grid != null)
            {
                Grid.ItemsSourceChanged -= OnGridItemsSourceChanged;
            }

            base.OnDetaching();
        }

        void OnViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unhooks itself so the setup runs once even if Loaded is raised again.
            View.Loaded -= OnViewLoaded;
            OnViewLoaded();
        }
        protected virtual void OnViewLoaded()
        {
            PerformBestFit();

            SubscribeToItemsSourceEvents(Grid?.ItemsSource);
            SubscribeToItemsSourceEvents(Grid?.ColumnsSource);
            
            if (Grid != null)
            {
                Grid.ItemsSourceChanged += OnGridItemsSourceChanged;
            }
        }
        protected virtual void SubscribeToItemsSourceEvents(object source)
        {
            if (source is INotifyCollectionChanged c)
                c.CollectionChanged += OnGridItemsSourceCollectionChanged;
        }
        protected virtual void UnsubscribeFromItemsSourceEvents(object source)
        {
            if (source is INotifyCollectionChanged c)
                c.CollectionChanged -= OnGridItemsSourceCollectionChanged;
        }
        void OnGridItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnGridItemsSourceCollectionChanged(e);
        }
        protected virtual void OnGridItemsSourceCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Adds, replacements and resets can bring new content to size for, so they refit every
            // column; removals and moves do not trigger a refit.
            switch(e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    PerformBestFit();
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Move:
                    break;
            }
        }
        void OnGridItemsSourceChanged(object sender, DevExpress.Xpf.Grid.ItemsSourceChangedEventArgs e)
        {
            // A grid whose source was cleared to null is not refit.
            if(e.NewItemsSource != null)
                PerformBestFit();
        }

        protected virtual void PerformBestFit(string fieldName = null)
        {
            // With no field name every column is fitted; otherwise only visible columns with that
            // FieldName, so PerformBestFit("Name") fits each visible column bound to Name.
            if(fieldName == null)
            {
                View?.BestFitColumns();
            }
            else if(View != null)
            {
                var columns = View.VisibleColumns.Where(x => x.FieldName == fieldName);
                foreach(var column in columns)
                {
                    View.BestFitColumn(column);
                }
            }
        }
    }
}
