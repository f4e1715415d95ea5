/*
 * Picks caption templates for layout items: IDockingViewModel items get
 * DockingViewModelCaptionTemplate, and all others fall back to the base selector, which returns
 * null.
 */
using System.Windows;
using System.Windows.Controls;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Helpers
{
    public class LayoutItemCaptionTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DockingViewModelCaptionTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is IDockingViewModel)
            {
                return DockingViewModelCaptionTemplate;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
