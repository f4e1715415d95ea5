/*
 * Keeps a DevExpress dock layout in step with the main window view model and stores it in the
 * application settings. On load it captures the starting layout as a default, hooks the main
 * window view model's events and restores the saved layout once the initial docking view models
 * exist. Dock operations, item resizes and newly added view models save the layout unless the
 * layoutLocked flag is set by a restore or reset. Closing a panel asks its view model for
 * confirmation and then removes the view model, and the serializer hook keeps some panels out of
 * the saved string.
 */
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using Microsoft.Xaml.Behaviors;
using ProfiCash.Common;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Properties;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ProfiCash.Behaviors
{
    public class LayoutManagerBehavior : Behavior<DockLayoutManager>
    {
        Logger log = Logger.Get<LayoutManagerBehavior>();

        /// <summary>
        /// While true, SaveLayout does nothing, so changes caused by applying a stored or default
        /// layout are not written back to the settings.
        /// </summary>
        private bool layoutLocked = false;

        private DockLayoutManager dockLayoutManager;

        protected override void OnAttached()
        {
            base.OnAttached();

            dockLayoutManager = AssociatedObject;

            dockLayoutManager.Loaded += DockLayoutManager_Loaded;
            dockLayoutManager.DockOperationCompleted += DockLayoutManager_DockOperationCompleted;
            dockLayoutManager.LayoutItemSizeChanged += DockLayoutManager_LayoutItemSizeChanged;
            dockLayoutManager.DockItemClosing += DockLayoutManager_DockItemClosing;
            dockLayoutManager.DockItemClosed += DockLayoutManager_DockItemClosed;

            dockLayoutManager.ClosedPanelsBarVisibility = ClosedPanelsBarVisibility.Never;

            // Registers the filter that decides which layout items go into the string that
            // GetCurrentLayout produces.
            DXSerializer.AddShouldSerializeCollectionItemHandler(dockLayoutManager, OnShouldSerializeCollectionItemEvent);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            dockLayoutManager.Loaded -= DockLayoutManager_Loaded;
            dockLayoutManager.DockOperationCompleted -= DockLayoutManager_DockOperationCompleted;
            dockLayoutManager.LayoutItemSizeChanged -= DockLayoutManager_LayoutItemSizeChanged;
            dockLayoutManager.DockItemClosed -= DockLayoutManager_DockItemClosed;
            dockLayoutManager.DockItemClosing -= DockLayoutManager_DockItemClosing;

            DXSerializer.RemoveShouldSerializeCollectionItemHandler(dockLayoutManager, OnShouldSerializeCollectionItemEvent);
        }

        private async void DockLayoutManager_DockItemClosing(object sender, ItemCancelEventArgs e)
        {
            var viewModel = e.Item.DataContext as IDockingViewModel;

            if (viewModel != null)
            {
                // A view model that refuses confirmation cancels the close, and the block below is
                // then skipped.
                e.Cancel = !viewModel.ConfirmClose();
            }

            if (viewModel is ILoadDataViewModel loadDataViewModel && !e.Cancel)
            {
                // The closing event reads e.Cancel when this async void handler returns at its
                // first await, so for view models that load data the close is cancelled here and
                // the panel goes away later, when RemoveViewModel runs after AbortLoading
                // finishes.
                e.Cancel = true;

                await loadDataViewModel.AbortLoading();

                IoC.Get<IMainWindowViewModel>().RemoveViewModel(viewModel);
            }
        }

        private void DockLayoutManager_DockItemClosed(object sender, DockItemClosedEventArgs e)
        {
            var dockingViewModel = e.Item.DataContext as IDockingViewModel;
            var mainWindowViewModel = dockLayoutManager?.DataContext as IMainWindowViewModel;

            // Items that are not docking view models, or a layout manager without a main window
            // view model, leave nothing to remove.
            if(mainWindowViewModel == null || dockingViewModel == null)
            {
                return;
            }

            mainWindowViewModel.RemoveViewModel(dockingViewModel);
        }

        private void DockLayoutManager_Loaded(object sender, RoutedEventArgs e)
        {
            // Captured before any saved layout is applied, so it holds the layout defined in the
            // view and is the reset target when previous docking view models unload.
            defaultLayout = dockLayoutManager.GetCurrentLayout();

            if(!(dockLayoutManager.DataContext is IMainWindowViewModel mainWindowViewModel))
            {
                return;
            }

            mainWindowViewModel.DockingViewModelAdded += MainWindowViewModel_ItemAdded;
            mainWindowViewModel.PreviousDockingViewModelsUnloading += MainWindowViewModel_PreviousDockingViewModelsUnloading;

            log.Info("Registering for InitialDockingViewModelsLoaded event");
            mainWindowViewModel.InitialDockingViewModelsLoaded += MainWindowViewModel_InitialDockingViewModelsLoaded;

            // The initial load may already have happened before the subscription above, so the
            // flag is checked and the layout restored at once.
            if (mainWindowViewModel.DockingViewModelsLoaded)
            {
                log.Info("Initial docking view models are already loaded. Restoring layout.");

                RestoreLayout();
            }
        }

        string defaultLayout;
        private void MainWindowViewModel_PreviousDockingViewModelsUnloading(object sender, EventArgs e)
        {
            // The lock stays set after the reset and is cleared only when RestoreLayout finishes,
            // so nothing is saved between unloading old view models and restoring for new ones.
            layoutLocked = true;

            dockLayoutManager.SetCurrentLayout(defaultLayout);
        }

        private void MainWindowViewModel_InitialDockingViewModelsLoaded(object sender, EventArgs e)
        {
            RestoreLayout();
        }

        private void MainWindowViewModel_ItemAdded(object sender, EventArgs e)
        {
            SaveLayout();
        }

        private void RestoreLayout()
        {
            log.Debug("BEGIN Restoring main window layout.");

            // Locked for the whole restore, including the empty-setting case, so size and dock
            // events raised by SetCurrentLayout do not save a half-applied layout.
            layoutLocked = true;

            if (!string.IsNullOrEmpty(Settings.Default.MainWindowLayout))
            {
                try
                {
                    // Records each item's parent before the saved layout is applied; a panel the
                    // stored layout leaves closed but that had a parent group before is restored
                    // and put back into that group.
                    Dictionary<BaseLayoutItem, LayoutGroup> previousParents = new Dictionary<BaseLayoutItem, LayoutGroup>();

                    foreach (var child in dockLayoutManager.GetItems())
                    {
                        previousParents.Add(child, child.Parent);
                    }

                    dockLayoutManager.SetCurrentLayout(Settings.Default.MainWindowLayout);

                    // Copies ClosedPanels first so the loop does not enumerate the collection that
                    // Restore and Items.Add act on.
                    foreach(var child in new List<LayoutPanel>(dockLayoutManager.ClosedPanels))
                    {
                        if(previousParents.ContainsKey(child))
                        {
                            var previousParent = previousParents[child];

                            if(previousParent != null)
                            {
                                dockLayoutManager.DockController.Restore(child);
                                previousParent.Items.Add(child);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure leaves whatever part of the layout was already applied; the lock
                    // is still released below.
                    log.Error("Error while trying to restore dashboard layout.", e);
                }
            }

            layoutLocked = false;

            log.Debug("END Restoring main window layout.");
        }

        private void DockLayoutManager_LayoutItemSizeChanged(object sender, LayoutItemSizeChangedEventArgs e)
        {
            SaveLayout();
        }

        private void DockLayoutManager_DockOperationCompleted(object sender, DockOperationCompletedEventArgs e)
        {
            SaveLayout();
        }

        private void SaveLayout()
        {
            if (layoutLocked)
            {
                return;
            }

            // Errors are logged and swallowed, so a failing save never interrupts the docking
            // operation that triggered it.
            try
            {
                Settings.Default.MainWindowLayout = dockLayoutManager.GetCurrentLayout();
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                log.Error("Error while trying to save dashboard layout.", ex);
            }
        }        

        private void OnShouldSerializeCollectionItemEvent(object sender, XtraShouldSerailizeCollectionItemEventArgs e)
        {
            var item = e.Value as LayoutPanel;

            // Panels whose view model has IsPersistable false are left out of the saved layout.
            if (item?.DataContext is IDockingViewModel viewModel && !viewModel.IsPersistable)
            {
                e.ShouldSerailize = false;
            }

            // Floating groups are always excluded from the saved layout.
            if (e.Value is FloatGroup)
            {
                e.ShouldSerailize = false;
            }
        }
    }
}
