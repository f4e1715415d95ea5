// Stand-in for the DevExpress WPF grid (DevExpress.Xpf.Grid, DevExpress.Xpf.Grid.Themes), written from the project's callers. The grid holds its
// columns, view and items; rows are the items of ItemsSource in their order (row handle = visible
// index = list index; nothing is grouped, filtered or sorted and no master row is expanded), and no
// summary is calculated. It shows its rows in a plain WPF DataGrid (a column per GridColumn, or
// columns made from the rows' properties), takes the user's selection of one row or, with a
// SelectionMode other than None, several, and raises its view's RowDoubleClick on a row; the view's
// AddNewRow adds the new row to a list of items and makes it current. WPF does not run here: this
// is built, not run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    public enum GridColumnUnitType
    {
        Pixel,
        Star,
    }

    public struct GridColumnWidth
    {
        public GridColumnWidth(double value)
            : this(value, GridColumnUnitType.Pixel)
        {
        }

        public GridColumnWidth(double value, GridColumnUnitType unitType)
        {
            Value = value;
            UnitType = unitType;
        }

        public double Value { get; }

        public GridColumnUnitType UnitType { get; }

        public static implicit operator GridColumnWidth(double value)
        {
            return new GridColumnWidth(value);
        }

        public static bool operator ==(GridColumnWidth left, GridColumnWidth right)
        {
            return left.Value.Equals(right.Value) && left.UnitType == right.UnitType;
        }

        public static bool operator !=(GridColumnWidth left, GridColumnWidth right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is GridColumnWidth other && this == other;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode() ^ UnitType.GetHashCode();
        }
    }

    public enum GridSummaryItemAlignment
    {
        Default,
        Left,
        Right,
    }

    public enum MultiSelectMode
    {
        None,
        Row,
        MultipleRow,
    }

    public enum GridControlStringId
    {
    }

    public abstract class BaseColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty ActualWidthProperty =
            DependencyProperty.Register("ActualWidth", typeof(double), typeof(BaseColumn), new PropertyMetadata(0d));

        public static readonly DependencyProperty VisibleIndexProperty =
            DependencyProperty.Register("VisibleIndex", typeof(int), typeof(BaseColumn), new PropertyMetadata(-1));

        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(bool), typeof(BaseColumn), new PropertyMetadata(true));

        public double ActualWidth => (double)GetValue(ActualWidthProperty);

        public int VisibleIndex
        {
            get { return (int)GetValue(VisibleIndexProperty); }
            set { SetValue(VisibleIndexProperty, value); }
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public object HeaderCaption { get; set; }

        public GridColumnWidth Width { get; set; } = double.NaN;

        public double MinWidth { get; set; }

        public double MaxWidth { get; set; } = double.PositiveInfinity;

        public DevExpress.Utils.DefaultBoolean AllowBestFit { get; set; }

        public double BestFitWidth { get; set; } = double.NaN;

        public HorizontalAlignment ActualHorizontalContentAlignment { get; set; }

        public Style ActualPrintCellStyle { get; set; }

        public BaseEditSettings ActualEditSettings { get; set; }
    }

    public class GridColumn : BaseColumn
    {
        public static readonly DependencyProperty GroupIndexProperty =
            DependencyProperty.Register("GroupIndex", typeof(int), typeof(GridColumn), new PropertyMetadata(-1));

        public string FieldName { get; set; }

        public int GroupIndex
        {
            get { return (int)GetValue(GroupIndexProperty); }
            set { SetValue(GroupIndexProperty, value); }
        }

        public bool IsGrouped => GroupIndex >= 0;

        public int GroupLevel => GroupIndex;
    }

    public class GridSummaryItem : FrameworkContentElement
    {
        public GridSummaryItemAlignment Alignment { get; set; }

        public string DisplayFormat { get; set; }

        public string ShowInGroupColumnFooter { get; set; }
    }

    public class ItemsSourceChangedEventArgs : EventArgs
    {
        public ItemsSourceChangedEventArgs(object newItemsSource)
        {
            NewItemsSource = newItemsSource;
        }

        public object NewItemsSource { get; }
    }

    public class GridHitInfo
    {
        internal GridHitInfo(int rowHandle, bool inRow)
        {
            RowHandle = rowHandle;
            InRow = inRow;
        }

        public int RowHandle { get; }

        public bool InRow { get; }
    }

    public class RowDoubleClickEventArgs : RoutedEventArgs
    {
        public RowDoubleClickEventArgs(GridHitInfo hitInfo)
        {
            HitInfo = hitInfo;
        }

        public GridHitInfo HitInfo { get; }
    }

    public class SelectedItemChangedEventArgs : RoutedEventArgs
    {
        public SelectedItemChangedEventArgs(object newItem)
        {
            NewItem = newItem;
        }

        public object NewItem { get; }
    }

    /// <summary>The base of the grid's views; its logical parent is the grid showing it.</summary>
    public abstract class DataViewBase : Control, DevExpress.Xpf.Printing.IPrintableControl
    {
        public bool ShowFixedTotalSummary { get; set; }

        /// <summary>The element showing a cell; not looked up here.</summary>
        public FrameworkElement GetCellElementByRowHandleAndColumn(int rowHandle, GridColumn column)
        {
            return null;
        }

        public GridControl DataControl { get; internal set; }

        public GridControl Grid => DataControl;

        internal void SetOwner(GridControl grid)
        {
            DataControl = grid;
        }
    }

    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

    public class TableView : DataViewBase
    {
        /// <summary>Raised by the grid when the user double-clicks one of its rows, with the row hit.</summary>
        public static readonly RoutedEvent RowDoubleClickEvent =
            EventManager.RegisterRoutedEvent("RowDoubleClick", RoutingStrategy.Direct, typeof(RowDoubleClickEventHandler), typeof(TableView));

        public event AddingNewEventHandler AddingNewRow;

        public event RowDoubleClickEventHandler RowDoubleClick
        {
            add { AddHandler(RowDoubleClickEvent, value); }
            remove { RemoveHandler(RowDoubleClickEvent, value); }
        }

        public bool PrintSelectedRowsOnly { get; set; }

        public string FilterPanelText { get; set; }

        public Thickness DetailMargin { get; set; }

        public double HorizontalViewport { get; set; }

        public ScrollBarVisibility VerticalScrollbarVisibility { get; set; }

        public ObservableCollection<GridColumn> VisibleColumns =>
            new ObservableCollection<GridColumn>(Grid == null ? Enumerable.Empty<GridColumn>() : Grid.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex));

        /// <summary>Asks AddingNewRow for the new row's object and adds it to the grid as its new,
        /// current row.</summary>
        public void AddNewRow()
        {
            var e = new AddingNewEventArgs();
            AddingNewRow?.Invoke(this, e);
            Grid?.AddNewRow(e.NewObject);
        }

        public void ShowEditForm()
        {
        }

        public void HideEditForm()
        {
        }

        public void CloseEditForm()
        {
        }

        public void CancelRowEdit()
        {
            Grid?.EndNewRow();
        }

        public void CommitEditing()
        {
            Grid?.EndNewRow();
        }

        public void BestFitColumn(GridColumn column)
        {
        }

        public void BestFitColumns()
        {
        }

        public double CalcColumnBestFitWidth(GridColumn column)
        {
            return column.ActualWidth;
        }
    }

    public class TableViewCommands
    {
        public TableViewCommands(TableView view)
        {
            ShowSearchPanel = new DevExpress.Mvvm.DelegateCommand(() => { });
        }

        public ICommand ShowSearchPanel { get; }
    }

    /// <summary>
    /// Shows its rows in a DataGrid and mirrors the DataGrid's selection both ways: SelectedItem and
    /// CurrentItem are the (first) selected row, SelectedItems all of them. Once rows are there and
    /// none is selected, the first one (or the SelectedItem set before the rows came) is selected,
    /// as the focused row of a loaded grid. A double click on a row raises the view's RowDoubleClick.
    /// </summary>
    public class GridControl : ItemsControl
    {
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(GridControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((GridControl)d).OnSelectedItemChanged(e.NewValue)));

        public static readonly DependencyProperty CurrentItemProperty =
            DependencyProperty.Register("CurrentItem", typeof(object), typeof(GridControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((GridControl)d).OnCurrentItemChanged(e.NewValue)));

        /// <summary>The selected rows; a binding may hand in the list to keep them in, and the grid
        /// keeps its own list while none is bound.</summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IList), typeof(GridControl),
                new PropertyMetadata(null, (d, e) => ((GridControl)d).OnSelectedItemsChanged((IList)e.OldValue, (IList)e.NewValue), (d, value) => value ?? ((GridControl)d).ownSelectedItems));

        /// <summary>None: one row can be selected; Row or MultipleRow: several.</summary>
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(MultiSelectMode), typeof(GridControl),
                new PropertyMetadata(MultiSelectMode.None, (d, e) => ((GridControl)d).rows.SelectionMode = (MultiSelectMode)e.NewValue == MultiSelectMode.None ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended));

        private readonly IList ownSelectedItems = new ObservableCollection<object>();

        private readonly DataGrid rows = new DataGrid
        {
            IsReadOnly = true,
            CanUserAddRows = false,
            CanUserDeleteRows = false,
            CanUserSortColumns = false,
            SelectionMode = DataGridSelectionMode.Single,
            SelectionUnit = DataGridSelectionUnit.FullRow,
        };

        private DataViewBase view;

        private bool selecting;

        private bool firstRowPending;

        private object newRow;

        public GridControl()
        {
            CoerceValue(SelectedItemsProperty);
            Columns.CollectionChanged += (sender, e) => ShowColumns();
            rows.SelectionChanged += (sender, e) =>
            {
                if (e.OriginalSource == rows)
                {
                    Select(() => { });
                }
            };
            rows.MouseDoubleClick += OnRowsDoubleClick;
            ((INotifyCollectionChanged)rows.Items).CollectionChanged += (sender, e) => SelectFirstRowLater();
            Template = new ControlTemplate(typeof(GridControl)) { VisualTree = new FrameworkElementFactory(typeof(Border), "PART_Host") };
        }

        public event EventHandler<ItemsSourceChangedEventArgs> ItemsSourceChanged;

        public event RoutedEventHandler FilterChanged;

        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

        public object ColumnsSource { get; set; }

        public ObservableCollection<GridSummaryItem> TotalSummary { get; } = new ObservableCollection<GridSummaryItem>();

        public ObservableCollection<GridSummaryItem> GroupSummary { get; } = new ObservableCollection<GridSummaryItem>();

        public ObservableCollection<object> SortInfo { get; } = new ObservableCollection<object>();

        public IList SelectedItems
        {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public MultiSelectMode SelectionMode
        {
            get { return (MultiSelectMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public object CurrentItem
        {
            get { return GetValue(CurrentItemProperty); }
            set { SetValue(CurrentItemProperty, value); }
        }

        public bool IsFilterEnabled { get; set; }

        public int ActualGroupCount => 0;

        public DataViewBase View
        {
            get
            {
                return view;
            }
            set
            {
                if (view != null)
                {
                    RemoveLogicalChild(view);
                    view.SetOwner(null);
                }
                view = value;
                if (view != null)
                {
                    AddLogicalChild(view);
                    view.SetOwner(this);
                }
            }
        }

        public int VisibleRowCount => Rows.Count;

        private List<object> Rows => ItemsSource == null ? new List<object>() : ItemsSource.Cast<object>().ToList();

        /// <summary>
        /// The new row of the view's AddNewRow: it stands among the items (a list ItemsSource) while it
        /// is edited, so that the grid shows it and its owner's save finds it, and becomes the
        /// selected and current row. A new row is the grid's until its edit ends.
        /// </summary>
        internal void AddNewRow(object row)
        {
            EndNewRow();
            if (row != null && ItemsSource is IList list)
            {
                list.Add(row);
                newRow = row;
                Select(() => rows.SelectedItem = row);
                rows.ScrollIntoView(row);
            }
        }

        /// <summary>
        /// Ends the new row's edit (committed or cancelled): the grid takes it out of the items
        /// again and leaves the selection to the owner, which adds a committed row to its list
        /// itself and drops a cancelled one, so the row is never there twice.
        /// </summary>
        internal void EndNewRow()
        {
            var row = newRow;
            newRow = null;
            if (row != null && ItemsSource is IList list)
            {
                selecting = true;
                try
                {
                    list.Remove(row);
                }
                finally
                {
                    selecting = false;
                }
            }
        }

        public int GetRowHandleByVisibleIndex(int visibleIndex)
        {
            return visibleIndex;
        }

        public int GetRowHandleByListIndex(int listIndex)
        {
            return listIndex;
        }

        public int FindRow(object row)
        {
            return Rows.IndexOf(row);
        }

        public object GetRow(int rowHandle)
        {
            var rows = Rows;
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        public object GetCellValue(int rowHandle, GridColumn column)
        {
            var row = GetRow(rowHandle);
            if (row == null || string.IsNullOrEmpty(column?.FieldName))
            {
                return null;
            }
            object value = row;
            foreach (var part in column.FieldName.Split('.'))
            {
                value = value == null ? null : TypeDescriptor.GetProperties(value)[part]?.GetValue(value);
            }
            return value;
        }

        public string GetCellDisplayText(int rowHandle, GridColumn column)
        {
            return GetCellValue(rowHandle, column)?.ToString() ?? string.Empty;
        }

        public bool IsGroupRowHandle(int rowHandle)
        {
            return false;
        }

        public int GetRowLevelByRowHandle(int rowHandle)
        {
            return 0;
        }

        public object GetGroupRowValue(int rowHandle)
        {
            return null;
        }

        public int GetChildRowCount(int rowHandle)
        {
            return 0;
        }

        public int GetChildRowHandle(int rowHandle, int childIndex)
        {
            return rowHandle;
        }

        public object GetTotalSummaryValue(GridSummaryItem item)
        {
            return null;
        }

        public object GetGroupSummaryValue(int rowHandle, GridSummaryItem item)
        {
            return null;
        }

        public bool IsMasterRowExpanded(int rowHandle)
        {
            return false;
        }

        public void ExpandMasterRow(int rowHandle)
        {
        }

        public void ExpandMasterRow(int rowHandle, object detailDescriptor)
        {
        }

        public void CollapseMasterRow(int rowHandle, object detailDescriptor)
        {
        }

        public object GetDetail(int rowHandle)
        {
            return null;
        }

        public object GetDetail(int rowHandle, object detailDescriptor)
        {
            return null;
        }

        public void BeginDataUpdate()
        {
        }

        public void EndDataUpdate()
        {
        }

        public void SaveLayoutToStream(Stream stream)
        {
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ((Border)GetTemplateChild("PART_Host")).Child = rows;
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            rows.ItemsSource = newValue;
            ItemsSourceChanged?.Invoke(this, new ItemsSourceChangedEventArgs(newValue));
        }

        /// <summary>A column per visible GridColumn (FieldName, HeaderCaption); without any, the
        /// DataGrid makes them from the rows' properties.</summary>
        private void ShowColumns()
        {
            rows.AutoGenerateColumns = Columns.Count == 0;
            rows.Columns.Clear();
            foreach (var column in Columns.Where(c => c.Visible && !string.IsNullOrEmpty(c.FieldName)))
            {
                rows.Columns.Add(new DataGridTextColumn
                {
                    Header = column.HeaderCaption ?? column.FieldName,
                    Binding = new Binding(column.FieldName) { Mode = BindingMode.OneWay },
                });
            }
        }

        /// <summary>Runs a change of the DataGrid's selection, then mirrors that selection into
        /// SelectedItem, CurrentItem and SelectedItems (unless a change is already running).</summary>
        private void Select(Action change)
        {
            if (selecting)
            {
                return;
            }
            selecting = true;
            try
            {
                change();
                SetCurrentValue(SelectedItemProperty, rows.SelectedItem);
                SetCurrentValue(CurrentItemProperty, rows.SelectedItem);
                var selectedItems = SelectedItems;
                foreach (var item in selectedItems.Cast<object>().Where(i => !rows.SelectedItems.Contains(i)).ToList())
                {
                    selectedItems.Remove(item);
                }
                foreach (var item in rows.SelectedItems.Cast<object>().Where(i => !selectedItems.Contains(i)).ToList())
                {
                    selectedItems.Add(item);
                }
            }
            finally
            {
                selecting = false;
            }
        }

        /// <summary>Selects the rows of a list in the DataGrid (the first one only while one row can be selected).</summary>
        private void SelectRows(IList items)
        {
            var shown = items.Cast<object>().Where(rows.Items.Contains).ToList();
            if (rows.SelectionMode == DataGridSelectionMode.Single)
            {
                rows.SelectedItem = shown.FirstOrDefault();
                return;
            }
            rows.SelectedItems.Clear();
            shown.ForEach(item => rows.SelectedItems.Add(item));
        }

        private void OnSelectedItemChanged(object item)
        {
            if (!selecting && (item == null || rows.Items.Contains(item)))
            {
                Select(() => rows.SelectedItem = item);
            }
        }

        private void OnCurrentItemChanged(object item)
        {
            if (!selecting && item != null && rows.Items.Contains(item))
            {
                rows.CurrentItem = item;
                rows.ScrollIntoView(item);
            }
        }

        /// <summary>A list handed in takes the grid's selection, if it has one; otherwise the grid
        /// selects the list's rows. Later changes of the list are selected in the grid.</summary>
        private void OnSelectedItemsChanged(IList oldValue, IList newValue)
        {
            if (oldValue is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= OnSelectedItemsListChanged;
            }
            if (newValue is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += OnSelectedItemsListChanged;
            }
            if (rows.SelectedItems.Count > 0)
            {
                Select(() => { });
            }
            else
            {
                Select(() => SelectRows(newValue));
            }
        }

        private void OnSelectedItemsListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Select(() => SelectRows(SelectedItems));
        }

        /// <summary>Once the rows are there (after the bindings and layout of this change), selects the
        /// SelectedItem if it is one of them, else the first row, unless a row is selected.</summary>
        private void SelectFirstRowLater()
        {
            if (firstRowPending)
            {
                return;
            }
            firstRowPending = true;
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                firstRowPending = false;
                if (rows.SelectedItem == null && rows.Items.Count > 0)
                {
                    var item = SelectedItem != null && rows.Items.Contains(SelectedItem) ? SelectedItem : rows.Items[0];
                    Select(() => rows.SelectedItem = item);
                }
            }));
        }

        private void OnRowsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var row = ItemsControl.ContainerFromElement(rows, (DependencyObject)e.OriginalSource) as DataGridRow;
            if (View is TableView tableView && row != null)
            {
                var hitInfo = new GridHitInfo(row.GetIndex(), true);
                tableView.RaiseEvent(new RowDoubleClickEventArgs(hitInfo) { RoutedEvent = TableView.RowDoubleClickEvent });
            }
        }
    }

    public class GroupSummaryInlineInfo
    {
        public object Data { get; set; }
    }

    public class GroupSummaryTextInfo
    {
        public IEnumerable<GroupSummaryInlineInfo> InlineSource { get; set; } = Enumerable.Empty<GroupSummaryInlineInfo>();
    }

    public class GridGroupSummaryColumnData
    {
        public GroupSummaryTextInfo SummaryTextInfo { get; set; }
    }

    public class GridSummaryDisplayData
    {
        public object Value { get; set; }
    }

    public class GridGroupValueData
    {
        public DataViewBase View { get; set; }
    }

    public class GroupRowData
    {
        public DataViewBase View { get; set; }
    }

    public class RowContent : ContentControl
    {
    }
}

namespace DevExpress.Xpf.Grid.Themes
{
    public enum GridRowThemeKeys
    {
        LightweightCellStyle,
    }

    public enum TableViewThemeKeys
    {
        PrintContainerStyle,
    }

    /// <summary>Resource key of a grid row style of a theme.</summary>
    public class GridRowThemeKeyExtension : DevExpress.Xpf.Core.ThemeKeyExtensionBase<GridRowThemeKeys>
    {
    }

    /// <summary>Resource key of a table view style of a theme.</summary>
    public class TableViewThemeKeyExtension : DevExpress.Xpf.Core.ThemeKeyExtensionBase<TableViewThemeKeys>
    {
    }
}
