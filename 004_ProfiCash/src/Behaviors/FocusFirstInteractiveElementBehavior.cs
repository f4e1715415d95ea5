/*
 * Moves keyboard focus to the first usable editor, table view or button in a user control once
 * that control has loaded. The Loaded handler searches the visual tree depth-first, in child
 * order, and schedules the focus call on the dispatcher.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ProfiCash.Behaviors
{
    public class FocusFirstInteractiveElementBehavior : DevExpress.Mvvm.UI.Interactivity.Behavior<UserControl>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            base.OnDetaching();
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            var firstInteractiveElement = GetFirstInteractiveElement(AssociatedObject);
            if (firstInteractiveElement != null)
            {
                // The focus call is queued at Loaded priority rather than made directly, so it
                // runs after the current loading pass has finished.
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, 
                    new System.Action(delegate
                {
                    firstInteractiveElement.Focus();
                }));
            }
        }

        /// <summary>
        /// Depth-first, pre-order search. Each child is tested first, then its own subtree is
        /// searched, before the search moves on to the next sibling. Returns null when nothing
        /// qualifies.
        /// </summary>
        private UIElement GetFirstInteractiveElement(DependencyObject parent)
        {
            var childernCount = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < childernCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is DevExpress.Xpf.Editors.BaseEdit ||
                    child is DevExpress.Xpf.Grid.TableView ||
                    child is DevExpress.Xpf.Core.SimpleButton)
                {
                    var result = (UIElement)child;

                    // Read-only editors, disabled elements and elements that are not Visible are
                    // rejected. Table views and buttons only need to be enabled and visible.
                    // Collapsed and Hidden both fail the visibility test.
                    if((!(child is DevExpress.Xpf.Editors.BaseEdit) || !((DevExpress.Xpf.Editors.BaseEdit)result).IsReadOnly)
                        && result.IsEnabled && result.Visibility == System.Windows.Visibility.Visible)
                        return child as UIElement;
                }
                // A rejected candidate still has its children searched, so a usable element nested
                // inside a read-only editor can be returned.
                var foundedEl = GetFirstInteractiveElement(child);
                if (foundedEl != null)
                    return foundedEl;
            }
            return null;
        }
    }
}
