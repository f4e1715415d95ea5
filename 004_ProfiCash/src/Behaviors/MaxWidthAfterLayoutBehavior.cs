/*
 * Freezes a framework element at the width it was first laid out with, by copying ActualWidth into
 * both Width and MaxWidth when the element loads.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;

namespace ProfiCash.Behaviors
{
    public class MaxWidthAfterLayoutBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }

        void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // If Loaded fires again, for example when the element is re-added to the tree, the
            // width is frozen again at the current ActualWidth.
            AssociatedObject.Width = AssociatedObject.ActualWidth;
            AssociatedObject.MaxWidth = AssociatedObject.ActualWidth;
        }
    }
}
