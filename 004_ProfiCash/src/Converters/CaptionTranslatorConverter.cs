/*
 * Translates a caption through the ITranslationService held by the ServiceBasedConverter base,
 * taking the text from the bound value or else from the converter parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ProfiCash.Services;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Tries to translate a caption based on current culture and configured translation provider.
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class CaptionTranslatorConverter : ServiceBasedConverter<ITranslationService>
    {
        /// <inheritdoc/>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With no service, the value is returned untranslated, or the parameter when the value
            // is null.
            if (this.Service == null)
            {
                return value ?? parameter;
            }

            // A non-string value falls back to a string parameter; if neither is a string, null is
            // returned.
            string caption = value as string;
            if (caption == null)
            {
                caption = parameter as string;
            }
            
            if (caption == null)
            {
                return null;
            }

            return this.Service.GetCaption(null, caption);
        }

        /// <inheritdoc/>
        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
