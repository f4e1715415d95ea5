using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using DevExpress.Xpf.Bars;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Converters
{
    /// <summary>
    /// Converts a ViewModel for a PopupMenu to an actual PopupMenu design.
    /// </summary>
    public class ContextMenuViewModelToContextMenuConverter : IValueConverter
    {
        #region Overrides of IValueConverter

        /// <summary>
        /// Converts an <see cref="IEnumerable{T}"/> of <see cref="IContextMenuBaseViewModel"/> to <see cref="BarItem"/> instances.
        /// </summary>
        /// <param name="value"><see cref="IEnumerable{T}"/> of <see cref="IContextMenuBaseViewModel"/> to build the context menu from.</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns><see cref="IEnumerable{T}"/> of <see cref="BarItem"/>. Null if value is not a valid <see cref="IEnumerable{T}"/> of <see cref="IContextMenuBaseViewModel"/>.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a sequence of these view models, including null, gives no menu
            // at all.
            var contextMenuViewModels = value as IEnumerable<IContextMenuBaseViewModel>;
            if (contextMenuViewModels == null)
                return null;
            return CreateItems(contextMenuViewModels);
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <exception cref="NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates an <see cref="IEnumerable{T}"/> of <see cref="BarItem"/> with respect given childs.
        /// </summary>
        /// <param name="contextMenuViewModels">Childs of the given <see cref="IContextMenuBaseViewModel"/>.</param>
        /// <returns><see cref="IEnumerable{T}"/> of <see cref="BarItem"/>.</returns>
        private IEnumerable<BarItem> CreateItems(IEnumerable<IContextMenuBaseViewModel> contextMenuViewModels)
        {
            // The items are built lazily, so a new BarItem set is created every time the result is
            // enumerated. Items of an unknown kind are skipped silently.
            foreach (var item in contextMenuViewModels)
                if (item is IContextMenuSeparatorViewModel)
                    yield return new BarItemSeparator();
                else if (item is IContextMenuViewModel)
                {
                    // A view model with the menu interface always becomes a submenu, even without
                    // children. A view model that implements both the menu and the command
                    // interface is therefore never a button.
                    var context = (IContextMenuViewModel)item;
                    var subItem = new BarSubItem();
                    subItem.SetBinding(BarSubItem.DataContextProperty, new Binding()
                    {
                        Source = context
                    });

                    CreateDefaultBindings(subItem, context);

                    if (context.Children != null && context.Children.Any())
                    {
                        // Recursion follows the depth of Children. A child list that contains one
                        // of its ancestors would never finish.
                        var children = CreateItems(context.Children);
                        foreach (var childItem in children)
                            subItem.Items.Add(childItem);
                    }
                    yield return subItem;
                }
                else if (item is IContextMenuCommandViewModel)
                {
                    var context = (IContextMenuCommandViewModel)item;
                    var button = new BarButtonItem();
                    button.SetBinding(BarButtonItem.DataContextProperty, new Binding()
                    {
                        Source = context
                    });

                    CreateDefaultBindings(button, context);

                    yield return button;
                }
        }


        /// <summary>
        /// The ContentProperty, GlyphProperty and CommandProperty of BarButtonItem are applied to
        /// submenus as well. This works only while those properties are registered on a shared base
        /// type.
        /// </summary>
        private void CreateDefaultBindings(System.Windows.DependencyObject target, object source)
        {
            Binding binding = new Binding(nameof(IContextMenuBaseViewModel.Caption))
            {
                Source = source
            };
            BindingOperations.SetBinding(
                target,
                BarButtonItem.ContentProperty, binding);

            binding = new Binding(nameof(IContextMenuBaseViewModel.Icon))
            {
                Source = source
            };
            BindingOperations.SetBinding(
                target,
                BarButtonItem.GlyphProperty, binding);

            binding = new Binding(nameof(IContextMenuBaseViewModel.Command))
            {
                Source = source
            };
            BindingOperations.SetBinding(target,
                BarButtonItem.CommandProperty, binding);
        }

        #endregion
    }
}
