/*
 * Builds a DevExpress WPF ribbon control tree from a tree of ribbon view models, in the order
 * categories, pages, groups, then bar items. ConvertCategoryViewModels calls LoadPages for each
 * category. LoadPages calls LoadGroups, and LoadGroups calls LoadButtons. Each level creates a
 * control, binds it, fills its children and only then adds it to its parent. Bar items are chosen
 * by view model interface in CreateRibbonBarItemFromViewModel. Split buttons and sub items call
 * back into that dispatcher for their children, so menus can nest to any depth. Every control
 * property is set through a Binding whose Source is the view model, rather than by copying the
 * value once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.Common
{
	public static class RibbonExtensionMethods
	{
		/// <summary>
		/// Returns an empty list when categories is null. Each view model becomes a
		/// RibbonDefaultPageCategory when IsDefault is true and a RibbonPageCategory otherwise, and
		/// results keep the collection's enumeration order.
		/// </summary>
		public static IEnumerable<RibbonPageCategoryBase> ConvertCategoryViewModels(this ICollection<IRibbonPageCategoryViewModel> categories)
		{
			var result = new List<RibbonPageCategoryBase>();

			if (categories != null)
			{
				foreach (IRibbonPageCategoryViewModel item in categories)
				{
					RibbonPageCategoryBase ribbonPageCategory = item.IsDefault ? new RibbonDefaultPageCategory() : new RibbonPageCategory();
					// This binding has no path, so DataContext becomes the view model itself. The
					// other bindings set Source explicitly, so they do not depend on DataContext.
					ribbonPageCategory.SetBinding(FrameworkElement.DataContextProperty, new Binding { Source = item });
					ribbonPageCategory.SetBinding(RibbonPageCategoryBase.CaptionProperty, new Binding("Caption") { Source = item });
					ribbonPageCategory.SetBinding(RibbonPageCategoryBase.ColorProperty, new Binding("Color") { Source = item });
					ribbonPageCategory.SetBinding(FrameworkElement.ToolTipProperty, new Binding("Tooltip") { Source = item });
					ribbonPageCategory.SetBinding(RibbonPageCategoryBase.IsVisibleProperty, new Binding("IsVisible") { Source = item });
					ribbonPageCategory.SetBinding(RibbonPageCategoryBase.IsEnabledProperty, new Binding("IsEnabled") { Source = item });

					ribbonPageCategory.LoadPages(item);
					result.Add(ribbonPageCategory);
				}
			}

			return result;
		}

		/// <summary>
		/// Adds one RibbonPage per page view model to ribbonCategory.Pages, in enumeration order. A
		/// null Pages collection adds nothing, but categoryViewModel itself must be non-null.
		/// </summary>
		public static void LoadPages(this RibbonPageCategoryBase ribbonCategory, IRibbonPageCategoryViewModel categoryViewModel)
		{
			if (categoryViewModel.Pages != null)
			{
				foreach (IRibbonPageViewModel page in categoryViewModel.Pages)
				{
					var ribbonPage = new RibbonPage();
					ribbonPage.SetBinding(FrameworkElement.DataContextProperty, new Binding { Source = page });
					ribbonPage.SetBinding(RibbonPage.CaptionProperty, new Binding("Caption") { Source = page });
					// TwoWay, so selecting a page in the ribbon writes IsSelected back to the page
					// view model, as well as the view model driving the selection.
					ribbonPage.SetBinding(RibbonPage.IsSelectedProperty, new Binding("IsSelected") { Source = page, Mode = BindingMode.TwoWay });
					ribbonPage.SetBinding(FrameworkElement.ToolTipProperty, new Binding("Tooltip") { Source = page });
					ribbonPage.SetBinding(RibbonPage.IsVisibleProperty, new Binding("IsVisible") { Source = page });
					ribbonPage.SetBinding(RibbonPage.IsEnabledProperty, new Binding("IsEnabled") { Source = page });

					ribbonPage.LoadGroups(page);
					ribbonCategory.Pages.Add(ribbonPage);
				}
			}
		}

		/// <summary>
		/// Same pattern one level down: one RibbonPageGroup per group view model, with nothing
		/// added when Groups is null.
		/// </summary>
		public static void LoadGroups(this RibbonPage ribbonPage, IRibbonPageViewModel pageViewModel)
		{
			if (pageViewModel.Groups != null)
			{
				foreach (IRibbonPageGroupViewModel group in pageViewModel.Groups)
				{
					// The caption button is turned off for every group built here, whatever the
					// view model says.
					var pageGroup = new RibbonPageGroup { ShowCaptionButton = false };
					pageGroup.SetBinding(FrameworkElement.DataContextProperty, new Binding { Source = group });
					pageGroup.SetBinding(RibbonPageGroup.CaptionProperty, new Binding("Caption") { Source = group });
					pageGroup.SetBinding(RibbonPageGroup.GlyphProperty, new Binding("Glyph") { Source = group });
					pageGroup.SetBinding(FrameworkElement.ToolTipProperty, new Binding("Tooltip") { Source = group });
					pageGroup.SetBinding(RibbonPageGroup.IsVisibleProperty, new Binding("IsVisible") { Source = group });
					pageGroup.SetBinding(RibbonPageGroup.IsEnabledProperty, new Binding("IsEnabled") { Source = group });

					pageGroup.LoadButtons(group);
					ribbonPage.Groups.Add(pageGroup);
				}
			}
		}

		/// <summary>
		/// Each item view model becomes one bar item through CreateRibbonBarItemFromViewModel. That
		/// dispatcher returns null for a view model matching none of its interfaces.
		/// </summary>
		public static void LoadButtons(this RibbonPageGroup ribbonPageGroup, IRibbonPageGroupViewModel groupViewModel)
		{
			if (groupViewModel.Items != null)
			{
				foreach (IRibbonItemViewModel child in groupViewModel.Items)
				{
					ribbonPageGroup.Items.Add(CreateRibbonBarItemFromViewModel(child));
				}
			}
		}

		/// <summary>
		/// Binds the caption, both glyph sizes, RibbonStyle, tooltip, visibility and enabled state
		/// that are shared by icon items. ToolTip and IsEnabled are the FrameworkContentElement
		/// properties. source must implement IRibbonIconBaseItemViewModel, or the cast for the
		/// template key throws InvalidCastException.
		/// </summary>
		private static void CreateRibbonIconItemBaseBindings(DependencyObject target, object source)
		{
			var binding = new Binding("Caption") { Source = source };
			BindingOperations.SetBinding(target, BarItem.ContentProperty, binding);
			binding = new Binding("Glyph") { Source = source };
			BindingOperations.SetBinding(target, BarItem.GlyphProperty, binding);
			binding = new Binding("LargeGlyph") { Source = source };
			BindingOperations.SetBinding(target, BarItem.LargeGlyphProperty, binding);
			binding = new Binding("RibbonStyle") { Source = source };
			BindingOperations.SetBinding(target, BarItem.RibbonStyleProperty, binding);
			binding = new Binding("Tooltip") { Source = source };
			BindingOperations.SetBinding(target, FrameworkContentElement.ToolTipProperty, binding);
			binding = new Binding("IsVisible") { Source = source };
			BindingOperations.SetBinding(target, BarItem.IsVisibleProperty, binding);
			binding = new Binding("IsEnabled") { Source = source };
			BindingOperations.SetBinding(target, FrameworkContentElement.IsEnabledProperty, binding);

			// A content template is bound only when a key is set. The DataTemplate is looked up
			// once here and becomes a fixed binding source, so changing the key later does not
			// swap the template.
			if (!string.IsNullOrEmpty(((IRibbonIconBaseItemViewModel) source).ContentTemplateResourceKey))
			{
				binding = new Binding { Source = ResourceHelper.GetResource<DataTemplate>(((IRibbonIconBaseItemViewModel) source).ContentTemplateResourceKey) };
				BindingOperations.SetBinding(target, BarItem.ContentTemplateProperty, binding);
			}
		}

		/// <summary>
		/// The first matching check wins. If a view model implements several of these interfaces,
		/// gallery is tested before split button, and check item before plain button, which decides
		/// the control type.
		/// </summary>
		private static IBarItem CreateRibbonBarItemFromViewModel(IRibbonBaseItemViewModel viewModel)
		{
			if (viewModel is IRibbonGalleryViewModel)
			{
				return CreateGalleryFromViewModel((IRibbonGalleryViewModel) viewModel);
			}

			if (viewModel is IRibbonSplitButtonViewModel)
			{
				return CreateBarSplitButtonItemFromViewModel((IRibbonSplitButtonViewModel) viewModel);
			}

			if (viewModel is IRibbonCheckItemViewModel)
			{
				return CreateBarCheckItemFromViewModel((IRibbonCheckItemViewModel) viewModel);
			}

			if (viewModel is IRibbonButtonViewModel)
			{
				return CreateBarButtonItemFromViewModel((IRibbonButtonViewModel) viewModel);
			}

			if (viewModel is IRibbonSeparatorViewModel)
			{
				return CreateBarItemSeparatorFromViewModel((IRibbonSeparatorViewModel) viewModel);
			}

			if (viewModel is IRibbonSubViewModel)
			{
				return CreateBarSubFromViewModel((IRibbonSubViewModel) viewModel);
			}

			// Unknown view model types produce no control and return null.
			return null;
		}

		private static GalleryItem CreateGalleryItemFromViewModel(this IRibbonGalleryItemViewModel itemViewModel)
		{
			// The name is the view model's UniqueName with a leading underscore, so "Copy" gives
			// "_Copy".
			var result = new GalleryItem { Name = "_" + itemViewModel.UniqueName };

			var binding = new Binding { Source = itemViewModel };
			result.SetBinding(FrameworkElement.DataContextProperty, binding);

			binding = new Binding("Caption") { Source = itemViewModel };
			result.SetBinding(GalleryItem.CaptionProperty, binding);
			binding = new Binding("Glyph") { Source = itemViewModel };
			result.SetBinding(GalleryItem.GlyphProperty, binding);
			binding = new Binding("Command") { Source = itemViewModel };
			result.SetBinding(GalleryItem.CommandProperty, binding);

			binding = new Binding("IsVisible") { Source = itemViewModel };
			result.SetBinding(GalleryItem.IsVisibleProperty, binding);
			binding = new Binding("IsEnabled") { Source = itemViewModel };
			result.SetBinding(FrameworkContentElement.IsEnabledProperty, binding);

			return result;
		}

		/// <summary>
		/// Children is enumerated without a null check and each child is cast to
		/// IRibbonGalleryItemViewModel. It must therefore be non-null and hold only gallery items,
		/// or the call throws.
		/// </summary>
		private static GalleryItemGroup CreateGalleryItemGroupFromViewModel(this IRibbonGalleryItemGroupViewModel itemGroupViewModel)
		{
			var result = new GalleryItemGroup { Name = "_" + itemGroupViewModel.UniqueName };

			var binding = new Binding { Source = itemGroupViewModel };
			result.SetBinding(FrameworkContentElement.DataContextProperty, binding);
			binding = new Binding("Caption") { Source = itemGroupViewModel };
			result.SetBinding(GalleryItemGroup.CaptionProperty, binding);
			binding = new Binding("IsVisible") { Source = itemGroupViewModel };
			result.SetBinding(GalleryItemGroup.IsVisibleProperty, binding);
			binding = new Binding("IsEnabled") { Source = itemGroupViewModel };
			result.SetBinding(FrameworkContentElement.IsEnabledProperty, binding);

			foreach (IRibbonBaseItemViewModel child in itemGroupViewModel.Children)
			{
				result.Items.Add(CreateGalleryItemFromViewModel((IRibbonGalleryItemViewModel) child));
			}

			return result;
		}

		/// <summary>
		/// A gallery is shown as a BarSplitButtonItem with ActAsDropDown set, and its popup holds
		/// the gallery. No Command is bound on this button, unlike on split buttons.
		/// </summary>
		private static BarSplitButtonItem CreateGalleryFromViewModel(this IRibbonGalleryViewModel viewModel)
		{
			var remoteButton = new BarSplitButtonItem { ActAsDropDown = true, Name = "_" + viewModel.UniqueName };
			var binding = new Binding { Source = viewModel };
			remoteButton.SetBinding(FrameworkContentElement.DataContextProperty, binding);
			CreateRibbonIconItemBaseBindings(remoteButton, viewModel);

			// Without children, no popup is attached and the button has nothing to drop down. Each
			// child must be an IRibbonGalleryItemGroupViewModel, because of the cast below.
			if (viewModel.Children.Any())
			{
				// One column, no filter and left-aligned item descriptions. AutoHideGallery hides
				// the gallery when it has no visible items.
				var defaultGallery = new Gallery { AllowFilter = false, AutoHideGallery = true, ColCount = 1, ItemDescriptionHorizontalAlignment = HorizontalAlignment.Left };

				foreach (IRibbonBaseItemViewModel child in viewModel.Children)
				{
					defaultGallery.Groups.Add(CreateGalleryItemGroupFromViewModel((IRibbonGalleryItemGroupViewModel) child));
				}

				var galleryControl = new GalleryControl { Gallery = defaultGallery };
				// CloseOnClick closes the popup after an item is clicked, so a gallery command
				// runs with the popup already dismissed.
				var popup = new PopupControlContainer { CloseOnClick = true, Content = galleryControl };

				remoteButton.PopupControl = popup;
			}

			return remoteButton;
		}

		/// <summary>
		/// The main part of the split button runs the bound Command. Children go through the
		/// dispatcher into a PopupMenu, so they can be buttons, check items, separators, sub items
		/// or further split buttons. The result is returned as BarButtonItem, the base type of
		/// BarSplitButtonItem.
		/// </summary>
		public static BarButtonItem CreateBarSplitButtonItemFromViewModel(this IRibbonSplitButtonViewModel splitButtonViewModel)
		{
			var result = new BarSplitButtonItem { Name = "_" + splitButtonViewModel.UniqueName };

			var binding = new Binding { Source = splitButtonViewModel };
			result.SetBinding(FrameworkContentElement.DataContextProperty, binding);
			CreateRibbonIconItemBaseBindings(result, splitButtonViewModel);
			binding = new Binding("Command") { Source = splitButtonViewModel };
			result.SetBinding(BarItem.CommandProperty, binding);

			// No popup menu is created when there are no children, leaving a split button without
			// a drop-down part.
			if (splitButtonViewModel.Children.Any())
			{
				var popupMenu = new PopupMenu();

				foreach (IRibbonBaseItemViewModel child in splitButtonViewModel.Children)
				{
					popupMenu.Items.Add(CreateRibbonBarItemFromViewModel(child));
				}

				result.PopupControl = popupMenu;
			}

			return result;
		}

		/// <summary>
		/// Plain button: shared icon bindings plus the Command binding, with no children.
		/// </summary>
		public static BarButtonItem CreateBarButtonItemFromViewModel(this IRibbonButtonViewModel buttonViewModel)
		{
			var result = new BarButtonItem { Name = "_" + buttonViewModel.UniqueName };

			var binding = new Binding { Source = buttonViewModel };
			result.SetBinding(FrameworkContentElement.DataContextProperty, binding);
			CreateRibbonIconItemBaseBindings(result, buttonViewModel);
			binding = new Binding("Command") { Source = buttonViewModel };
			result.SetBinding(BarItem.CommandProperty, binding);

			return result;
		}

		/// <summary>
		/// Like a plain button, with IsChecked bound as well. The BarCheckItem is returned through
		/// its BarButtonItem base type.
		/// </summary>
		public static BarButtonItem CreateBarCheckItemFromViewModel(this IRibbonCheckItemViewModel checkItemViewModel)
		{
			var result = new BarCheckItem { Name = "_" + checkItemViewModel.UniqueName };

			var binding = new Binding { Source = checkItemViewModel };
			result.SetBinding(FrameworkContentElement.DataContextProperty, binding);
			CreateRibbonIconItemBaseBindings(result, checkItemViewModel);
			binding = new Binding("Command") { Source = checkItemViewModel };
			result.SetBinding(BarItem.CommandProperty, binding);
			binding = new Binding("IsChecked") { Source = checkItemViewModel };
			result.SetBinding(BarCheckItem.IsCheckedProperty, binding);

			return result;
		}

		/// <summary>
		/// A sub item has no Command and only opens its child list. Children is used without an Any
		/// or null check, so an empty collection gives an empty submenu and null throws.
		/// </summary>
		public static BarSubItem CreateBarSubFromViewModel(this IRibbonSubViewModel subItemViewModel)
		{
			var result = new BarSubItem { Name = "_" + subItemViewModel.UniqueName };

			var binding = new Binding { Source = subItemViewModel };
			result.SetBinding(FrameworkContentElement.DataContextProperty, binding);
			CreateRibbonIconItemBaseBindings(result, subItemViewModel);

			foreach (IRibbonBaseItemViewModel child in subItemViewModel.Children)
			{
				result.Items.Add(CreateRibbonBarItemFromViewModel(child));
			}

			return result;
		}

		/// <summary>
		/// Separators get no Name and no icon bindings, only DataContext, visibility and enabled
		/// state.
		/// </summary>
		public static BarItemSeparator CreateBarItemSeparatorFromViewModel(this IRibbonSeparatorViewModel separatorViewModel)
		{
			var result = new BarItemSeparator();

			var binding = new Binding { Source = separatorViewModel };
			result.SetBinding(FrameworkContentElement.DataContextProperty, binding);
			binding = new Binding("IsVisible") { Source = separatorViewModel };
			result.SetBinding(BarItem.IsVisibleProperty, binding);
			binding = new Binding("IsEnabled") { Source = separatorViewModel };
			result.SetBinding(FrameworkContentElement.IsEnabledProperty, binding);

			return result;
		}
	}
}
