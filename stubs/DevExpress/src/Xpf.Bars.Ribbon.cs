// Stand-in for DevExpress WPF bars and ribbon (DevExpress.Xpf.Bars, DevExpress.Xpf.Ribbon), written
// from the project's callers. Items, pages and groups hold what is set or bound (dependency
// properties) and know their parents. The ribbon shows its pages as tabs, their groups as boxes and
// the items as buttons bound to their commands, each carrying its item's data context (a button with
// sub-items, a popup menu or a gallery opens them as a menu); the backstage shows its items as
// buttons and the selected tab's content below them. Plain WPF; WPF does not run here: this is
// built, not run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// RibbonItemStyles has no members in this stub, unlike DevExpress, which names styles such as
    /// Large, SmallWithText and SmallWithoutText. Here a RibbonStyle holds only bare flag values,
    /// and the buttons the ribbon shows ignore it.
    /// </summary>
    [Flags]
    public enum RibbonItemStyles
    {
    }

    public interface IBarItem
    {
    }

    /// <summary>A collection that tells each item added who holds it.</summary>
    internal sealed class OwnedCollection<T> : ObservableCollection<T>
    {
        private readonly Action<T, bool> setOwner;

        internal OwnedCollection(Action<T, bool> setOwner)
        {
            this.setOwner = setOwner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            setOwner(item, true);
        }

        protected override void SetItem(int index, T item)
        {
            setOwner(this[index], false);
            base.SetItem(index, item);
            setOwner(item, true);
        }

        protected override void RemoveItem(int index)
        {
            setOwner(this[index], false);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                setOwner(item, false);
            }
            base.ClearItems();
        }
    }

    public abstract class BarItem : FrameworkContentElement, IBarItem
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(BarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(BarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty GlyphProperty =
            DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(BarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty LargeGlyphProperty =
            DependencyProperty.Register("LargeGlyph", typeof(ImageSource), typeof(BarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty RibbonStyleProperty =
            DependencyProperty.Register("RibbonStyle", typeof(RibbonItemStyles), typeof(BarItem), new PropertyMetadata(default(RibbonItemStyles)));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(BarItem), new PropertyMetadata(true));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(BarItem), new PropertyMetadata(null));
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarCheckItem : BarButtonItem
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(BarCheckItem), new PropertyMetadata(false));
    }

    public class BarSplitButtonItem : BarButtonItem
    {
        public bool ActAsDropDown { get; set; }

        /// <summary>What drops down: a PopupMenu or a PopupControlContainer.</summary>
        public object PopupControl { get; set; }
    }

    public class BarSubItem : BarButtonItem
    {
        public ObservableCollection<IBarItem> Items { get; } = new ObservableCollection<IBarItem>();
    }

    public class BarItemSeparator : BarItem
    {
    }

    public class PopupMenu : FrameworkContentElement
    {
        public ObservableCollection<IBarItem> Items { get; } = new ObservableCollection<IBarItem>();
    }

    public class PopupControlContainer : ContentControl
    {
        public bool CloseOnClick { get; set; }
    }

    public class GalleryItem : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(GalleryItem), new PropertyMetadata(null));

        public static readonly DependencyProperty GlyphProperty =
            DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(GalleryItem), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(GalleryItem), new PropertyMetadata(null));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(GalleryItem), new PropertyMetadata(true));
    }

    public class GalleryItemGroup : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(GalleryItemGroup), new PropertyMetadata(null));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(GalleryItemGroup), new PropertyMetadata(true));

        public ObservableCollection<GalleryItem> Items { get; } = new ObservableCollection<GalleryItem>();
    }

    public class Gallery : FrameworkContentElement
    {
        public bool AllowFilter { get; set; }

        public bool AutoHideGallery { get; set; }

        public int ColCount { get; set; }

        public HorizontalAlignment ItemDescriptionHorizontalAlignment { get; set; }

        public ObservableCollection<GalleryItemGroup> Groups { get; } = new ObservableCollection<GalleryItemGroup>();
    }

    public class GalleryControl : Control
    {
        public Gallery Gallery { get; set; }
    }

    /// <summary>The element that shows one bar button; LinksControl is the bar or group holding it.</summary>
    public class BarButtonItemLinkControl : Control
    {
        public object LinksControl { get; internal set; }
    }
}

namespace DevExpress.Xpf.Ribbon
{
    using DevExpress.Xpf.Bars;

    /// <summary>
    /// Shows the pages of its categories as tabs: a box per group and a button per item, with
    /// caption, command, enabled state and visibility bound to the item; a sub-item, a split button's
    /// popup menu and a gallery open their entries as a menu. The selected tab is SelectedPage, whose
    /// IsSelected is set (and cleared on the page left).
    /// </summary>
    public class RibbonControl : Control
    {
        private static readonly BooleanToVisibilityConverter Visible = new BooleanToVisibilityConverter();

