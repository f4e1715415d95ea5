/*
 * Clears the application status message as soon as the user presses any key or mouse button inside
 * the element this behavior is attached to.
 */
using Microsoft.Xaml.Behaviors;
using ProfiCash.Helpers;
using System.Windows;
using System.Windows.Input;

namespace ProfiCash.Behaviors
{
    public class ClearSystemMessageBehavior : Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // The preview (tunneling) events reach this element before its children handle the
            // input, so the message is cleared even when a child marks the event handled.
            AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
            AssociatedObject.PreviewMouseDown += AssociatedObject_PreviewMouseDown;
        }
        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
            AssociatedObject.PreviewMouseDown -= AssociatedObject_PreviewMouseDown;
        }

        void AssociatedObject_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSystemMessage();
        }

        void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ClearSystemMessage();
        }

        void ClearSystemMessage()
        {
            StatusHelper.Clear();
        }
    }
}
