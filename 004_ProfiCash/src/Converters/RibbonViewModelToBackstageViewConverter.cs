/*
 * Turns a collection of backstage item view models into DevExpress BackstageItem controls for a
 * ribbon backstage view. Convert casts the bound value and hands it to InitializeRibbon, which
 * creates one control per recognised view model. Each control's properties are bound back to its
 * view model, so later changes to captions, commands or enabled state show up without converting
 * again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using DevExpress.Xpf.Ribbon;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.Converters
{
    public class RibbonViewModelToBackstageViewConverter : IValueConverter
    {
        #region Overrides of IValueConverter
        /// <summary>
        /// Converts a ViewModel of item into child classes of <see cref="T:DevExpress.Xpf.Ribbon.BackstageItem"/>.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The hard cast throws InvalidCastException for a non-null value that is not an
            // ICollection of backstage view models; a null value passes through and yields an
            // empty list.
            var backstageItemViewModels = (ICollection<IRibbonBackstageItemViewModel>) value;
            return InitializeRibbon(backstageItemViewModels);
        }

        /// <summary>
        /// Not implemented since this is a one-way converter.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("RibbonViewModelToBackstageViewConverter is a one-way converter only.");
        }
        #endregion

        private IEnumerable<BackstageItem> InitializeRibbon(ICollection<IRibbonBackstageItemViewModel> backstageItemViewModels)
        {
            // The list is filled eagerly and returned whole, so all controls exist before the
            // binding target receives them.
            var backstageItems = new List<BackstageItem>();
            if (backstageItemViewModels != null)
            {
                //Generate backstage items
                foreach (var bivm in backstageItemViewModels)
                {
                    // Button is tested before tab, so a view model implementing both interfaces
                    // becomes a button; one implementing neither is skipped.
                    if (bivm is IRibbonBackstageButtonViewModel)
                    {
                        var backstageButton = new BackstageButtonItem();

                        // A Binding with only a Source and no path binds the view model itself,
                        // making it the DataContext of the created button.
                        Binding binding = new Binding() { Source = bivm };
                        BindingOperations.SetBinding(backstageButton, BackstageButtonItem.DataContextProperty, binding);

                        // The path is only the property name text and resolves against the runtime
                        // view model. Taking the name from the tab interface therefore still works
                        // for a button, as long as the button view model has a Caption property.
                        binding = new Binding(nameof(IRibbonBackstageTabViewModel.Caption))
                        {
                            Source = bivm
                        };
                        BindingOperations.SetBinding(backstageButton, BackstageButtonItem.ContentProperty, binding);

                        binding = new Binding(nameof(IRibbonBackstageButtonViewModel.Command))
                        {
                            Source = bivm
                        };
                        BindingOperations.SetBinding(backstageButton, BackstageButtonItem.CommandProperty, binding);

                        binding = new Binding(nameof(IRibbonBackstageButtonViewModel.Glyph))
                        {
                            Source = bivm
                        };
                        BindingOperations.SetBinding(backstageButton, BackstageButtonItem.GlyphProperty, binding);

                        binding = new Binding(nameof(IRibbonBackstageTabViewModel.IsEnabled))
                        {
                            Source = bivm
                        };
                        BindingOperations.SetBinding(backstageButton, BackstageButtonItem.IsEnabledProperty, binding);

                        backstageItems.Add(backstageButton);
                    }
                    else if (bivm is IRibbonBackstageTabViewModel)
                    {
                        // Tabs get the same DataContext, caption and enabled bindings as buttons,
                        // but no command or glyph.
                        var backstageTab = new BackstageTabItem();
                        Binding binding = new Binding() { Source = bivm };
                        BindingOperations.SetBinding(backstageTab, BackstageTabItem.DataContextProperty, binding);

                        binding = new Binding(nameof(IRibbonBackstageTabViewModel.Caption))
                        {
                            Source = bivm
                        };
                        BindingOperations.SetBinding(backstageTab, BackstageTabItem.ContentProperty, binding);

                        binding = new Binding(nameof(IRibbonBackstageTabViewModel.Content))
                        {
                            Source = bivm
                        };
                        // The tab's Content view model goes to ControlPane, the area DevExpress
                        // shows when the tab is selected.
                        BindingOperations.SetBinding(backstageTab, BackstageTabItem.ControlPaneProperty, binding);

                        binding = new Binding(nameof(IRibbonBackstageTabViewModel.IsEnabled))
                        {
                            Source = bivm
                        };
                        BindingOperations.SetBinding(backstageTab, BackstageTabItem.IsEnabledProperty, binding);

                        backstageItems.Add(backstageTab);
                    }
                }
            }
            // An empty list, not null, is returned when there are no view models.
            return backstageItems;
        }
    }
}
