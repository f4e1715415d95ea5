/*
 * Keeps a FrameworkElement subscribed to ContentUpdated whenever its DataContext is an
 * IRefreshableViewModel, and on that event swaps the DataContext for the docking view model the
 * event carries.
 */
using Microsoft.Xaml.Behaviors;
using ProfiCash.Interfaces.ViewModels.Base;
using System.Windows;

namespace ProfiCash.Behaviors
{
    public class RefreshableBehavior: Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            var element = AssociatedObject;

            if (element != null)
            {
                if (element.DataContext is IRefreshableViewModel viewModel)
                {
                    viewModel.ContentUpdated += RefreshableViewModel_ContentUpdated;
                }

                // Moves the subscription when the DataContext changes, so only the current
                // refreshable view model is listened to.
                element.DataContextChanged += FrameworkElement_DataContextChanged;
            }
        }

        private void FrameworkElement_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is IRefreshableViewModel oldViewModel)
            {
                oldViewModel.ContentUpdated -= RefreshableViewModel_ContentUpdated;
            }

            if (e.NewValue is IRefreshableViewModel newViewModel)
            {
                newViewModel.ContentUpdated += RefreshableViewModel_ContentUpdated;
            }
        }

        private void RefreshableViewModel_ContentUpdated(object sender, IDockingViewModel dockingViewModel)
        {
            var element = AssociatedObject;

            // The swap happens only while the DataContext is still refreshable; setting it raises
            // DataContextChanged, which unsubscribes the old view model and subscribes the new one
            // if it is refreshable too.
            if(element.DataContext is IRefreshableViewModel)
            {
                element.DataContext = dockingViewModel;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            var element = AssociatedObject;

            element.DataContextChanged -= FrameworkElement_DataContextChanged;

            if(element.DataContext is IRefreshableViewModel viewModel)
            {
                viewModel.ContentUpdated -= RefreshableViewModel_ContentUpdated;
            }
        }
    }
}
