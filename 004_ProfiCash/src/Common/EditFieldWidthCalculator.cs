using System.Globalization;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Editors;

namespace ProfiCash.Common
{
    /// <summary>
    /// Works out how wide an edit field must be to show a number of characters in its own font,
    /// with its padding, its border and, for a field with a popup, its popup button.
    /// </summary>
    public static class EditFieldWidthCalculator
    {
        /// <summary>
        /// The number of characters a field without MaxLength is made wide enough for.
        /// </summary>
        public const int DEFAULT_FIELD_LENGTH = 20;

        /// <summary>
        /// The width for length characters; a digit stands for the average character.
        /// </summary>
        public static double CalcWidth(TextEdit edit, int length)
        {
            var typeface = new Typeface(edit.FontFamily, edit.FontStyle, edit.FontWeight, edit.FontStretch);
            var text = new FormattedText(new string('0', length), CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                typeface, edit.FontSize, Brushes.Black, VisualTreeHelper.GetDpi(edit).PixelsPerDip);

            double width = text.WidthIncludingTrailingWhitespace
                + edit.Padding.Left + edit.Padding.Right
                + edit.BorderThickness.Left + edit.BorderThickness.Right;
            if (edit is PopupBaseEdit)
            {
                width += SystemParameters.VerticalScrollBarWidth;
            }
            return width;
        }

        /// <summary>
        /// The width for the field's MaxLength; null when no MaxLength is set.
        /// </summary>
        public static double? CalcWidthByMaxLength(TextEdit edit)
        {
            if (edit.MaxLength <= 0)
            {
                return null;
            }
            return CalcWidth(edit, edit.MaxLength);
        }
    }
}
