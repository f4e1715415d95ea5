// Stand-in for ViewLocator and ViewModelBinder of Caliburn.Micro's WPF part (package
// Caliburn.Micro, not served). Written from their user, 004's ViewModelToViewConverter:
// ViewLocator.LocateForModel(model, null, null) and ViewModelBinder.Bind(model, view, null).
using System;
using System.Windows;

namespace Caliburn.Micro
{
    public static class ViewLocator
    {
        /// <summary>
        /// Creates the view of a view model, found by name in the view model's assembly:
        /// A.ViewModels.B.XViewModel gives A.Views.B.XView. Returns null when there is no such
        /// type or it is no UIElement. A view model generated at run time (a subclass in a dynamic
        /// assembly) is looked up by the class it derives from.
        /// </summary>
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            if (model == null)
            {
                return null;
            }

            Type modelType = model.GetType();
            while (modelType.Assembly.IsDynamic && modelType.BaseType != null)
            {
                modelType = modelType.BaseType;
            }

            string viewName = modelType.FullName.Replace(".ViewModels.", ".Views.");
            if (viewName.EndsWith("ViewModel", StringComparison.Ordinal))
            {
                viewName = viewName.Substring(0, viewName.Length - "Model".Length);
            }

            Type viewType = modelType.Assembly.GetType(viewName);
            if (viewType == null || !typeof(UIElement).IsAssignableFrom(viewType))
            {
                return null;
            }

            return (UIElement)Activator.CreateInstance(viewType);
        }
    }

    public static class ViewModelBinder
    {
        /// <summary>Makes the view model the view's DataContext.</summary>
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
            }
        }
    }
}
