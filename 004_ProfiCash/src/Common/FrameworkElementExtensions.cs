using System.Windows;
using System.Windows.Media;

namespace ProfiCash.Common
{
    public static class FrameworkElementExtensions
    {
        /// <summary>
        /// The nearest visual parent of type T that has a data context, or null.
        /// </summary>
        public static T FindDataContextOfVisualParent<T>(this FrameworkElement element) where T : FrameworkElement
        {
            DependencyObject parent = VisualTreeHelper.GetParent(element);
            while (parent != null)
            {
                if (parent is T found && found.DataContext != null)
                {
                    return found;
                }
                parent = VisualTreeHelper.GetParent(parent);
            }
            return null;
        }
    }
}
