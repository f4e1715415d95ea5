/*
 * Saves a grid's layout (column widths, order, grouping, visibility, sorting and filtering) into
 * the user settings, keyed by the grid's name, and restores it whenever the grid loads. On Loaded
 * it removes old subscriptions, restores the stored layout while restoringLayout is set, and only
 * then subscribes to column properties, the columns collection, sort info and the filter. Each of
 * these changes leads to ProcessLayoutChanged, which either saves at once or queues a single save
 * for when the application is idle. Column subscriptions are kept in two lists, so columns added
 * or removed later are found by comparing the lists.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using ProfiCash.Common;
using ProfiCash.Common.Collections;
using ProfiCash.Properties;

namespace ProfiCash.Behaviors
{
    public class PersistentGridLayoutBehavior : Behavior<GridControl>
    {
        protected static readonly Logger Log = Logger.Get<PersistentGridLayoutBehavior>();
        /// <summary>
        /// Holds four notifiers per subscribed column (actual width, visible index, group index,
        /// visibility), found again through PropertySource when the column is unsubscribed.
        /// </summary>
        private readonly List<PropertyChangedNotifier> Notifiers = new List<PropertyChangedNotifier>();
        /// <summary>
        /// The set of columns currently watched, used in ColumnsCollectionChanged to work out which
        /// columns were added and which were removed.
        /// </summary>
        private readonly List<GridColumn> SubscribedColumns = new List<GridColumn>();
        /// <summary>
        /// 1 while a deferred save is queued and 0 otherwise; changed through Interlocked so that
        /// only one save is queued.
        /// </summary>
        private int locked;

        private bool restoringLayout;

        protected GridControl Grid => AssociatedObject;
        public bool SaveImmediately { get; set; }
        public string AlternateName { get; set; }

        protected override void OnAttached()
        {
            // A name is required because GetName turns it into the settings key; without one,
            // different grids would overwrite each other's layout.
            if(String.IsNullOrEmpty(AlternateName) && String.IsNullOrEmpty(Grid.Name))
                throw new InvalidOperationException("Grid has no name defined. Provide a unique name or unique alternate name for the grid!");

            base.OnAttached();
            Grid.Loaded += Grid_Loaded;
        }

        protected override void OnDetaching()
        {
            // Uses the grid's current columns; any column that left the grid earlier was already
            // unsubscribed in ColumnsCollectionChanged.
            UnsubscribeColumns(Grid.Columns);
            Grid.Columns.CollectionChanged -= ColumnsCollectionChanged;
            Grid.SortInfo.CollectionChanged -= OnSortInfoChanged;
            Grid.FilterChanged -= OnGridFilterChanged;
            Grid.Loaded -= Grid_Loaded;
            base.OnDetaching();
        }

        protected virtual void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscriptions from an earlier load are removed first, then the layout is restored
            // before subscribing, so the restore does not trigger saves.
            UnsubscribeColumns(SubscribedColumns.ToList());
            Grid.Columns.CollectionChanged -= ColumnsCollectionChanged;
            Grid.SortInfo.CollectionChanged -= OnSortInfoChanged;
            Grid.FilterChanged -= OnGridFilterChanged;
            // The layout is restored before any handler is attached, so the restore cannot itself
            // start a save.
            LoadLayout();
            SubscribeColumns(Grid.Columns);
            Grid.Columns.CollectionChanged += ColumnsCollectionChanged;
            Grid.SortInfo.CollectionChanged += OnSortInfoChanged;
            Grid.FilterChanged += OnGridFilterChanged;
        }

        protected virtual void OnGridFilterChanged(object sender, RoutedEventArgs e)
        {
            ProcessLayoutChanged();
        }

        protected virtual void OnSortInfoChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ProcessLayoutChanged();
        }

        protected virtual void ColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The grid's columns are compared with SubscribedColumns instead of reading the event
            // arguments, so resets and moves are covered too. Example: watching {A, B} while the
            // grid now holds {B, C} unsubscribes A, subscribes C and saves.
            bool needsUpdate = false;

            var addedColumns = Grid.Columns
                    .Except(SubscribedColumns)
                    .ToList();

            var removedColumns = SubscribedColumns
                                   .Except(Grid.Columns)
                                   .ToList();

            if (removedColumns.Any())
            {
                needsUpdate = true;
                UnsubscribeColumns(removedColumns);
            }

            if (addedColumns.Any())
            {
                needsUpdate = true;
                SubscribeColumns(addedColumns);
            }

            if (needsUpdate)
                ProcessLayoutChanged();
        }

        protected virtual void SubscribeColumns(IEnumerable<GridColumn> columns)
        {
            foreach (var column in columns)
            {
                Subscribe(column);
                SubscribedColumns.Add(column);
            }
        }

        protected virtual void UnsubscribeColumns(IEnumerable<GridColumn> columns)
        {
            foreach (var column in columns)
            {
                SubscribedColumns.Remove(column);
                Unsubscribe(column);
            }
        }

        protected virtual void Subscribe(GridColumn column)
        {
            // The four watched properties are the column settings a user changes by resizing,
            // moving, grouping or hiding a column.
            var aw = new PropertyChangedNotifier(column, BaseColumn.ActualWidthProperty);
            aw.ValueChanged += OnColumnChanged;
            Notifiers.Add(aw);

            var vi = new PropertyChangedNotifier(column, BaseColumn.VisibleIndexProperty);
            vi.ValueChanged += OnColumnChanged;
            Notifiers.Add(vi);

            var gi = new PropertyChangedNotifier(column, GridColumn.GroupIndexProperty);
            gi.ValueChanged += OnColumnChanged;
            Notifiers.Add(gi);

            var v = new PropertyChangedNotifier(column, BaseColumn.VisibleProperty);
            v.ValueChanged += OnColumnChanged;
            Notifiers.Add(v);
        }

        protected virtual void Unsubscribe(GridColumn column)
        {
            // Copied into a list because the loop removes these notifiers from Notifiers.
            var colNotifiers = Notifiers
                                     .Where(x => x.PropertySource == column)
                                     .ToList();

            foreach (var notifier in colNotifiers)
            {
                Notifiers.Remove(notifier);
                // Disposing the notifier stops it from raising ValueChanged for a column that is
                // no longer watched.
                notifier.Dispose();
            }
        }

        protected virtual void OnColumnChanged(object sender, EventArgs e)
        {
            ProcessLayoutChanged();
        }

        private void ProcessLayoutChanged()
        {
            // Changes made before the grid has a DataContext are not saved.
            if (Grid?.DataContext == null)
                return;

            // Changes caused by RestoreLayoutFromStream inside LoadLayout must not save the layout
            // back.
            if (restoringLayout)
                return;

            if (SaveImmediately)
            {
                SaveLayout();
                return;
            }

            // Only the change that flips locked from 0 to 1 queues a save; the rest of a burst see
            // 1 and return. Example: dragging a column edge raises ActualWidth many times but
            // writes the settings once, when the application is idle.
            if (Interlocked.CompareExchange(ref locked, 1, 0) == 0)
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    SaveLayout();
                    // Reset after the save, so the next change queues a new one.
                    locked = 0;
                }), DispatcherPriority.ApplicationIdle);
        }

        private void SaveLayout()
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        Grid.SaveLayoutToStream(stream);
                        // Rewinds the stream to its start, so the reader reads the whole layout
                        // just written and not from the end.
                        stream.Seek(0, SeekOrigin.Begin);

                        if (Settings.Default.GridLayouts == null)
                            Settings.Default.GridLayouts = new SerializableStringDictionary();

                        Settings.Default.GridLayouts[GetName()] = reader.ReadToEnd();
                        // Persists every setting at once; any exception is logged and not
                        // rethrown, so layout failures never reach the grid.
                        Settings.Default.Save();
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Error($"Could not save layout for Grid \"{GetName()}\":", exception);
            }
        }

        private void LoadLayout()
        {
            restoringLayout = true;

            try
            {
                // With no stored entry, or an empty one, the grid keeps its layout as defined in
                // XAML.
                if (Settings.Default.GridLayouts != null
                    && Settings.Default.GridLayouts.ContainsKey(GetName())
                    && !String.IsNullOrEmpty(Settings.Default.GridLayouts[GetName()]))
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            writer.Write(Settings.Default.GridLayouts[GetName()]);
                            // Flush moves the buffered text into the stream before rewinding, so
                            // RestoreLayoutFromStream sees the complete layout.
                            writer.Flush();
                            stream.Seek(0, SeekOrigin.Begin);
                            Grid.RestoreLayoutFromStream(stream);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Error($"Could not load layout for Grid \"{GetName()}\":", exception);
            }

            // Cleared after the catch block, so a failed restore does not leave saving turned off
            // for good.
            restoringLayout = false;
        }

        private string GetName()
        {
            // AlternateName wins over Grid.Name when it is set, so grids that share a name can
            // still keep separate layouts.
            return AlternateName ?? Grid.Name;
        }
    }
}
