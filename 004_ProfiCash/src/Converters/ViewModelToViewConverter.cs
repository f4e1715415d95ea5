using System;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Converts a ViewModel into its corresponding "fully" bound view.
    /// </summary>
    public class ViewModelToViewConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        /// Converts source values to a value for the binding target. A ViewModel is resolved to its located view,
        /// bound to it and registered; a view passed in is returned as it is.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            FrameworkElement view = null;

            // A view model is paired with a newly located view on every conversion, so each
            // re-evaluation of the binding creates and binds another view.
            if (value is ProfiCash.Interfaces.ViewModels.Base.IPropertyChangedBase)
            {
                // in case of a properties ViewModel we have to locate its view
                var vm = (ProfiCash.Interfaces.ViewModels.Base.IPropertyChangedBase) value;

                // Caliburn.Micro's locator may return a non-FrameworkElement, which is then
                // treated as no view at all.
                view = ViewLocator.LocateForModel(vm, null, null) as System.Windows.FrameworkElement;

                if (view != null)
                {
                    // bind them together
                    ViewModelBinder.Bind(vm, view, null);

                    // Store it in the registry
                    ViewRegistry.Instance.LinkView(vm, view);
                }
            }
            else if (value is FrameworkElement)
            {
                // in case of a module, tool, document ViewModel the view itself is anyway in place, no further lookup required
                view = (FrameworkElement)value;
            }

            // Null for any other input, and also when no view could be located.
            return view;
        }

        /// <summary>
        /// Converts a value. This method is not implemented.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion Implementation of IValueConverter
    }
}
