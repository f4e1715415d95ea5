/*
 * Keeps a DevExpress DockLayoutManager and its dashboard view model in step: the manager's
 * arrangement is serialized into the view model's Layout string and rebuilt from it. On Loaded the
 * restore waits until the view model reports it is initialized, then StartLayoutRestore picks one
 * of three paths: build the default layout, apply the saved layout, or save the current one as the
 * first baseline. It then subscribes to further item additions and reset requests and fades the
 * control in. Size changes and dock operations write the layout back through SaveLayout, and the
 * shared layoutLocked flag blocks those writes while RestoreLayout runs. Closing a panel removes
 * its item from the view model rather than parking it in a closed-panels bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using Microsoft.Xaml.Behaviors;
using ProfiCash.Common;
using ProfiCash.Converters;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using Orientation = System.Windows.Controls.Orientation;

namespace ProfiCash.Behaviors
{
    public class DashboardDockLayoutManagerBehavior : Behavior<DockLayoutManager>
    {
        /// <summary>
        /// Set for the whole of RestoreLayout so that size changes and dock operations raised while
        /// groups are rebuilt or deserialized do not overwrite the saved Layout half way through.
        /// </summary>
        private bool layoutLocked = false;
        /// <summary>
        /// Cached AssociatedObject. Every handler reads DataContext from it at call time, so a view
        /// model swapped after attach is still picked up.
        /// </summary>
        DockLayoutManager dockLayoutManager;
        
        private Common.Logger log = Common.Logger.Get<DashboardDockLayoutManagerBehavior>();

        protected override void OnAttached()
        {
            base.OnAttached();

            dockLayoutManager = AssociatedObject;

            dockLayoutManager.Loaded += DockLayoutManager_Loaded;
            dockLayoutManager.DockOperationCompleted += DockLayoutManager_DockOperationCompleted;
            dockLayoutManager.LayoutItemSizeChanged += DockLayoutManager_LayoutItemSizeChanged;
            dockLayoutManager.ShowingDockHints += DockLayoutManager_ShowingDockHints;
            dockLayoutManager.DockItemClosing += DockLayoutManager_DockItemClosing;
            dockLayoutManager.DockItemClosed += DockLayoutManager_DockItemClosed;
            dockLayoutManager.ShowingMenu += DockLayoutManager_ShowingMenu;
            // Closed panels are removed from the view model by the closing handlers, so no bar of
            // closed panels is ever offered.
            dockLayoutManager.ClosedPanelsBarVisibility = ClosedPanelsBarVisibility.Never;

            // With RemoveOldPanels off, applying a saved layout keeps panels that already exist in
            // the manager but are absent from the serialized string, instead of dropping them.
            RestoreLayoutOptions.SetRemoveOldPanels(dockLayoutManager, false);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            // Hides the control once the behavior is removed; FadeIn is the only code here that
            // raises Opacity again.
            dockLayoutManager.Opacity = 0;
            dockLayoutManager.Loaded -= DockLayoutManager_Loaded;
            dockLayoutManager.DockOperationCompleted -= DockLayoutManager_DockOperationCompleted;
            dockLayoutManager.LayoutItemSizeChanged -= DockLayoutManager_LayoutItemSizeChanged;
            dockLayoutManager.ShowingDockHints -= DockLayoutManager_ShowingDockHints;
            dockLayoutManager.DockItemClosing -= DockLayoutManager_DockItemClosing;
            dockLayoutManager.DockItemClosed -= DockLayoutManager_DockItemClosed;
            dockLayoutManager.ShowingMenu -= DockLayoutManager_ShowingMenu;
        }

        /// <summary>
        /// Removes three built-in menu elements by name so the auto-hide, dockable and floating
        /// commands can't be chosen. It then appends bar items converted from the dashboard's
        /// ContextMenuViewModels, which are added only when DataContext is an IDashboardViewModel.
        /// </summary>
        private void DockLayoutManager_ShowingMenu(object sender, ShowingMenuEventArgs e)
        {
            e.ActionList.Add(new RemoveAction { ElementName = "MenuItemAutoHide" });
            e.ActionList.Add(new RemoveAction { ElementName = "MenuItemDockable" });
            e.ActionList.Add(new RemoveAction { ElementName = "MenuItemFloating" });

            var dashboardDataContext = dockLayoutManager.DataContext as IDashboardViewModel;

            if (dashboardDataContext != null)
            {
                // The converter is invoked directly with a null parameter and the current culture,
                // and its result is cast straight to IEnumerable<BarItem>.
                var menu = (IEnumerable<BarItem>)new ContextMenuViewModelToContextMenuConverter().Convert(dashboardDataContext.ContextMenuViewModels, typeof(IEnumerable<BarItem>), null, System.Globalization.CultureInfo.CurrentCulture);
                menu.ForEach(x => e.ActionList.Add(x));
            }
        }

        /// <summary>
        /// Takes over the close for panels whose DataContext is an ILoadDataViewModel: the dock
        /// manager's own close is cancelled, loading is aborted, and the item is removed from the
        /// dashboard view model. Any other panel closes normally and is handled by
        /// DockLayoutManager_DockItemClosed.
        /// </summary>
        private async void DockLayoutManager_DockItemClosing(object sender, ItemCancelEventArgs e)
        {
            var dashboardViewModel = dockLayoutManager.DataContext as IDashboardViewModel;
            var dashboardItemViewModel = e.Item.DataContext as ILoadDataViewModel;

            if (dashboardItemViewModel != null)
            {
                // Must be set before the await. This async void handler hands control back to the
                // event raiser at its first await, and Cancel is read at that point.
                e.Cancel = true;

                await dashboardItemViewModel.AbortLoading();

                // The abort can finish after the window has started tearing down. In that case the
                // panel and view model are left untouched.
                if (!dockLayoutManager.IsDisposing)
                {
                    // The panel is detached from its view model before the view model is told it
                    // is closed and removed.
                    e.Item.DataContext = null;

                    if (dashboardItemViewModel is IDashboardItemViewModel)
                    {
                        IDashboardItemViewModel viewModel = (IDashboardItemViewModel)dashboardItemViewModel;
                        viewModel.OnClosed();
                        dashboardViewModel.RemoveItem(viewModel);
                    }
                    else
                    {
                        // For an ILoadDataViewModel that is not a dashboard item, the close stays
                        // cancelled and the panel's DataContext is already cleared. Only a warning
                        // is logged.
                        log.Warn("Tried to close dashboard item that is of wrong type (" + dashboardItemViewModel.GetType().FullName + ")!");
                    }
                }
            }
        }

        /// <summary>
        /// Runs for closes that the closing handler did not cancel. It does nothing while disposing
        /// or when either view model is missing, and otherwise clears the panel's DataContext,
        /// notifies the item and removes it from the dashboard.
        /// </summary>
        private void DockLayoutManager_DockItemClosed(object sender, DockItemClosedEventArgs e)
        {
            var dashboardItemViewModel = e.Item.DataContext as IDashboardItemViewModel;
            var dashboardViewModel = dockLayoutManager.DataContext as IDashboardViewModel;

            if (dockLayoutManager.IsDisposing || dashboardViewModel == null || dashboardItemViewModel == null)
            {
                return;
            }

            e.Item.DataContext = null;
            dashboardItemViewModel.OnClosed();
            dashboardViewModel.RemoveItem(dashboardItemViewModel);
        }

        private void DockLayoutManager_ShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            // Only the centre drop target is disabled, so a dragged panel can still be docked
            // against the sides of a target.
            e.Disable(DockHint.Center);
        }

        /// <summary>
        /// Restore needs the view model's items to exist. It runs immediately when IsInitialized is
        /// already true, and otherwise from DashboardViewModel_Initialized.
        /// </summary>
        private void DockLayoutManager_Loaded(object sender, RoutedEventArgs e)
        {
            log.Debug("Entering DashboardDockLayoutManager_Loaded event handler...");

            var viewModel = dockLayoutManager.DataContext as IDashboardViewModel;

            if (viewModel == null)
            {
                log.Warn("No DataContext for DashboardDockLayoutManager in Loaded event");
                return;
            }

            // Register for Initialized event to ensure dashboard items are loaded before restoring layout
            log.Info("Registering for dashboard initialized event.");
            viewModel.Initialized += DashboardViewModel_Initialized;

            // If dashboard is already initialized, restore layout immediately
            if (viewModel.IsInitialized)
            {
                log.Info("DashboardDockLayoutManager loaded - dashboard already initialized.");
                StartLayoutRestore();
            }
            else
            {
                log.Info("Dashboard not yet initialized - waiting for Initialized event to restore layout.");
            }
        }

        private void DashboardViewModel_Initialized(object sender, EventArgs e)
        {
            log.Debug("Entering DashboardDockLayoutManager_Initialized event handler...");

            var viewModel = dockLayoutManager.DataContext as IDashboardViewModel;

            if (viewModel == null)
            {
                log.Warn("No DataContext for DashboardDockLayoutManager in Initialized event");
                return;
            }

            // Unregister from Initialized event to prevent multiple layouts to be added
            viewModel.Initialized -= DashboardViewModel_Initialized;

            // Now that ViewModel is initialized (and dashboard items loaded), start layout restore
            StartLayoutRestore();
        }

        /// <summary>
        /// Branch order matters: ForceLayoutReset wins over any saved layout, and an empty item
        /// list forces the default even if a Layout string exists. Example: ForceLayoutReset false,
        /// three items and an empty Layout falls through to SaveLayout, which stores the current
        /// arrangement as the first saved layout. Each call also subscribes ItemAdded and
        /// LayoutReset.
        /// </summary>
        private void StartLayoutRestore()
        {
            log.Info("Starting to restore dashboard layout...");

            var viewModel = dockLayoutManager.DataContext as IDashboardViewModel;

            if (viewModel == null)
            {
                log.Warn("DataContext of DockLayoutManager is null!");
                return;
            }

            // Register for ItemAdded event 
            viewModel.ItemAdded += DashboardViewModel_ItemAdded;
            
            // Register for LayoutReset event 
            viewModel.LayoutReset += DashboardViewModel_LayoutReset;

            if (viewModel.ForceLayoutReset)
            {
                // If user wants to reset we do a reset
                log.Info("Dock layout manager loaded and layout reset was reqested. Restoring default layout.");
                RestoreLayout(restoreDefault: true);
            }
            else if (!viewModel.ItemViewModels.Any())
            {
                // If user did not reset but there is no item we reset to default too
                log.Info("Dock layout manager loaded, but item view models for dashboard are empty. Restoring default layout.");
                RestoreLayout(restoreDefault: true);
            }
            else if (!string.IsNullOrEmpty(viewModel.Layout))
            {
                // If there is serialized layout, restore it
                log.Info("Dock layout manager loaded and item view models for dashboard present. Restoring saved layout.");
                RestoreLayout();
            }
            else
            {
                // If nothing worked so far we must be at the initial startup and need to save the layout
                log.Info("Dock layout manager loaded and item view models for dashboard present, but no saved layout available. Saving layout.");
                SaveLayout();
            }

            log.Info("Finished restoring dashboard layout");

            //Do this after the items are ready (Control might show alls items otherwise)
            FadeIn();
        }

        /// <summary>
        /// Every added item rewrites Layout so the new panel's position is kept. During a default
        /// restore the call returns early because layoutLocked is set.
        /// </summary>
        private void DashboardViewModel_ItemAdded(object sender, EventArgs e)
        {
            SaveLayout();
        }

        /// <summary>
        /// A reset requested by the view model discards the saved arrangement and rebuilds the
        /// default groups and items.
        /// </summary>
        private void DashboardViewModel_LayoutReset(object sender, EventArgs e)
        {
            RestoreLayout(restoreDefault: true);
        }

  

        /// <summary>
        /// Default path: the view model is marked uninitialized and its items and the old root are
        /// cleared. A fixed tree is then built, with horizontal Root holding vertical
        /// LayoutGroupLeft (horizontal Top, Client and Bottom groups) and vertical
        /// LayoutGroupRight. AddDefaultItems fills it and the result is stored in Layout. Saved
        /// path: Layout is applied, and any exception falls back to the default path by calling
        /// this method again.
        /// </summary>
        private void RestoreLayout(bool restoreDefault = false)
        {
            log.Debug("BEGIN Restoring dashboard layout.");

            // Ensures no one is writing back to the saved Layout
            layoutLocked = true;

            var dashboardViewModel = dockLayoutManager.DataContext as IDashboardViewModel;

            if (dashboardViewModel == null)
            {
                return;
            }
            if (restoreDefault)
            {
                // IsInitialized stays false while groups and items are rebuilt and becomes true
                // only after the new default layout has been stored.
                dashboardViewModel.IsInitialized = false;

                dashboardViewModel.ItemViewModels.Clear();

                // Null-conditional calls allow a manager that has no root yet; the root's items
                // are cleared before the root itself.
                dockLayoutManager.LayoutRoot?.Items?.Clear();
                dockLayoutManager.LayoutRoot?.Clear();

                // With DestroyOnClosingChildren set, a group is removed once all its children are
                // gone, so emptied regions do not remain as blank space.
                dockLayoutManager.LayoutRoot = new LayoutGroup
                {
                    Name = "Root",
                    Orientation = Orientation.Horizontal,
                    DestroyOnClosingChildren = true
                };

                var layoutGroupLeft = new LayoutGroup
                {
                    Name = "LayoutGroupLeft",
                    Orientation = Orientation.Vertical,
                    DestroyOnClosingChildren = true
                };

                dockLayoutManager.LayoutRoot.Items.Add(layoutGroupLeft);
                layoutGroupLeft.Items.Add(new LayoutGroup { Name = "LayoutGroupTop", Orientation = Orientation.Horizontal, DestroyOnClosingChildren = true });
                layoutGroupLeft.Items.Add(new LayoutGroup { Name = "LayoutGroupClient", Orientation = Orientation.Horizontal, DestroyOnClosingChildren = true });
                layoutGroupLeft.Items.Add(new LayoutGroup { Name = "LayoutGroupBottom", Orientation = Orientation.Horizontal, DestroyOnClosingChildren = true });

                dockLayoutManager.LayoutRoot.Items.Add(new LayoutGroup { Name = "LayoutGroupRight", Orientation = Orientation.Vertical, DestroyOnClosingChildren = true });

                dashboardViewModel.AddDefaultItems();

                // Written directly rather than through SaveLayout, which would return at once
                // because layoutLocked is still true here.
                dashboardViewModel.Layout = dockLayoutManager.GetCurrentLayout();

                dashboardViewModel.IsInitialized = true;
            }
            else if (!string.IsNullOrEmpty(dashboardViewModel.Layout))
            {
                try
                {
                    string layout = dashboardViewModel.Layout;
                    dockLayoutManager.SetCurrentLayout(layout);
                }
                catch (Exception ex)
                {
                    log.Error($"Error while trying to restore dashboard layout.", ex);
                    // The recursive call takes the default branch. It clears layoutLocked at its
                    // own end, and the outer call then clears it again.
                    RestoreLayout(restoreDefault: true);
                }
            }

            // Applied after every completed restore, whether default, saved or fallen back from a
            // failed restore.
            dockLayoutManager.AllowDocumentSelector = false;
            layoutLocked = false;

            log.Debug("END Restoring dashboard layout.");
        }

        /// <summary>
        /// Each call builds a new storyboard that animates Opacity from 0 to 1 over 500 ms. Because
        /// From is 0, an already visible control briefly drops to invisible first.
        /// </summary>
        private void FadeIn()
        {
            DoubleAnimation fadeInAnimation = new DoubleAnimation
            {
                From = 0,
                To = 1,
                Duration = TimeSpan.FromMilliseconds(500)
            };

            Storyboard.SetTarget(fadeInAnimation, dockLayoutManager);
            Storyboard.SetTargetProperty(fadeInAnimation, new PropertyPath(UIElement.OpacityProperty));

            Storyboard storyBoard = new Storyboard();
            storyBoard.Children.Add(fadeInAnimation);

            storyBoard.Begin();
        }

        /// <summary>
        /// Every resize rewrites the whole serialized layout, so Layout always reflects the latest
        /// sizes.
        /// </summary>
        private void DockLayoutManager_LayoutItemSizeChanged(object sender, LayoutItemSizeChangedEventArgs e)
        {
            SaveLayout();
        }

        /// <summary>
        /// Moves and docks made by the user are persisted as soon as each operation completes.
        /// </summary>
        private void DockLayoutManager_DockOperationCompleted(object sender, DockOperationCompletedEventArgs e)
        {
            SaveLayout();
        }

        /// <summary>
        /// Returns without writing while a restore holds layoutLocked, while the manager is
        /// disposing, or when no dashboard view model is present. A serialization error is logged
        /// and the previous Layout value is kept.
        /// </summary>
        private void SaveLayout()
        {
            if (layoutLocked || dockLayoutManager.IsDisposing)
            {
                return;
            }

            var dashboardViewModel = dockLayoutManager.DataContext as IDashboardViewModel;

            if (dashboardViewModel == null)
            {
                return;
            }

            try
            {
                dashboardViewModel.Layout = dockLayoutManager.GetCurrentLayout();
            }
            catch (Exception ex)
            {
                log.Error($"Error while trying to save dashboard layout.", ex);
            }
        }
    }
}
