/*
 * Loads an image from a path or URI for binding and freezes it. The "AdjustDPI" parameter makes it
 * re-encode the file at 96 DPI first, so WPF sizes the image by its pixel count. Any exception
 * ends in Binding.DoNothing, so the target keeps its previous image.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using ProfiCash.Common;

namespace ProfiCash.Converters
{
    public class UriToImageSourceConverter : IValueConverter
    {
        #region Private Static Constant/Read-only members

        private static readonly Logger Log = Logger.Get<UriToImageSourceConverter>();

        #endregion
        
        #region IValueConverter Members
        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                BitmapImage bitmapImage = null;

                // A null or malformed string makes the Uri constructor throw, and the outer catch
                // turns that into Binding.DoNothing.
                Uri imageUrl = new Uri(value as string, UriKind.RelativeOrAbsolute);
                if (parameter != null && parameter.ToString() == "AdjustDPI")
                {
                    // Adjust DPI
                    try
                    {
                        // Only local files can be used on this path. A missing file leaves
                        // bitmapImage null, so null is returned rather than DoNothing.
                        if (File.Exists(imageUrl.LocalPath))
                        {
                            // The resolution is set on the GDI+ bitmap, which is saved again in
                            // its own format to memory, and WPF decodes that copy. The file on
                            // disk is not changed.
                            using (var image = (Bitmap)Image.FromFile(imageUrl.LocalPath))
                            using (var ms = new MemoryStream())
                            {
                                image.SetResolution(96, 96);

                                image.Save(ms, image.RawFormat);
                                ms.Position = 0;

                                bitmapImage = new BitmapImage();
                                bitmapImage.BeginInit();
                                bitmapImage.StreamSource = ms;
                                // OnLoad makes EndInit read the whole stream, so the image stays
                                // usable after the using block disposes the stream.
                                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                bitmapImage.EndInit();
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        Log.Error("Error while trying to adjust DPI of an image:\n" +
                                  $"ImagePath={imageUrl.LocalPath}\n", ex);
                        // The error is logged and rethrown, and the outer catch then returns
                        // DoNothing. Failures are logged only on this DPI path.
                        throw;
                    }
                }
                else
                {
                    bitmapImage = new BitmapImage(imageUrl);
                }

                // An image is frozen only when CanFreeze allows it, because freezing an image that
                // cannot be frozen throws. A frozen image is read-only and can be shared across
                // threads.
                if (bitmapImage != null && bitmapImage.CanFreeze)
                    bitmapImage.Freeze();

                return bitmapImage;
            }
            catch
            {
                return Binding.DoNothing;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("UriToImageSourceConverter is a one way converter.");
        }
        
        #endregion
    }
}
