/*
 * Picks the print cell style for a DevExpress grid. It looks up a resource key taken from the
 * first binding value in the grid's resources. If there is no key, no grid or no such style, it
 * falls back to the print container style of the current application theme.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Themes;

namespace ProfiCash.Converters
{
    public class KeyToPrintCellStyleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The theme default is resolved first on every call, so every fallback path can return
            // it. FindResource throws if the theme key cannot be found.
            var defaultPrintCellStyle = Application.Current.FindResource(
                            new TableViewThemeKeyExtension
                            {
                                ResourceKey = TableViewThemeKeys.PrintContainerStyle,
                                ThemeName = ApplicationThemeHelper.ApplicationThemeName
                            }) as Style;

            // Fewer than two values, or a key binding that has not resolved yet, falls back to the
            // theme default.
            if (values == null || values.Length < 2 || values[0] == DependencyProperty.UnsetValue)
                return defaultPrintCellStyle;

            // Information from binding
            var key = values[0]?.ToString();
            // The second value must be the GridControl itself. Anything else counts as a missing
            // grid.
            var gridControl = values[1] as GridControl;

            // Skip processing if key is empty or grid control is missing
            if (string.IsNullOrEmpty(key) || gridControl == null)
                return defaultPrintCellStyle;
            
            // TryFindResource searches the grid's resources and its ancestors, and returns null if the key
            // is not found.
            var style = gridControl.TryFindResource(key) as Style;
            return style ?? defaultPrintCellStyle;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
