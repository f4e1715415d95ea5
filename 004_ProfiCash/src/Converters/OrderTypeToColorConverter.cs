/*
 * Chooses the foreground for an amount from an order type and the amount. value[0] gives the type
 * and value[1] a number parsed from its text. The result is a brush, or that brush's Color when
 * the target type is Color.
 */
using ProfiCash.Helpers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace ProfiCash.Converters
{
    public class OrderTypeToColorConverter : IMultiValueConverter
    {
        /// <summary>
        /// Both brushes are looked up in resources once, when the class is first used, and are
        /// shared by all instances.
        /// </summary>
        private static readonly SolidColorBrush positiveAmountColor = ResourceHelper.GetResource<SolidColorBrush>("TextForegroundBrush");
        private static readonly SolidColorBrush negativeAmountColor = ResourceHelper.GetResource<SolidColorBrush>("NegativeAmountBrush");

        [ExcludeFromCodeCoverage]
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush amountBrushColor = positiveAmountColor;

            if (value == null || value[0] == null || value[1] == null)
                return null;

            string orderType = value[0].ToString();
            bool isParsable = double.TryParse(value[1].ToString(), out double amount);

            // Collapses the type into three groups: exactly RTP, any type containing L, and
            // everything else. Each group has its own sign rule for the negative brush; for
            // example, L with -5 or any other type with 5 turns negative.
            if (orderType.Equals("RTP"))
                orderType = "RTP";
            else if (orderType.Contains("L"))
                orderType = "L";
            else
                orderType = "Ü";

            // An amount that cannot be parsed keeps the positive brush.
            if (isParsable)
            {
                if (orderType == "Ü" && amount > 0)
                    amountBrushColor = negativeAmountColor;

                if (orderType == "L" && amount < 0)
                    amountBrushColor = negativeAmountColor;

                if (orderType == "RTP" && amount < 0)
                    amountBrushColor = negativeAmountColor;
            }

            // Advanced Print Options
            if (targetType == typeof(Color) && amountBrushColor != null)
                return amountBrushColor.Color;

            return amountBrushColor;
        }

        /// <summary>Not implemented in this converter.</summary>
        /// <exception cref="NotImplementedException">Always thrown.</exception>
        [ExcludeFromCodeCoverage]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
