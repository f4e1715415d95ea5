/*
 * XAML markup extension that turns its Image path into an image source through the shared
 * ImageHelper instance.
 */
using System;
using System.Windows.Markup;

namespace ProfiCash.Helpers
{
    public class PCImage : MarkupExtension
    {
        public string Image { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return ImageHelper.Instance.GetImageSource(this.Image);
        }
    }
}
