/*
 * Builds a Thickness with one side set from a multi-binding that supplies a double distance and a
 * Margin side value; the other three sides stay 0.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    public class DoubleToMarginConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The values may come in any order, and the first double and the first Margin found
            // are used. If either kind is absent, null is returned.
            if (values == null || !values.Any(x => x is double) || !values.Any(x => x is Margin)) return null;

            double? distance = values.OfType<double>().FirstOrDefault();
            Margin? margin = values.OfType<Margin>().FirstOrDefault();

            if (!margin.HasValue) return null;

            // For example, values { 12.0, Margin.Top } give Thickness(0, 12, 0, 0).
            switch (margin.Value)
            {
                case Margin.Left:
                    return new Thickness(distance.Value, 0, 0, 0);
                case Margin.Top:
                    return new Thickness(0, distance.Value, 0, 0);
                case Margin.Right:
                    return new Thickness(0, 0, distance.Value, 0);
                case Margin.Bottom:
                    return new Thickness(0, 0, 0, distance.Value);
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
