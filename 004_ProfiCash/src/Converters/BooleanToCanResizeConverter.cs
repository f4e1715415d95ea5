/*
 * Maps a boolean to a window resize mode and back: true gives CanResizeWithGrip, while false, null
 * or any non-boolean gives NoResize.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    public class BooleanToCanResizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool flag)
            {
                if (flag)
                {
                    return ResizeMode.CanResizeWithGrip;
                }
            }
            return ResizeMode.NoResize;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only CanResizeWithGrip converts back to true; CanResize, CanMinimize and NoResize
            // all give false, as does a value that is not a ResizeMode.
            if (value is ResizeMode rm)
            {
                if (rm == ResizeMode.CanResizeWithGrip)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
