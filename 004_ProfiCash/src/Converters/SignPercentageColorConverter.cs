/*
 * Picks a brush from the sign of a percentage string such as "-3.5%". Each sign has a settable
 * brush property, and a property left null falls back to a brush read from resources once per
 * type. Zero falls back to the same resource key as positive.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using ProfiCash.Helpers;

namespace ProfiCash.Converters
{
    [ValueConversion(typeof(string), typeof(Brush))]
    public class SignPercentageColorConverter : IValueConverter
    {
        private static readonly Brush DefaultNegativeBrush = ResourceHelper.GetResource<SolidColorBrush>("NegativeAmountBrush");
        private static readonly Brush DefaultPositiveBrush = ResourceHelper.GetResource<SolidColorBrush>("PositiveAmountBrush");
        private static readonly Brush DefaultZeroBrush     = ResourceHelper.GetResource<SolidColorBrush>("PositiveAmountBrush");

        public Brush NegativeBrush { get; set; }
        public Brush PositiveBrush { get; set; }
        public Brush ZeroBrush     { get; set; }

        #region IValueConverter Members
        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string, or is an empty string, returns Binding.DoNothing, so
            // the target keeps its current brush.
            if (!(value is string) || string.IsNullOrEmpty(value as string))
                return Binding.DoNothing;

            var numericValue = System.Convert.ToDouble(value.ToString().TrimEnd('%'));

            if (numericValue < 0)
                return NegativeBrush ?? DefaultNegativeBrush;

            if (numericValue > 0)
                return PositiveBrush ?? DefaultPositiveBrush;

            return ZeroBrush ?? DefaultZeroBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion    
    }
}
