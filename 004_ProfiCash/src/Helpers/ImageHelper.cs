/*
 * Lazily created singleton that turns image names into frozen WPF image sources and caches them by
 * name. A name is first resolved as a DevExpress built-in image. If that yields no URI, it is
 * loaded as a pack URI from the Images folder of the executing assembly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using ProfiCash.Interfaces.Services;
using System.Reflection;

using DevExpress.Xpf.Core;

namespace ProfiCash.Helpers
{
    public class ImageHelper
    {
        private static ImageHelper instance;
        public static ImageHelper Instance
        {
            get
            {
                // Created on first access, without locking.
                return instance ?? (instance = new ImageHelper());
            }
        }

        private readonly Dictionary<string, ImageSource> uriDictionary = new Dictionary<string, ImageSource>();

        private ImageHelper()
        {
        }

        public ImageSource GetImageSource(string imageFileName)
        {
            // Null or empty names return null and are never cached.
            if (string.IsNullOrEmpty(imageFileName))
            {
                return null;
            }

            if (uriDictionary.ContainsKey(imageFileName))
            {
                return uriDictionary[imageFileName];
            }

            Uri uri = GetDXImageUri(imageFileName);

            if (uri == null)
            {
                uri = new Uri("pack://application:,,,/"
                                  + Assembly.GetExecutingAssembly().FullName
                                  + ";component/Images/"
                                  + imageFileName);
            }

            BitmapImage image = new BitmapImage(uri);
            // Freezing makes the cached image immutable, so the same instance can be shared by
            // every caller and across threads.
            image?.Freeze();
            if (!uriDictionary.ContainsKey(imageFileName))
            {
                uriDictionary.Add(imageFileName, image);
            }
            return image;
        }

        private Uri GetDXImageUri(string imageFileName)
        {
            DXImageInfo dxImageInfo = new DevExpress.Xpf.Core.Native.DXImageConverter().ConvertFrom(imageFileName) as DXImageInfo;
            return dxImageInfo?.MakeUri();
        }
    }
}
