/*
 * Manages a docked, persisted favorites panel whose entries are ribbon items that the user drags
 * in, reorders or removes. InitFromCategories rebuilds the list from settings that map each ribbon
 * page category ID to the item IDs chosen in it. After that, every change to the list writes the
 * whole mapping back to settings. During a drag, CanDrop answers while hovering and also sets
 * UserCanDrop for the view, and Drop then inserts, moves or forwards the item.
 */
namespace ProfiCash.ViewModels
{
  using Caliburn.Micro;
  using Common;
  using Common.Attributes;
  using Common.Collections;
  using Common.Enums;
  using DevExpress.Xpf.Bars;
  using DevExpress.Xpf.Ribbon;
  using Interfaces.DragAndDrop;
  using Interfaces.ViewModels;
  using Interfaces.ViewModels.Ribbon;
  using Properties;
  using Base;
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;

  [IoCRegistration(typeof(IFavoriteMenuItemsViewModel), IoCInstantiationType.MultiInstance)]
  public class FavoriteMenuItemsViewModel : DockingViewModel, IFavoriteMenuItemsViewModel
  {
    #region Fields

    private IFavoriteMenuItemViewModel favoriteMenuItemViewModel;
    private DelegateCommand<RoutedEventArgs> removeItemCommand;
    private bool userCanDrop;
    private bool isInitialized;

    #endregion

    #region Constructor

    public FavoriteMenuItemsViewModel() 
      : base(Guid.Empty, Common.Resources.Captions.Favorites_Caption, DevExpress.Xpf.LayoutControl.Dock.Left, Orientation.Vertical)
    {
      this.UniqueName = "FavoriteMenuItemsView";
      this.IsPersistable = true;
    }

    #endregion

    #region Methods

    /// <summary>
    /// With clearSettings the stored favorites are erased and saved, and nothing is added.
    /// Otherwise, stored entries whose category ID or item ID matches nothing are skipped.
    /// isInitialized is set only at the end, so the Add calls made here do not rewrite settings.
    /// </summary>
    public void InitFromCategories(IEnumerable<IRibbonPageCategoryViewModel> categories, bool clearSettings = false)
    {
      var favoriteItemNames = (SerializableStringCollectionDictionary)null;

      if (!clearSettings)
      {
        favoriteItemNames = Settings.Default.FavoriteItemNames;
      }
      else
      {
        Settings.Default.FavoriteItemNames = null;
        Settings.Default.Save();
      }

      if (favoriteItemNames != null)
      {
        // This caches each category's flattened item list and builds it the first time that
        // category is needed.
        var ribbonItemIds = new Dictionary<IRibbonPageCategoryViewModel, List<IRibbonBaseItemViewModel>>();
        foreach (var favoriteItemNameEntry in favoriteItemNames)
        {
          var ribbonPageCategory =
            categories.FirstOrDefault(x => x.ID.ToString() == favoriteItemNameEntry.Key);
          if (ribbonPageCategory != null)
          {
            List<IRibbonBaseItemViewModel> ribbonItems;
            if (ribbonItemIds.ContainsKey(ribbonPageCategory))
            {
              ribbonItems = ribbonItemIds[ribbonPageCategory];
            }
            else
            {
              // Items are collected from every group of every page, and then the children of items
              // that have children are appended. For a gallery, the children of each of its child
              // items are taken instead, so that entries two levels down can also be matched by
              // ID.
              var baseRibbonItems = ribbonPageCategory.Pages
                .SelectMany(y => y.Groups)
                .SelectMany(x => x.Items);

              ribbonItems = baseRibbonItems.ToList<IRibbonBaseItemViewModel>();

              foreach (var item in baseRibbonItems)
              {
                if (item is IRibbonItemWithChildrenViewModel)
                {
                  if (item is IRibbonGalleryViewModel ribbonGalleryViewModel)
                  {
                    foreach (var galleryItem in ribbonGalleryViewModel.Children)
                    {
                      ribbonItems.AddRange(((IRibbonItemWithChildrenViewModel)galleryItem).Children);
                    }

                    continue;
                  }

                  ribbonItems.AddRange(((IRibbonItemWithChildrenViewModel)item).Children);
                }
              }

              ribbonItemIds[ribbonPageCategory] = ribbonItems;
            }

            // Items are added in stored order, which is the list order within the category that
            // the change handler writes.
            foreach (var ribbonItemID in favoriteItemNameEntry.Value)
            {
              var ribbonItemViewModel = ribbonItems.FirstOrDefault(x => x.ID.ToString() == ribbonItemID);
              if (ribbonItemViewModel != null)
              {
                this.FavoriteMenuItemViewModel.RibbonItemViewModels.Add((IRibbonItemViewModel)ribbonItemViewModel);
              }
            }
          }
        }
      }

      this.isInitialized = true;
    }

