/*
 * Picks a grid cell Style by resource key for a multi-binding, falling back to the current
 * DevExpress theme's lightweight cell style. values[0] supplies the key, and values[1] supplies
 * the GridControl whose resource scope is searched.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Themes;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Core;

namespace ProfiCash.Converters
{
    public class KeyToCellStyleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The fallback style is looked up first so that every early return below can use it.
            // FindResource throws if the theme key cannot be found.
            var app = Application.Current;
            var themeKey = new GridRowThemeKeyExtension
            {
                ResourceKey = GridRowThemeKeys.LightweightCellStyle,
                ThemeName = ApplicationThemeHelper.ApplicationThemeName
            };
            Style defaultResult = app.FindResource(themeKey) as Style;
            if (values == null || values.Length < 2)
                return defaultResult;
            if (values[0] == DependencyProperty.UnsetValue)
                return defaultResult;
            // The key may be any object and its ToString text is used, so an enum key turns into
            // its member name.
            var key = values[0]?.ToString();
            var grid = values[1] as GridControl;
            if (String.IsNullOrEmpty(key) || grid == null)
                return defaultResult;
            // TryFindResource returns null when the key cannot be found anywhere in the resource tree, so
            // an unknown key is turned into the fallback here.
            Style result = grid.TryFindResource(key) as Style;
            if (result != null)
                return result;
            return defaultResult;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
