using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Data;
using System.Windows.Media;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Converts a name to a brush, using the first word of the name as key for a known provider color.
    /// The converter parameter selects the layer: values starting with "Back" return the background, all others the foreground.
    /// </summary>
    public class NameToColorConverter : IValueConverter
    {
        #region Nested type: LayerColor

        private class LayerColor
        {
            public Color Foreground { get; set; }
            public Color Background { get; set; }
        }
        #endregion Nested type: LayerColor

        #region Implementation of IValueConverter
        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string name = value as string;
            string type = parameter as string;

            LayerColor color = nameColorDict["DEFAULT"];
            if (name != null)
            {
                // Only the first word is used as the key, for example "Vodafone Prepaid" gives
                // "vodafone". When no space follows the first character (no space, or a leading
                // space) the whole name is used.
                int charPosition = name.IndexOf(" ");	
                string s = charPosition < 1 ? name : name.Substring(0, charPosition);

                // only alphanum characters required
                s = ALNUM.Replace(s, "").ToLower();

                // Unknown names fall back to the default layer. TryGetValue sets color to null on
                // a miss, so the reassignment is required.
                if (!nameColorDict.TryGetValue(s, out color))
                {
                    color = nameColorDict["DEFAULT"];
                }
            }
            // Only a parameter starting with "Back" (for example "Background") selects the
            // background. A null or any other parameter yields the foreground.
            if (type != null && type.StartsWith("Back"))
            {
                return new SolidColorBrush(color.Background);
            }
            return new SolidColorBrush(color.Foreground);
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // not possible because this is a one way conversion;
            // the information that leads to the color has been dropped
            throw new NotSupportedException("NameToColorConverter is a one way converter.");
        }
        #endregion Implementation of IValueConverter

        /// <summary>
        /// Shared by all converter instances. The "DEFAULT" entry must stay, because Convert reads
        /// it directly and would throw without it.
        /// </summary>
        private static Dictionary<string, LayerColor> nameColorDict = new Dictionary<string, LayerColor>()
                {   {"DEFAULT", new LayerColor(){Foreground = Colors.Blue, Background = Colors.WhiteSmoke}}
                    , {"telekom", new LayerColor(){Foreground = Colors.White, Background = Colors.DeepPink}}
                    , {"vodafone", new LayerColor(){Foreground = Colors.White, Background = Colors.Red}}
                    , {"o2", new LayerColor(){Foreground = Colors.White, Background = Colors.DarkBlue}}
                    , {"eplus", new LayerColor(){Foreground = Colors.White, Background = Colors.ForestGreen}}
                    , {"congstar", new LayerColor(){Foreground = Colors.White, Background = Colors.Black}}
                    , {"blau", new LayerColor(){Foreground = Colors.White, Background = Colors.DeepSkyBlue}}
                    , {"sim", new LayerColor(){Foreground = Colors.White, Background = Colors.DeepPink}}
                    , {"otelo", new LayerColor(){Foreground = Colors.White, Background = Colors.DarkOrange}}
                };
        /// <summary>
        /// Matches every character that is not an ASCII letter or digit. Umlauts and other accented
        /// letters are removed as well, so "blau." and "Blau" both map to "blau".
        /// </summary>
        private static Regex ALNUM = new Regex(@"[^a-zA-Z0-9]");
    }
}