    #region Event Handlers 

    /// <summary>
    /// This walks up the Parent chain recursively until it reaches a page category, which gives the
    /// key under which the item's ID is saved.
    /// </summary>
    private IRibbonPageCategoryViewModel GetRibbonItemPageCategory(IRibbonBaseItemViewModel item)
    {
      if (item.Parent is IRibbonPageCategoryViewModel)
      {
        return item.Parent as IRibbonPageCategoryViewModel;
      }

      return this.GetRibbonItemPageCategory(item.Parent);
    }

    /// <summary>
    /// On every change, this rebuilds the full settings mapping from the current list and groups
    /// item IDs under their category ID in list order. For example, favorites A and B from category
    /// 1 and C from category 2 give {1: [A, B], 2: [C]}, so only the order within one category is
    /// stored.
    /// </summary>
    private void RibbonItemViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (this.isInitialized)
      {
        var favoriteItemNames = new SerializableStringCollectionDictionary();
        var favoriteMenuItemPairs = this.FavoriteMenuItemViewModel.RibbonItemViewModels
          .Select<IRibbonItemViewModel, (string CategoryID, Guid ID)>(
            x => (CategoryID: this.GetRibbonItemPageCategory(x).ID.ToString(), ID: x.ID));

        foreach (var favoriteMenuItemPair in favoriteMenuItemPairs)
        {
          if (!favoriteItemNames.ContainsKey(favoriteMenuItemPair.CategoryID))
          {
            favoriteItemNames[favoriteMenuItemPair.CategoryID] = new StringCollection();
          }

          favoriteItemNames[favoriteMenuItemPair.CategoryID].Add(favoriteMenuItemPair.ID.ToString());
        }

        Settings.Default.FavoriteItemNames = favoriteItemNames;
        Settings.Default.Save();
      }
    }

    /// <summary>
    /// Only a BarButtonItem source is handled, and its DataContext is taken as the favorite to
    /// remove.
    /// </summary>
    private void RemoveItem(RoutedEventArgs routedEventArgs)
    {
      var ribbonItemRBBI = routedEventArgs.Source as BarButtonItem;
      if (ribbonItemRBBI == null)
      {
        return;
      }

      var viewModelRemove = ribbonItemRBBI.DataContext as IRibbonItemViewModel;
      this.FavoriteMenuItemViewModel.RibbonItemViewModels.Remove(viewModelRemove);
    }

    protected override void Dispose(bool disposing)
    {
      // Going through the property creates the list if it was never used, and then detaches the
      // handler attached at that moment.
      this.FavoriteMenuItemViewModel.RibbonItemViewModels.CollectionChanged -= this.RibbonItemViewModels_CollectionChanged;
      base.Dispose(disposing);
    }

    #endregion 

    #endregion

    #region Properties

    /// <summary>
    /// The list is created on first access together with the handler that persists changes, so
    /// every caller gets the same instance with the handler attached.
    /// </summary>
    public IFavoriteMenuItemViewModel FavoriteMenuItemViewModel
    {
      get
      {
        if (favoriteMenuItemViewModel == null)
        {
          this.favoriteMenuItemViewModel = new FavoriteMenuItemViewModel(
            new List<IRibbonItemViewModel>());
          this.favoriteMenuItemViewModel.RibbonItemViewModels.CollectionChanged += this.RibbonItemViewModels_CollectionChanged;
        }

        return this.favoriteMenuItemViewModel;
      }
    }

    public ICommand RemoveItemCommand
    {
      get
      {
        // The command is created once and can always execute.
        return this.removeItemCommand ?? (this.removeItemCommand = new DelegateCommand<RoutedEventArgs>(this.RemoveItem, x => true));
      }
    }

    public bool UserCanDrop
    {
      get => this.userCanDrop;
      set
      {
        this.userCanDrop = value;
        this.RaisePropertyChanged(() => this.UserCanDrop);
      }
    }

    #endregion

    #region IFavoriteItemsViewModel Members

    #region IDraggable Members

    public bool CanDrag(object itemsSource, IDragableItem dragableItem)
    {
      return true;
    }

    #endregion

    #region IDropable Members

