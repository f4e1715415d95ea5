/*
 * Three one-way WPF converters turn a permission check into an enabled flag or a visibility. They
 * ignore the bound value and pass the binding's ConverterParameter as the permission key to the
 * Service supplied by the base class. When that Service is null, each one returns true, so the
 * element is not locked out. Collapsed removes the element from layout, while Hidden keeps its
 * space reserved.
 */
using System;
using System.Globalization;
using System.Windows;
using Caliburn.Micro;
using ProfiCash.Interfaces.Services;

namespace ProfiCash.Converters
{
    public class AccessControlToEnabledConverter : ServiceBasedConverter<IAccessControlService>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Service == null)
            {
                return true;
            }
            // The parameter must be non-null, since its ToString() is the permission name; the
            // bound value plays no part.
            return Service.HasPermission(parameter.ToString());
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("AccessControlToEnabledConverter is a one-way converter only!");
        }
    }

    public class AccessControlToVisibilityCollapsedConverter : ServiceBasedConverter<IAccessControlService>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Service == null)
            {
                return true;
            }
            // Visible when permitted, otherwise Collapsed, so the surrounding layout closes the
            // gap.
            return Service.HasPermission(parameter.ToString()) ? Visibility.Visible : Visibility.Collapsed;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("AccessControlToVisibilityCollapsedConverter is a one-way converter only!");
        }
    }

    public class AccessControlToVisibilityHiddenConverter : ServiceBasedConverter<IAccessControlService>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Service == null)
            {
                return true;
            }
            // Hidden keeps the element's space, so the layout does not shift when permission is
            // missing.
            return Service.HasPermission(parameter.ToString()) ? Visibility.Visible : Visibility.Hidden;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("AccessControlToVisibilityHiddenConverter is a one-way converter only!");
        }
    }
}