        private readonly TabControl pages = new TabControl();

        private RibbonPage selectedPage;

        private bool showing;

        public RibbonControl()
        {
            Categories.CollectionChanged += (sender, e) => ShowPages();
            pages.SelectionChanged += (sender, e) =>
            {
                if (!showing && e.OriginalSource == pages)
                {
                    SelectedPage = (pages.SelectedItem as TabItem)?.Tag as RibbonPage;
                }
            };
            Template = new ControlTemplate(typeof(RibbonControl)) { VisualTree = new FrameworkElementFactory(typeof(Border), "PART_Host") };
        }

        public ObservableCollection<RibbonPageCategoryBase> Categories { get; } = new ObservableCollection<RibbonPageCategoryBase>();

        /// <summary>
        /// SelectedPage is a plain property in this stub, unlike DevExpress, where it is a
        /// dependency property, so it cannot be the target of a binding or style here. Setting a
        /// different page clears IsSelected on the old page and sets it on the new one. The
        /// matching tab is then selected if one is shown.
        /// </summary>
        public RibbonPage SelectedPage
        {
            get
            {
                return selectedPage;
            }
            set
            {
                if (selectedPage != value)
                {
                    selectedPage?.SetCurrentValue(RibbonPage.IsSelectedProperty, false);
                    selectedPage = value;
                    selectedPage?.SetCurrentValue(RibbonPage.IsSelectedProperty, true);
                }
                var tab = pages.Items.Cast<TabItem>().FirstOrDefault(t => t.Tag == value);
                if (tab != null)
                {
                    pages.SelectedItem = tab;
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ((Border)GetTemplateChild("PART_Host")).Child = pages;
        }

        private void ShowPages()
        {
            showing = true;
            pages.Items.Clear();
            foreach (var category in Categories)
            {
                foreach (var page in category.Pages)
                {
                    // The category's IsEnabled covers its pages; a page's IsVisible already follows its category.
                    var content = Bind(new Border { Child = ShowGroups(page) }, IsEnabledProperty, category, IsEnabledProperty);
                    var tab = new TabItem { Tag = page, Content = content };
                    Bind(tab, HeaderedContentControl.HeaderProperty, page, RibbonPage.CaptionProperty);
                    Bind(tab, VisibilityProperty, page, RibbonPage.IsVisibleProperty, Visible);
                    Bind(tab, IsEnabledProperty, category, IsEnabledProperty);
                    pages.Items.Add(tab);
                }
            }
            pages.SelectedItem = pages.Items.Cast<TabItem>().FirstOrDefault(t => t.Tag == selectedPage);
            showing = false;
        }

        private static UIElement ShowGroups(RibbonPage page)
        {
            var groups = Bind(new WrapPanel(), IsEnabledProperty, page, IsEnabledProperty);
            foreach (var group in page.Groups)
            {
                var items = new WrapPanel();
                foreach (var item in group.Items.Where(i => i != null))
                {
                    items.Children.Add(ShowItem(item));
                }
                var box = new GroupBox { Content = items };
                Bind(box, HeaderedContentControl.HeaderProperty, group, RibbonPageGroup.CaptionProperty);
                Bind(box, VisibilityProperty, group, RibbonPageGroup.IsVisibleProperty, Visible);
                Bind(box, IsEnabledProperty, group, IsEnabledProperty);
                groups.Children.Add(box);
            }
            return groups;
        }

        private static UIElement ShowItem(IBarItem item)
        {
            var barItem = (BarItem)item;
            if (item is BarItemSeparator)
            {
                return Bind(new Separator(), VisibilityProperty, barItem, BarItem.IsVisibleProperty, Visible);
            }
            var button = new Button { Margin = new Thickness(2) };
            // The button carries its item's data context, so that a drag from it finds the item.
            Bind(button, DataContextProperty, barItem, DataContextProperty);
            Bind(button, ContentControl.ContentProperty, barItem, BarItem.ContentProperty);
            Bind(button, ContentControl.ContentTemplateProperty, barItem, BarItem.ContentTemplateProperty);
            Bind(button, ButtonBase.CommandProperty, barItem, BarItem.CommandProperty);
            Bind(button, VisibilityProperty, barItem, BarItem.IsVisibleProperty, Visible);
            Bind(button, IsEnabledProperty, barItem, IsEnabledProperty);
            Bind(button, ToolTipProperty, barItem, FrameworkContentElement.ToolTipProperty);
            var entries = Entries(item);
            if (entries != null)
            {
                var menu = new ContextMenu { PlacementTarget = button, Placement = PlacementMode.Bottom };
                foreach (var entry in entries)
                {
                    menu.Items.Add(ShowEntry(entry));
                }
                button.ContextMenu = menu;
                button.Click += (sender, e) => menu.IsOpen = true;
            }
            return button;
        }

        /// <summary>What an item opens: its sub-items, its popup menu's items, its gallery's groups or
        /// a gallery group's items.</summary>
        private static IEnumerable<object> Entries(object item)
        {
            IEnumerable entries;
            switch (item)
            {
                case BarSubItem subItem:
                    entries = subItem.Items;
                    break;
                case BarSplitButtonItem splitButton when splitButton.PopupControl is PopupMenu menu:
                    entries = menu.Items;
                    break;
                case BarSplitButtonItem splitButton when (splitButton.PopupControl as PopupControlContainer)?.Content is GalleryControl gallery:
                    entries = gallery.Gallery?.Groups;
                    break;
                case GalleryItemGroup galleryGroup:
                    entries = galleryGroup.Items;
                    break;
                default:
                    entries = null;
                    break;
            }
            return entries?.Cast<object>().Where(e => e != null);
        }

        /// <summary>A menu entry: a separator, or a menu item bound like a button that holds the entries it opens.</summary>
        private static Control ShowEntry(object entry)
        {
            var element = (DependencyObject)entry;
            if (entry is BarItemSeparator)
            {
                return Bind(new Separator(), VisibilityProperty, element, BarItem.IsVisibleProperty, Visible);
            }
            var menuItem = new MenuItem();
            switch (entry)
            {
                case GalleryItemGroup _:
                    Bind(menuItem, HeaderedItemsControl.HeaderProperty, element, GalleryItemGroup.CaptionProperty);
                    Bind(menuItem, VisibilityProperty, element, GalleryItemGroup.IsVisibleProperty, Visible);
                    break;
                case GalleryItem _:
                    Bind(menuItem, HeaderedItemsControl.HeaderProperty, element, GalleryItem.CaptionProperty);
                    Bind(menuItem, MenuItem.CommandProperty, element, GalleryItem.CommandProperty);
                    Bind(menuItem, VisibilityProperty, element, GalleryItem.IsVisibleProperty, Visible);
                    break;
                default:
                    Bind(menuItem, HeaderedItemsControl.HeaderProperty, element, BarItem.ContentProperty);
                    Bind(menuItem, MenuItem.CommandProperty, element, BarItem.CommandProperty);
                    Bind(menuItem, VisibilityProperty, element, BarItem.IsVisibleProperty, Visible);
                    break;
            }
            Bind(menuItem, IsEnabledProperty, element, IsEnabledProperty);
            Bind(menuItem, DataContextProperty, element, DataContextProperty);
            foreach (var child in Entries(entry) ?? Enumerable.Empty<object>())
            {
                menuItem.Items.Add(ShowEntry(child));
            }
            return menuItem;
        }

        private static T Bind<T>(T element, DependencyProperty target, DependencyObject source, DependencyProperty property, IValueConverter converter = null)
            where T : FrameworkElement
        {
            element.SetBinding(target, new Binding { Source = source, Path = new PropertyPath(property), Converter = converter });
            return element;
        }
    }

    public abstract class RibbonPageCategoryBase : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(RibbonPageCategoryBase), new PropertyMetadata(null));

        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Color), typeof(RibbonPageCategoryBase), new PropertyMetadata(default(Color)));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(RibbonPageCategoryBase), new PropertyMetadata(true));

        protected RibbonPageCategoryBase()
        {
            Pages = new OwnedCollection<RibbonPage>((page, added) => page.PageCategory = added ? this : null);
        }

        public ObservableCollection<RibbonPage> Pages { get; }
    }

    public class RibbonPageCategory : RibbonPageCategoryBase
    {
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase
    {
    }

    public class RibbonPage : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(RibbonPage), new PropertyMetadata(null));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RibbonPage), new PropertyMetadata(false));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(RibbonPage), new PropertyMetadata(true));

        public RibbonPage()
        {
            Groups = new OwnedCollection<RibbonPageGroup>((group, added) => group.Page = added ? this : null);
        }

        public ObservableCollection<RibbonPageGroup> Groups { get; }

        public RibbonPageCategoryBase PageCategory { get; internal set; }
    }

    public class RibbonPageGroup : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(RibbonPageGroup), new PropertyMetadata(null));

        public static readonly DependencyProperty GlyphProperty =
            DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(RibbonPageGroup), new PropertyMetadata(null));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(RibbonPageGroup), new PropertyMetadata(true));

        public bool ShowCaptionButton { get; set; }

        public ObservableCollection<IBarItem> Items { get; } = new ObservableCollection<IBarItem>();

        public RibbonPage Page { get; internal set; }
    }

    public class RibbonPageCaptionControl : Control
    {
    }

    public class RibbonPageHeaderControl : Control
    {
        public RibbonPage Page { get; internal set; }

        public RibbonControl Ribbon { get; internal set; }
    }

    public class RibbonPropertyChangedEventArgs : EventArgs
    {
        public RibbonPropertyChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }
    }

    /// <summary>An entry of the backstage, shown as a button with its Content (running the command
    /// property given, if any); it may be an item of the backstage or the root of its item template.</summary>
    public abstract class BackstageItem : ContentControl
    {
        protected BackstageItem(DependencyProperty commandProperty)
        {
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(ContentProperty, new TemplateBindingExtension(ContentProperty));
            button.SetValue(MarginProperty, new Thickness(2));
            if (commandProperty != null)
            {
                button.SetValue(ButtonBase.CommandProperty, new TemplateBindingExtension(commandProperty));
            }
            button.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) => OnClick()));
            Template = new ControlTemplate(GetType()) { VisualTree = button };
        }

        protected virtual void OnClick()
        {
        }
    }

    /// <summary>Runs its Command when clicked.</summary>
    public class BackstageButtonItem : BackstageItem
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(BackstageButtonItem), new PropertyMetadata(null));

        public static readonly DependencyProperty GlyphProperty =
            DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(BackstageButtonItem), new PropertyMetadata(null));

        public BackstageButtonItem()
            : base(CommandProperty)
        {
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
    }

    /// <summary>Becomes the SelectedTab of the backstage holding it when clicked; the backstage then
    /// shows its ControlPane.</summary>
    public class BackstageTabItem : BackstageItem
    {
        public static readonly DependencyProperty ControlPaneProperty =
            DependencyProperty.Register("ControlPane", typeof(object), typeof(BackstageTabItem), new PropertyMetadata(null));

        public BackstageTabItem()
            : base(null)
        {
        }

        public object ControlPane
        {
            get { return GetValue(ControlPaneProperty); }
            set { SetValue(ControlPaneProperty, value); }
        }

        protected override void OnClick()
        {
            DependencyObject backstage = this;
            while (backstage != null && !(backstage is BackstageViewControl))
            {
                backstage = VisualTreeHelper.GetParent(backstage);
            }
            if (backstage != null)
            {
                ((BackstageViewControl)backstage).SelectedTab = this;
            }
        }
    }

    /// <summary>The backstage menu: its items in a row (ItemsPanel) and below them the ControlPane of the
    /// selected tab. Closing it clears the selection, so the next click on a tab selects it anew.</summary>
    public class BackstageViewControl : ItemsControl
    {
        private readonly ContentPresenter pane = new ContentPresenter();

        private BackstageTabItem selectedTab;

        public BackstageViewControl()
        {
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            var items = new FrameworkElementFactory(typeof(ItemsPresenter));
            items.SetValue(DockPanel.DockProperty, Dock.Top);
            panel.AppendChild(items);
            panel.AppendChild(new FrameworkElementFactory(typeof(Border), "PART_Pane"));
            Template = new ControlTemplate(typeof(BackstageViewControl)) { VisualTree = panel };
        }

        public event EventHandler<RibbonPropertyChangedEventArgs> SelectedTabChanged;

        /// <summary>
        /// SelectedTab is a plain property in this stub, unlike DevExpress, where it is a
        /// dependency property, so it cannot be bound here. Only a change of tab raises
        /// SelectedTabChanged and rebinds the pane to the new tab's ControlPane.
        /// </summary>
        public BackstageTabItem SelectedTab
        {
            get
            {
                return selectedTab;
            }
            set
            {
                if (selectedTab != value)
                {
                    var oldValue = selectedTab;
                    selectedTab = value;
                    OnSelectedTabChanged(oldValue);
                    ShowPane();
                }
            }
        }

        public void Close()
        {
            selectedTab = null;
            ShowPane();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ((Border)GetTemplateChild("PART_Pane")).Child = pane;
        }

        private void ShowPane()
        {
            if (selectedTab == null)
            {
                BindingOperations.ClearBinding(pane, ContentPresenter.ContentProperty);
            }
            else
            {
                pane.SetBinding(ContentPresenter.ContentProperty, new Binding { Source = selectedTab, Path = new PropertyPath(BackstageTabItem.ControlPaneProperty) });
            }
        }

        protected virtual void OnSelectedTabChanged(BackstageTabItem oldValue)
        {
            SelectedTabChanged?.Invoke(this, new RibbonPropertyChangedEventArgs(oldValue, selectedTab));
        }
    }
}
