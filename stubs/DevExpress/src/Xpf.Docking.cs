// Stand-in for DevExpress WPF docking and layout (DevExpress.Xpf.Docking, DevExpress.Xpf.Docking.Base,
// DevExpress.Xpf.LayoutControl), written from the project's callers. The dock manager holds its tree
// of groups and panels and writes/reads that tree as its layout text. It makes a panel with the
// view of each item of ItemsSource and shows its tree in plain WPF: a document group as tabs (each
// with a close button), any other group as a row or column of its items; nothing is dragged or
// floated. WPF does not run here: this is built, not run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Docking.Base;

namespace DevExpress.Xpf.LayoutControl
{
    public enum Dock
    {
        None,
        Left,
        Top,
        Right,
        Bottom,
        Client,
    }

    /// <summary>A group of a layout control (XAML only here).</summary>
    public class LayoutGroup : StackPanel
    {
    }
}

namespace DevExpress.Xpf.Docking
{
    public enum ClosedPanelsBarVisibility
    {
        Never,
    }

    public enum DockHint
    {
        Center,
    }

    public abstract class BaseLayoutItem : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(BaseLayoutItem), new PropertyMetadata(null));

        /// <summary>Set when the item becomes the active one; the dock manager that made the panel then
        /// makes it its ActiveDockItem and shows its tab.</summary>
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(BaseLayoutItem),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsActiveChanged));

        /// <summary>The group holding this item (null while it is closed or floating free).</summary>
        public new LayoutGroup Parent { get; internal set; }

        public object Caption
        {
            get { return GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        /// <summary>The dock manager that made this panel for an item of its ItemsSource.</summary>
        internal DockLayoutManager Manager { get; set; }

        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (BaseLayoutItem)d;
            if ((bool)e.NewValue)
            {
                item.Manager?.Activate(item);
            }
        }
    }

    public class LayoutPanel : BaseLayoutItem
    {
    }

    public class DocumentPanel : LayoutPanel
    {
    }

    /// <summary>A group shows its items side by side (Orientation); a document group or a group
    /// holding one takes the room left, the others take what they need.</summary>
    public class LayoutGroup : BaseLayoutItem
    {
        private readonly System.Windows.Controls.Grid shown = new System.Windows.Controls.Grid();

        public LayoutGroup()
        {
            Items = new LayoutItemCollection(this);
            Items.CollectionChanged += (sender, e) => ShowItems();
        }

        public ObservableCollection<BaseLayoutItem> Items { get; }

        public Orientation Orientation { get; set; }

        public bool DestroyOnClosingChildren { get; set; }

        public void Add(BaseLayoutItem item)
        {
            Items.Add(item);
        }

        public void Insert(int index, BaseLayoutItem item)
        {
            Items.Insert(index, item);
        }

        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>Shows the items again after they changed; the group holding this one follows,
        /// as its room may depend on what this one holds.</summary>
        internal virtual void ShowItems()
        {
            shown.Children.Clear();
            shown.RowDefinitions.Clear();
            shown.ColumnDefinitions.Clear();
            foreach (var item in Items)
            {
                var size = HoldsDocuments(item) ? new GridLength(1, GridUnitType.Star) : GridLength.Auto;
                if (Orientation == Orientation.Horizontal)
                {
                    System.Windows.Controls.Grid.SetColumn(item, shown.ColumnDefinitions.Count);
                    shown.ColumnDefinitions.Add(new ColumnDefinition { Width = size });
                }
                else
                {
                    System.Windows.Controls.Grid.SetRow(item, shown.RowDefinitions.Count);
                    shown.RowDefinitions.Add(new RowDefinition { Height = size });
                }
                shown.Children.Add(item);
            }
            Content = shown;
            Parent?.ShowItems();
        }

        private static bool HoldsDocuments(BaseLayoutItem item)
        {
            return item is DocumentGroup || (item is LayoutGroup group && group.Items.Any(HoldsDocuments));
        }

        private sealed class LayoutItemCollection : ObservableCollection<BaseLayoutItem>
        {
            private readonly LayoutGroup owner;

            internal LayoutItemCollection(LayoutGroup owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, BaseLayoutItem item)
            {
                item.Parent?.Items.Remove(item);
                base.InsertItem(index, item);
                item.Parent = owner;
            }

            protected override void RemoveItem(int index)
            {
                this[index].Parent = null;
                base.RemoveItem(index);
            }

            protected override void ClearItems()
            {
                foreach (var item in this)
                {
                    item.Parent = null;
                }
                base.ClearItems();
            }
        }
    }

    public class FloatGroup : LayoutGroup
    {
    }

    /// <summary>The group whose panels are shown as documents: a tab each, headed by the panel's
    /// caption and a close button. Choosing a tab activates its panel.</summary>
    public class DocumentGroup : LayoutGroup
    {
        private readonly TabControl tabs = new TabControl();

        private bool showing;

        public DocumentGroup()
        {
            tabs.SelectionChanged += (sender, e) =>
            {
                if (!showing && e.OriginalSource == tabs && (tabs.SelectedItem as TabItem)?.Content is BaseLayoutItem item)
                {
                    item.Manager?.Activate(item);
                }
            };
        }

        internal override void ShowItems()
        {
            showing = true;
            var selected = (tabs.SelectedItem as TabItem)?.Content;
            foreach (TabItem tab in tabs.Items)
            {
                tab.Content = null;
            }
            tabs.Items.Clear();
            foreach (var item in Items)
            {
                var caption = new TextBlock();
                caption.SetBinding(TextBlock.TextProperty, new Binding("Caption") { Source = item });
                var close = new Button { Content = "x", Focusable = false, Margin = new Thickness(6, 0, 0, 0) };
                close.Click += (sender, e) => item.Manager?.Close(item);
                var header = new StackPanel { Orientation = Orientation.Horizontal };
                header.Children.Add(caption);
                header.Children.Add(close);
                tabs.Items.Add(new TabItem { Header = header, Content = item });
            }
            var tabItems = tabs.Items.Cast<TabItem>().ToList();
            tabs.SelectedItem = tabItems.FirstOrDefault(t => t.Content == selected)
                ?? tabItems.FirstOrDefault(t => ((BaseLayoutItem)t.Content).IsActive)
                ?? tabItems.FirstOrDefault();
            Content = tabs;
            showing = false;
            Parent?.ShowItems();
        }

        /// <summary>Brings the tab of a panel of this group to the front.</summary>
        internal void Show(BaseLayoutItem item)
        {
            var tab = tabs.Items.Cast<TabItem>().FirstOrDefault(t => t.Content == item);
            if (tab != null)
            {
                tabs.SelectedItem = tab;
            }
        }
    }

    /// <summary>Tells the dock manager the name of the group an item goes to.</summary>
    public interface ILayoutAdapter
    {
        string Resolve(DockLayoutManager owner, object item);
    }

    /// <summary>An entry of the panel context menu that removes the menu item named ElementName.</summary>
    public class RemoveAction
    {
        public string ElementName { get; set; }
    }

    public static class RestoreLayoutOptions
    {
        public static readonly DependencyProperty RemoveOldPanelsProperty =
            DependencyProperty.RegisterAttached("RemoveOldPanels", typeof(bool), typeof(RestoreLayoutOptions), new PropertyMetadata(true));

        public static void SetRemoveOldPanels(DependencyObject d, bool value)
        {
            d.SetValue(RemoveOldPanelsProperty, value);
        }
    }

    public class DockController
    {
        private readonly DockLayoutManager manager;

        internal DockController(DockLayoutManager manager)
        {
            this.manager = manager;
        }

        /// <summary>Takes a closed panel out of the closed panels (the caller places it in a group).</summary>
        public void Restore(BaseLayoutItem item)
        {
            manager.ClosedPanels.Remove(item as LayoutPanel);
        }
    }

    /// <summary>
    /// Holds the tree of groups and panels and shows LayoutRoot. Its layout text lists the groups
    /// (name, orientation) and the named panels in them; reading a layout text back rebuilds that
    /// tree from the groups and panels it knows by name, named panels the text does not place are
    /// closed, and panels without a name (those made for ItemsSource) stay in their group.
    /// For each item of ItemsSource it makes a panel in the group LayoutAdapter names (a
    /// DocumentPanel in a document group): DataContext = the item, Content = the item's view found
    /// by Caliburn.Micro's ViewLocator and bound by its ViewModelBinder (as the project's
    /// ViewModelToViewConverter does), Caption = the item's DisplayName and IsActive = its
    /// IsSelected (both ways), the names the project's docked view models use. The panel goes with
    /// its item. Activating a panel deactivates the others and makes it the ActiveDockItem.
    /// </summary>
    public class DockLayoutManager : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(DockLayoutManager),
                new PropertyMetadata(null, (d, e) => ((DockLayoutManager)d).OnItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue)));

        public static readonly DependencyProperty ActiveDockItemProperty =
            DependencyProperty.Register("ActiveDockItem", typeof(BaseLayoutItem), typeof(DockLayoutManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly Dictionary<object, LayoutPanel> itemPanels = new Dictionary<object, LayoutPanel>();

        private LayoutGroup layoutRoot;

        private Border host;

        private bool activating;

        public DockLayoutManager()
        {
            DockController = new DockController(this);
            Template = new ControlTemplate(typeof(DockLayoutManager)) { VisualTree = new FrameworkElementFactory(typeof(Border), "PART_Host") };
        }

        public event EventHandler<ItemCancelEventArgs> DockItemClosing;

        public event EventHandler<DockItemClosedEventArgs> DockItemClosed;

        public event EventHandler<DockOperationCompletedEventArgs> DockOperationCompleted;

        public event EventHandler<LayoutItemSizeChangedEventArgs> LayoutItemSizeChanged;

        public event EventHandler<ShowingDockHintsEventArgs> ShowingDockHints;

        public event EventHandler<ShowingMenuEventArgs> ShowingMenu;

        public LayoutGroup LayoutRoot
        {
            get
            {
                return layoutRoot;
            }
            set
            {
                layoutRoot = value;
                if (host != null)
                {
                    host.Child = value;
                }
            }
        }

        /// <summary>The view models shown as panels, one panel each.</summary>
        public System.Collections.IEnumerable ItemsSource
        {
            get { return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public BaseLayoutItem ActiveDockItem
        {
            get { return (BaseLayoutItem)GetValue(ActiveDockItemProperty); }
            set { SetValue(ActiveDockItemProperty, value); }
        }

        /// <summary>The adapter that names the group each item of ItemsSource goes to (LayoutRoot when it
        /// names none of the groups).</summary>
        public ILayoutAdapter LayoutAdapter { get; set; }

        public ObservableCollection<LayoutPanel> ClosedPanels { get; } = new ObservableCollection<LayoutPanel>();

        public DockController DockController { get; }

        public ClosedPanelsBarVisibility ClosedPanelsBarVisibility { get; set; }

        public bool AllowDocumentSelector { get; set; }

        public bool IsDisposing { get; }

        /// <summary>Every group and panel of the tree below LayoutRoot, and the closed panels.</summary>
        public BaseLayoutItem[] GetItems()
        {
            var items = new List<BaseLayoutItem>();
            if (LayoutRoot != null)
            {
                Collect(LayoutRoot, items);
            }
            items.AddRange(ClosedPanels);
            return items.ToArray();
        }

        public string GetCurrentLayout()
        {
            var root = new XElement("Layout");
            if (LayoutRoot != null)
            {
                root.Add(Write(LayoutRoot));
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        public void SetCurrentLayout(string layout)
        {
            var known = GetItems().Where(i => !string.IsNullOrEmpty(i.Name)).GroupBy(i => i.Name).ToDictionary(g => g.Key, g => g.First());
            var groupElement = XElement.Parse(layout).Element("Group");
            if (groupElement == null)
            {
                return;
            }
            var placed = new HashSet<BaseLayoutItem>();
            // The shown root may become a child of another group.
            if (host != null)
            {
                host.Child = null;
            }
            var newRoot = Read(groupElement, known, placed) as LayoutGroup;
            foreach (var group in known.Values.OfType<LayoutGroup>().Where(g => !placed.Contains(g)))
            {
                group.Parent?.Items.Remove(group);
            }
            foreach (var panel in known.Values.OfType<LayoutPanel>().Where(p => !placed.Contains(p)))
            {
                panel.Parent?.Items.Remove(panel);
                if (!ClosedPanels.Contains(panel))
                {
                    ClosedPanels.Add(panel);
                }
            }
            LayoutRoot = newRoot ?? LayoutRoot;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            host = (Border)GetTemplateChild("PART_Host");
            host.Child = LayoutRoot;
        }

        /// <summary>Makes a panel the active one: the others are deactivated, its tab is brought to the
        /// front and it becomes the ActiveDockItem.</summary>
        internal void Activate(BaseLayoutItem item)
        {
            if (activating)
            {
                return;
            }
            activating = true;
            try
            {
                foreach (var other in itemPanels.Values.Where(p => p != item))
                {
                    other.SetCurrentValue(BaseLayoutItem.IsActiveProperty, false);
                }
                item.SetCurrentValue(BaseLayoutItem.IsActiveProperty, true);
                (item.Parent as DocumentGroup)?.Show(item);
                SetCurrentValue(ActiveDockItemProperty, item);
            }
            finally
            {
                activating = false;
            }
        }

        /// <summary>Closes a panel unless a DockItemClosing handler cancels: it leaves its group for
        /// the closed panels, and DockItemClosed is raised.</summary>
        internal void Close(BaseLayoutItem item)
        {
            var closing = new ItemCancelEventArgs(item);
            DockItemClosing?.Invoke(this, closing);
            if (closing.Cancel)
            {
                return;
            }
            item.Parent?.Items.Remove(item);
            if (item is LayoutPanel panel && !ClosedPanels.Contains(panel))
            {
                ClosedPanels.Add(panel);
            }
            DockItemClosed?.Invoke(this, new DockItemClosedEventArgs(item));
        }

        private void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (oldValue is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= OnItemsChanged;
            }
            if (newValue is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += OnItemsChanged;
            }
            ShowAllItems();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                ShowAllItems();
                return;
            }
            foreach (var item in e.OldItems ?? new object[0])
            {
                RemovePanel(item);
            }
            foreach (var item in e.NewItems ?? new object[0])
            {
                AddPanel(item);
            }
        }

        private void ShowAllItems()
        {
            foreach (var item in itemPanels.Keys.ToList())
            {
                RemovePanel(item);
            }
            foreach (var item in ItemsSource ?? new object[0])
            {
                AddPanel(item);
            }
        }

        private void AddPanel(object item)
        {
            if (item == null || itemPanels.ContainsKey(item))
            {
                return;
            }
            var groupName = LayoutAdapter?.Resolve(this, item);
            var group = GetItems().OfType<LayoutGroup>().FirstOrDefault(g => g.Name == groupName) ?? LayoutRoot;
            var panel = group is DocumentGroup ? new DocumentPanel() : new LayoutPanel();
            var view = Caliburn.Micro.ViewLocator.LocateForModel(item, null, null);
            if (view != null)
            {
                Caliburn.Micro.ViewModelBinder.Bind(item, view, null);
            }
            panel.Manager = this;
            panel.DataContext = item;
            panel.Content = (object)view ?? item;
            panel.SetBinding(BaseLayoutItem.CaptionProperty, new Binding("DisplayName") { Source = item });
            itemPanels.Add(item, panel);
            group?.Items.Add(panel);
            panel.SetBinding(BaseLayoutItem.IsActiveProperty, new Binding("IsSelected") { Source = item, Mode = BindingMode.TwoWay });
        }

        private void RemovePanel(object item)
        {
            if (item == null || !itemPanels.TryGetValue(item, out var panel))
            {
                return;
            }
            itemPanels.Remove(item);
            BindingOperations.ClearAllBindings(panel);
            panel.Parent?.Items.Remove(panel);
            ClosedPanels.Remove(panel);
            if (ActiveDockItem == panel)
            {
                SetCurrentValue(ActiveDockItemProperty, null);
            }
        }

        private static void Collect(LayoutGroup group, List<BaseLayoutItem> items)
        {
            items.Add(group);
            foreach (var item in group.Items)
            {
                if (item is LayoutGroup child)
                {
                    Collect(child, items);
                }
                else
                {
                    items.Add(item);
                }
            }
        }

        private XElement Write(BaseLayoutItem item)
        {
            if (item is LayoutGroup group)
            {
                return new XElement("Group",
                    new XAttribute("Name", group.Name ?? string.Empty),
                    new XAttribute("Orientation", group.Orientation),
                    group.Items.Where(i => DXSerializer.ShouldSerializeCollectionItem(this, i)).Select(Write));
            }
            return new XElement("Panel", new XAttribute("Name", item.Name ?? string.Empty));
        }

        private BaseLayoutItem Read(XElement element, Dictionary<string, BaseLayoutItem> known, HashSet<BaseLayoutItem> placed)
        {
            var name = (string)element.Attribute("Name");
            known.TryGetValue(name ?? string.Empty, out var item);
            if (element.Name == "Group")
            {
                var group = item as LayoutGroup ?? new LayoutGroup { Name = name };
                group.Orientation = (Orientation)Enum.Parse(typeof(Orientation), (string)element.Attribute("Orientation"));
                var children = element.Elements().Select(e => Read(e, known, placed)).Where(c => c != null).ToList();
                children.AddRange(group.Items.OfType<LayoutPanel>().Where(p => string.IsNullOrEmpty(p.Name) && !children.Contains(p)));
                group.Items.Clear();
                children.ForEach(group.Items.Add);
                placed.Add(group);
                return group;
            }
            if (item != null)
            {
                ClosedPanels.Remove(item as LayoutPanel);
                placed.Add(item);
            }
            return item;
        }
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    using DevExpress.Xpf.Docking;

    public class ItemCancelEventArgs : CancelEventArgs
    {
        public ItemCancelEventArgs(BaseLayoutItem item)
        {
            Item = item;
        }

        public BaseLayoutItem Item { get; }
    }

    public class DockItemClosedEventArgs : EventArgs
    {
        public DockItemClosedEventArgs(BaseLayoutItem item)
        {
            Item = item;
        }

        public BaseLayoutItem Item { get; }
    }

    public class DockOperationCompletedEventArgs : EventArgs
    {
    }

    public class LayoutItemSizeChangedEventArgs : EventArgs
    {
    }

    public class ShowingDockHintsEventArgs : EventArgs
    {
        private readonly HashSet<DockHint> disabled = new HashSet<DockHint>();

        public void Disable(DockHint hint)
        {
            disabled.Add(hint);
        }
    }

    public class ShowingMenuEventArgs : EventArgs
    {
        /// <summary>Changes to the context menu: RemoveAction entries and bar items to add.</summary>
        public Collection<object> ActionList { get; } = new Collection<object>();
    }
}
