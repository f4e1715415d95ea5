// Stand-in for DevExpress WPF bars and ribbon (DevExpress.Xpf.Bars, DevExpress.Xpf.Ribbon), written
// from the project's callers. WPF does not run here: items, pages and groups hold what is set or
// bound (dependency properties) and know their parents; nothing is shown.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.Bars
{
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

    public class RibbonControl : Control
    {
        public ObservableCollection<RibbonPageCategoryBase> Categories { get; } = new ObservableCollection<RibbonPageCategoryBase>();

        public RibbonPage SelectedPage { get; set; }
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

    public abstract class BackstageItem : ContentControl
    {
    }

    public class BackstageButtonItem : BackstageItem
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(BackstageButtonItem), new PropertyMetadata(null));

        public static readonly DependencyProperty GlyphProperty =
            DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(BackstageButtonItem), new PropertyMetadata(null));
    }

    public class BackstageTabItem : BackstageItem
    {
        public static readonly DependencyProperty ControlPaneProperty =
            DependencyProperty.Register("ControlPane", typeof(object), typeof(BackstageTabItem), new PropertyMetadata(null));
    }

    /// <summary>The backstage menu: its items, the selected tab; closing it does nothing visible here.</summary>
    public class BackstageViewControl : ItemsControl
    {
        private BackstageTabItem selectedTab;

        public event EventHandler<RibbonPropertyChangedEventArgs> SelectedTabChanged;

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
                }
            }
        }

        public void Close()
        {
        }

        protected virtual void OnSelectedTabChanged(BackstageTabItem oldValue)
        {
            SelectedTabChanged?.Invoke(this, new RibbonPropertyChangedEventArgs(oldValue, selectedTab));
        }
    }
}
