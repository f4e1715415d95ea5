/*
 * Computes a line height for a multi-binding by multiplying a font size by a font family's line
 * spacing. The two bound values may arrive in either order. A wrong number of values, or a missing
 * size or family, yields UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace ProfiCash.Converters
{
    public class FontSizeToHeightConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.Length != 2)
            {
                return DependencyProperty.UnsetValue;
            }

            FontFamily converted_ff = null;
            double converted_doubleval = 0.0d;
            bool is_ff_converted = false;
            bool is_val_converted = false;

            // Each of the two values is identified by its type, so their order does not matter.
            // For example, a size of 12 with a family whose line spacing is 1.2 gives 14.4.
            for (int i = 0; i < 2; i++)
            {
                if (value[i] is FontFamily)
                {
                    converted_ff = (FontFamily)value[i];
                    is_ff_converted = true;
                }
                else if (value[i] is double)
                {
                    converted_doubleval = (double)value[i];
                    is_val_converted = true;
                }
            }

            return is_ff_converted && is_val_converted
                ? converted_doubleval * converted_ff.LineSpacing
                : DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
