/*
 * Navigates the attached WebBrowser to the Url property. This happens in OnAttached when a value
 * is already present, and from the change callback for later values. A change made before
 * attaching finds no AssociatedObject and is picked up by OnAttached instead. Null or empty values
 * are ignored, so the browser stays on its current page.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace ProfiCash.Behaviors
{
    public class WebBrowserBehavior : Behavior<WebBrowser>
    {
        public static readonly DependencyProperty UrlProperty =
            DependencyProperty.Register(
            nameof(Url), typeof(string), typeof(WebBrowserBehavior),
            new FrameworkPropertyMetadata(OnUrlChanged));

        public string Url
        {
            get { return (string)GetValue(UrlProperty); }
            set { SetValue(UrlProperty, value); }
        }

        private static void OnUrlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty((string)e.NewValue))
                return;

            WebBrowserBehavior sbeh = (WebBrowserBehavior)d;
            WebBrowser wb = sbeh.AssociatedObject;
            wb?.Navigate((string)e.NewValue);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            if (!string.IsNullOrEmpty(Url))
                AssociatedObject.Navigate(Url);
        }
    }
}
