using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using ProfiCash.Helpers;
using System.Windows.Media;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Chooses a foreground brush for an amount from the amount's sign and a numeric key. A key
    /// below 50 counts as "L", and any other key as "Ü". A negative "L" amount or a positive "Ü"
    /// amount gets the negative brush, and every other amount keeps the default one. When the
    /// target type is Color, the brush's Color is returned.
    /// </summary>
    public class OrderTxtSchlToColorConverter : IMultiValueConverter
    {
        /// <summary>
        /// Both brushes are read from resources once, when the type is first used, and are then
        /// kept for every later call.
        /// </summary>
        private static readonly SolidColorBrush positiveAmountColor = ResourceHelper.GetResource<SolidColorBrush>("TextForegroundBrush");
        private static readonly SolidColorBrush negativeAmountColor = ResourceHelper.GetResource<SolidColorBrush>("NegativeAmountBrush");

        /// <summary>
        /// Expects at least four values: index 1 is the amount, 2 the code deciding L/Ü, 3 a
        /// status. A null at index 2 or 3 is treated as unparsable.
        /// </summary>
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only indices 0 and 1 are null-checked. Index 0 is otherwise not read, and indices 2
            // and 3 must exist.
            if (value == null || value[0] == null || value[1] == null)
                return null;

            double objValue;
            // The amount is parsed with the current culture. An unparsable amount sets input to
            // false and so keeps the default brush.
            bool input = double.TryParse(value[1].ToString(), out objValue);
            int origInt;
            // A null or unparsable key leaves origInt at 0, which is below 50 and so counts as
            // "L".
            int.TryParse(System.Convert.ToString(value[2]), out origInt);
            long status;
            long.TryParse(System.Convert.ToString(value[3]), out status);
            string debCred = "Ü";
            if (origInt < 50)
                debCred = "L";

            SolidColorBrush color = positiveAmountColor;

            // Example: key 51 is "Ü", so amount "12.5" gets the negative brush. Key 10 is "L", so
            // amount "-3" gets the negative brush. An amount of zero never does.
            if (input)
            {
                if (debCred == "Ü" && objValue > 0)
                {
                    color = negativeAmountColor;
                }
                if (debCred == "L" && objValue < 0)
                {
                    color = negativeAmountColor;
                }
            }

            if (targetType == typeof(Color) && color != null)
            {
                return color.Color;
            }
            return color;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