    /// <summary>
    /// There are three cases. Without a ribbon item as source, a drop is allowed only Inside a
    /// target icon item that accepts it and also allows drops on favorites. A ribbon item dragged
    /// from a ribbon button link control is allowed only when its page category is not context
    /// sensitive. Any other ribbon item source is allowed when source items exist.
    /// </summary>
    public bool CanDrop(IDragDropItem dragDropItem)
    {
      var srcItemsControl = dragDropItem.SourceItems as BarButtonItemLinkControl;
      var srcItem = dragDropItem.SourceItemDataContext as IRibbonItemViewModel;
      if (srcItem == null)
      {
        var tgtItem = dragDropItem.TargetItemDataContext as IRibbonIconBaseItemViewModel;

        if (dragDropItem.DropPlacement != DropPlacement.Inside ||
            tgtItem == null ||
            !tgtItem.CanDrop(dragDropItem))
        {
          this.UserCanDrop = false;
          return false;
        }

        this.UserCanDrop = tgtItem.AllowDropOnFavorite;
        return this.UserCanDrop;
      }
      else if (srcItemsControl != null)
      {
        // The links control's DataContext is the ribbon page group, from which its page and then
        // its category are reached; a null anywhere in that chain rejects the drop.
        var page = ((FrameworkElement)srcItemsControl.LinksControl).DataContext as 
          DevExpress.Xpf.Ribbon.RibbonPageGroup;
        var pageCategory = page?.Page?.PageCategory?.DataContext as IRibbonPageCategoryViewModel;
        var result = pageCategory != null && !pageCategory.IsContextSensitive;
        this.UserCanDrop = result;
        return result;
      }

      this.UserCanDrop = dragDropItem.SourceItems != null;
      return this.UserCanDrop;
    }

    /// <summary>
    /// Without a source ribbon item, the drop is forwarded to the target item under the same checks
    /// as CanDrop. Dropping an item onto itself changes nothing.
    /// </summary>
    public void Drop(IDragDropItem dragDropItem)
    {
      if (dragDropItem.SourceItems == null)
      {
        return;
      }

      var srcItem = dragDropItem.SourceItemDataContext as IRibbonItemViewModel;
      var tgtItem = dragDropItem.TargetItemDataContext as IRibbonIconBaseItemViewModel;

      if (srcItem == null)
      {
        if (dragDropItem.DropPlacement != DropPlacement.Inside ||
            tgtItem == null ||
            !tgtItem.CanDrop(dragDropItem))
        {
          return;
        }

        tgtItem.Drop(dragDropItem);
      }
      else if (tgtItem != srcItem)
      {
        var favoriteMenuItems = this.FavoriteMenuItemViewModel.RibbonItemViewModels;
        // With no target item, targetIndex stays -1, so the item is appended when it is not yet a
        // favorite and otherwise stays where it is.
        var targetIndex = -1;
        var sourceIndex = favoriteMenuItems.IndexOf(srcItem);

        if (tgtItem != null)
        {
          targetIndex = favoriteMenuItems.IndexOf(tgtItem);

          // For a move downwards the index of the target already points behind it once the source
          // is removed, so "After" needs the increment only for upward moves or new items, and
          // "Before" a decrement for downward moves.
          // Example: moving index 1 after index 4 gives Move(1, 4), before index 4 Move(1, 3);
          // moving index 4 after index 1 gives Move(4, 2).
          if (sourceIndex > targetIndex ||
              sourceIndex == -1)
          {
            if (dragDropItem.DropPlacement == DropPlacement.Bottom)
            {
              targetIndex++;
            }
          }
          else if (dragDropItem.DropPlacement == DropPlacement.Top)
          {
            targetIndex--;
          }

          // A target that is not in the list has index -1; Bottom raises it to 0 and this clamp
          // also turns Top into 0, so the item goes to the start.
          if (targetIndex < 0)
          {
            targetIndex = 0;
          }
        }

        var favoriteMenuItemsCount = favoriteMenuItems.Count;
        // A move of an existing item is clamped to the last slot because Move needs an index
        // inside the list, while for a new item Count is still a valid Insert position.
        if (targetIndex >= favoriteMenuItemsCount && sourceIndex != -1)
        {
          targetIndex = favoriteMenuItemsCount - 1;
        }

        // Move is used for an item that is already a favorite and Insert for a new one. A target
        // equal to the current index leaves the list unchanged.
        if (targetIndex >= 0 && targetIndex != favoriteMenuItems.IndexOf(srcItem))
        {
          if (favoriteMenuItems.Any(x => x == srcItem))
          {
            favoriteMenuItems.Move(sourceIndex, targetIndex);
          }
          else
          {
            favoriteMenuItems.Insert(targetIndex, srcItem);
          }
        }
        else if (favoriteMenuItems.All(x => x != srcItem))
        {
          favoriteMenuItems.Add(srcItem);
        }
      }

      // This resets the drop indicator once a drop has been handled past the early returns.
      this.UserCanDrop = false;
    }

    #endregion

    #endregion
  }
}
