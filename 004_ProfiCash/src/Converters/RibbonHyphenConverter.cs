using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Class RibbonHyphenConverter.
    /// Implements the <see cref="System.Windows.Data.IValueConverter" />
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class RibbonHyphenConverter : IValueConverter
    {
        #region Converter Members

        /// <summary>
        /// Converts the values of an object to text on a RibbonControl.
        /// </summary>
        /// <param name="value">The text that should be hyphenated, see <see cref="RibbonTextBlock"/>.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">The part of the text that is returned.</param>
        /// <returns>The part of the text selected by the parameter or <see cref="DependencyProperty.UnsetValue"/> if the parameter is incorrect.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string str) || parameter == null)
            {
                return DependencyProperty.UnsetValue;
            }

            if (!int.TryParse(parameter.ToString(), out int intParameter))
            {
                return DependencyProperty.UnsetValue;
            }

            // The caption is split at the soft hyphen, which stays invisible when the text is not
            // broken.
            char separator = '\u00AD';

            string[] words = str.Split(new[] { separator }, StringSplitOptions.None);

            // Without a soft hyphen the whole text is the first part and there is no second part
            // to show.
            if (words.Length == 1)
            {
                //  No special char for hypenation

                if (intParameter == 2)
                {
                    return DependencyProperty.UnsetValue;
                }
                else
                {
                    return words[0];
                }
            }
            else if (words.Length == 3)
            {
                words[1] += words[2];
            }

            string retText = str;
            // Parameter 0 gives the whole caption without hyphens, 1 the part before the break, 2
            // the part after.
            switch (intParameter)
            {
                // More than three parts are not merged, so words[1] then holds only the middle
                // segment.
                case 0:
                    {
                        //  If the Ribbon width is large enough, both items are displayed.
                        retText = words[0] + words[1];
                        break;
                    }
                case 1:
                    {
                        //  If the Ribbon width is decreased a little, only the first item is displayed.
                        retText = words[0];
                        break;
                    }
                case 2:
                    {
                        //  If the Ribbon width is decreased a little, only the second item is displayed.
                        retText = words[1];
                        break;
                    }
            }

            // A parameter other than 0, 1 or 2 returns the caption unchanged, soft hyphens
            // included.
            return retText;
        }

        /// <summary>Not implemented in this converter</summary>
        /// <exception cref="NotImplementedException">Always thrown.</exception>
        [ExcludeFromCodeCoverage]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        { throw new NotImplementedException(); }

        #endregion
    }
}
