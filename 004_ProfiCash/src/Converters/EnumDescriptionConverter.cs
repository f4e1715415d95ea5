/*
 * Shows an enum value as the text of its DescriptionAttribute, falling back to the member name.
 * Convert reads the attribute by reflection, and ConvertBack returns an empty string.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    public class EnumDescriptionConverter : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The value must be an enum; any other type makes this cast throw
            // InvalidCastException.
            var myEnum = (Enum)value;
            string description = GetEnumDescription(myEnum);
            return description;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return string.Empty;
        }

        #endregion IValueConverter Members

        #region Private methods

        private string GetEnumDescription(Enum enumObj)
        {
            // The field is looked up by the value's name, so a member Pending marked
            // [Description("Awaiting approval")] yields "Awaiting approval".
            var fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

            var attArray = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            // Only the first description attribute is read. Without one, the enum name is shown.
            if (attArray.Length == 0)
                return enumObj.ToString();
            var att = attArray[0] as DescriptionAttribute;
            return att.Description;
        }

        #endregion Private methods
    }
}
