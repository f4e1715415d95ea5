// Stand-in for DevExpress WPF docking and layout (DevExpress.Xpf.Docking, DevExpress.Xpf.Docking.Base,
// DevExpress.Xpf.LayoutControl), written from the project's callers. WPF does not run here: the
// dock manager holds its tree of groups and panels and writes/reads that tree as its layout text;
// nothing is shown or dragged.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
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
        /// <summary>The group holding this item (null while it is closed or floating free).</summary>
        public new LayoutGroup Parent { get; internal set; }
    }

    public class LayoutPanel : BaseLayoutItem
    {
    }

    public class DocumentPanel : LayoutPanel
    {
    }

    public class LayoutGroup : BaseLayoutItem
    {
        public LayoutGroup()
        {
            Items = new LayoutItemCollection(this);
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

    /// <summary>The group whose panels are shown as documents (tabs).</summary>
    public class DocumentGroup : LayoutGroup
    {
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
    /// Holds the tree of groups and panels. Its layout text lists the groups (name, orientation) and
    /// the named panels in them; reading a layout text back rebuilds that tree from the groups and
    /// panels it knows by name, and panels the text does not place are closed.
    /// </summary>
    public class DockLayoutManager : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(DockLayoutManager), new PropertyMetadata(null));

        public static readonly DependencyProperty ActiveDockItemProperty =
            DependencyProperty.Register("ActiveDockItem", typeof(BaseLayoutItem), typeof(DockLayoutManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public DockLayoutManager()
        {
            DockController = new DockController(this);
        }

        public event EventHandler<ItemCancelEventArgs> DockItemClosing;

        public event EventHandler<DockItemClosedEventArgs> DockItemClosed;

        public event EventHandler<DockOperationCompletedEventArgs> DockOperationCompleted;

        public event EventHandler<LayoutItemSizeChangedEventArgs> LayoutItemSizeChanged;

        public event EventHandler<ShowingDockHintsEventArgs> ShowingDockHints;

        public event EventHandler<ShowingMenuEventArgs> ShowingMenu;

        public LayoutGroup LayoutRoot { get; set; }

        /// <summary>The view models shown as panels; held here, no panel is made for them.</summary>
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

        /// <summary>The adapter that names the group each item of ItemsSource goes to; held here.</summary>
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
            if (newRoot != null)
            {
                LayoutRoot = newRoot;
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
