using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace ProfiCash.Converters
{
    public class MemoEditHeightConverter : IMultiValueConverter
    {
        /// <summary>
        /// Two units are added per line, for example 3 lines of 16 give 48 + 6 = 54.
        /// </summary>
        private const int HeightAdjustment = 2;

        /// <summary>
        /// Converts the array of values to an object
        /// </summary>
        /// <param name="values">The values. [0] is a <see cref="DevExpress.Xpf.Editors.MemoEdit"/>.</param>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // values[0] is supposed to be a MemoEdit
            if (!(values[0] is DevExpress.Xpf.Editors.MemoEdit memo))
            {
                return DependencyProperty.UnsetValue;
            }

            string text = memo.Text;

            if (string.IsNullOrWhiteSpace(text))
            {
                // Blank text is measured as one character so the editor keeps the height of one
                // line.
                text = "a";
            }
            FormattedText formattedText = new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(memo.FontFamily, memo.FontStyle, memo.FontWeight, memo.FontStretch), memo.FontSize, Brushes.Black, 1.0);
            double memoWidth = memo.ActualWidth;
            // Line count is the unwrapped text width divided by the editor width, rounded up; at
            // zero width this becomes infinite.
            double originalHeight = formattedText.Height * Math.Ceiling(formattedText.Width / memoWidth);
            // originalHeight divided by the line height gives the line count again, so the
            // adjustment scales with it.
            return originalHeight + HeightAdjustment * (originalHeight / formattedText.Height);
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>An array of values that have been converted from the target value back to the source values.</returns>
        /// <exception cref="System.NotSupportedException">MemoEditHeightConverter really is a one way converter.</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        { throw new NotSupportedException("MemoEditHeightConverter really is a one way converter."); }
    }
}
