/*
 * Multi-binding counterpart of the service-based value converter. Subclasses get a lazily resolved
 * service from the Caliburn.Micro IoC container through Service and implement both conversion
 * directions themselves.
 */
using Caliburn.Micro;
using ProfiCash.Interfaces.Services.Base;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Multi converter that resolves a service with IoC
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [ExcludeFromCodeCoverage]
    public abstract class ServiceBasedMultiConverter<T> : IMultiValueConverter where T : class, IService
    {
        #region Fields

        /// <summary>
        /// There is one cached instance per closed type T, shared across all subclasses and
        /// instances that use the same T.
        /// </summary>
        private static T service;

        #endregion Fields

        #region Properties

        protected T Service
        {
            get
            {
                // A DependencyObject is created only to ask whether the designer is running; in
                // design mode Service stays null.
                if (service == null && !DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    service = IoC.Get<T>();
                }

                return service;
            }
        }

        #endregion Properties

        #region Methods

        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        public abstract object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture);

        #endregion Methods
    }
}
