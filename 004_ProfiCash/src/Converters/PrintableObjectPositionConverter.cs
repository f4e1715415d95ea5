/*
 * Computes the horizontal offset of a printable object on a page split into equal cells. The
 * offset is the position times the cell width, measured from the left edge, or from the right edge
 * when the alignment is exactly "Right". It is clamped to the page, and missing inputs or a
 * non-printable item yield 0.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ProfiCash.ViewModels.Print;

namespace ProfiCash.Converters
{
    public class PrintableObjectPositionConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Implementation
        
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length < 3)
                return 0d;

            IPrintableObject printable                 = values[0]              as IPrintableObject;
            if (printable == null)
                return 0d;

            // values[1] must be a boxed double, because the unboxing cast throws for any other
            // type.
            double pageWidth                           = (double)values[1];
            // One is added to the column count, so N columns give N+1 cells. This matches the
            // width computation in PrintableObjectMaxWidthConverter.
            double gridColumnCount                     = System.Convert.ToDouble(values[2]) + 1;
            double cellWidth                           = pageWidth / gridColumnCount;
            int    position                            = printable.Position;
            double calculatedOffset                    = position * cellWidth;
            // Example: a page of 600 with 2 columns gives cells of 200. Position 1 gives 200 on
            // the left, or 400 when right-aligned. Position 5 gives 1000, clamped to 600 on the
            // left, or -400, clamped to 0 on the right.
            double currentOffset                       = printable.Alignment == "Right"
                                                             ? pageWidth - calculatedOffset
                                                             : calculatedOffset;

            currentOffset = Math.Max(0, currentOffset);
            currentOffset = Math.Min(pageWidth, currentOffset);

            return currentOffset;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("PrintableObjectPositionConverter is a one-way converter only!");
        }
        
        #endregion
    }
}
