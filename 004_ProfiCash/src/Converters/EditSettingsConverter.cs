/*
 * Builds DevExpress TextEditSettings, or DateEditSettings for date masks, from nine multi-binding
 * values read by fixed position. In order they are horizontal alignment, vertical alignment, mask
 * type, mask, wrapping, accepts-return, display format, display-text converter and max length.
 * Binding.DoNothing is returned when the inputs are missing or unset, or when no counted setting
 * was given, which leaves the target's current value in place.
 */
using System;
using System.Globalization;
using System.Linq;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace ProfiCash.Converters
{
    public class EditSettingsConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
                return System.Windows.Data.Binding.DoNothing;
            if (values.Length == 0)
                return System.Windows.Data.Binding.DoNothing;
            // Any source that is still unset stops the conversion, because the casts below accept
            // only null or the expected type.
            if (!values.All(x => x != System.Windows.DependencyProperty.UnsetValue))
                return System.Windows.Data.Binding.DoNothing;
            
            // The mask type picks the editor kind. A DateTime or DateTimeAdvancingCaret mask
            // yields DateEditSettings; any other mask type, or none, yields plain
            // TextEditSettings.
            TextEditSettings settings = values[2] != null
                                        && 
                                        ((MaskType) values[2] == MaskType.DateTime
                                         || (MaskType) values[2] == MaskType.DateTimeAdvancingCaret)
                ? new DateEditSettings()
                : new TextEditSettings();

            // Records whether a counted setting was applied; only alignment, wrapping,
            // accepts-return, display format and mask count.
            bool isSomethingSet = false;

            EditSettingsHorizontalAlignment? horizontalAlignment = (EditSettingsHorizontalAlignment?) values[0];
            System.Windows.VerticalAlignment? verticalAlignment = (System.Windows.VerticalAlignment?) values[1];
            MaskType? maskType = (MaskType?) values[2];
            string mask = (string) values[3];
            System.Windows.TextWrapping? wrapping = (System.Windows.TextWrapping?) values[4];
            bool? acceptsReturn = (bool?) values[5];
            string displayFormat = (string) values[6];
            System.Windows.Data.IValueConverter displayTextConverter = (System.Windows.Data.IValueConverter) values[7];
            int? maxLength = (int?) values[8];

            if (horizontalAlignment.HasValue)
            {
                isSomethingSet = true;
                settings.HorizontalContentAlignment = horizontalAlignment.Value;
            }
            
            if (wrapping.HasValue)
            {
                isSomethingSet = true;
                settings.TextWrapping = wrapping.Value;
            }
            
            if (acceptsReturn.HasValue)
            {
                isSomethingSet = true;
                settings.AcceptsReturn = acceptsReturn.Value;
            }

            if (!string.IsNullOrEmpty(displayFormat))
            {
                isSomethingSet = true;
                settings.DisplayFormat = displayFormat;
            }

            // Mask type and mask are applied only together. MaskUseAsDisplayFormat makes the mask
            // also shape the text shown while the cell is not being edited.
            if (maskType.HasValue && maskType != MaskType.None && !string.IsNullOrEmpty(mask))
            {
                isSomethingSet = true;
                settings.MaskType = maskType.Value;
                settings.Mask = mask;
                settings.MaskUseAsDisplayFormat = true;
            }

            // The display-text converter and max length are applied but not counted. Given alone,
            // they still end in Binding.DoNothing and the new settings object is dropped.
            if (displayTextConverter != null)
                settings.DisplayTextConverter = displayTextConverter;
            
            if (maxLength.HasValue)
                settings.MaxLength = maxLength.Value;

            if (isSomethingSet)
                return settings;
            return System.Windows.Data.Binding.DoNothing;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
