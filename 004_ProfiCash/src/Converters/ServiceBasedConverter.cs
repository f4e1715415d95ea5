/*
 * Base class for value converters that need an application service. It resolves the service from
 * the Caliburn.Micro IoC container on first use and leaves both conversion directions to
 * subclasses.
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
    /// COnverter that resolves a service with IoC
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [ExcludeFromCodeCoverage]
    public abstract class ServiceBasedConverter<T> : IValueConverter where T : class, IService
    {
        #region Fields

        /// <summary>
        /// The field is static in a generic class, so one instance is cached per service type and
        /// shared by every converter using that type.
        /// </summary>
        private static T service;

        #endregion Fields

        #region Properties

        protected T Service
        {
            get
            {
                // In design mode nothing is resolved and null is returned. The lookup repeats on
                // each access until a service is cached.
                if (service == null && !DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    service = IoC.Get<T>();
                }

                return service;
            }
        }

        #endregion Properties

        #region Methods

        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public abstract object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);

        #endregion Methods
    }
}
