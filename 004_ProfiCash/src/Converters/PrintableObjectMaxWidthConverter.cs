/*
 * Computes how wide a printable object may be on a page split into equal cells. The limit is the
 * space from the object's cell offset to the right edge of the page. Right-aligned objects,
 * missing inputs and non-printable items get UnsetValue, which leaves MaxWidth at its default.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using ProfiCash.ViewModels.Print;

namespace ProfiCash.Converters
{
    public class PrintableObjectMaxWidthConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Implementation
        
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length < 3)
                return DependencyProperty.UnsetValue;

            IPrintableObject printable                 = values[0] as IPrintableObject;
            if (printable == null)
                return DependencyProperty.UnsetValue;

            if (printable.Alignment == "Right")
                return DependencyProperty.UnsetValue;

            // values[1] must be a boxed double, because the unboxing cast throws for any other
            // type.
            double pageWidth                           = (double) values[1];
            // One is added to the column count, so N columns give N+1 cells. Example: a page of
            // 600 with 2 columns gives cells of 200. Position 1 then allows 400. Position 4 gives
            // -200, which is clamped to 0.
            double gridColumnCount                     = System.Convert.ToDouble(values[2]) + 1;
            double cellWidth                           = pageWidth / gridColumnCount;
            int    position                            = printable.Position;
            double calculatedOffset                    = position * cellWidth;
            double currentOffset                       = pageWidth - calculatedOffset;

            currentOffset = Math.Max(0, currentOffset);
            currentOffset = Math.Min(pageWidth, currentOffset);

            return currentOffset;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("PrintableObjectMaxWidthConverter is a one-way converter only!");
        }

        #endregion
    }
}
