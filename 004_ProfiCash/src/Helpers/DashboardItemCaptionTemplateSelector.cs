/*
 * For items implementing IDashboardItemViewModel, returns the DataTemplate that ResourceHelper
 * finds under the configured key; with no key set, or for any other item, the base selector
 * decides.
 */
using System.Windows;
using System.Windows.Controls;
using ProfiCash.Interfaces.ViewModels.Dashboard;

namespace ProfiCash.Helpers
{
    public class DashboardItemCaptionTemplateSelector : DataTemplateSelector
    {
        public string DashboardItemCaptionTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is IDashboardItemViewModel)
            {
                if (!string.IsNullOrEmpty(DashboardItemCaptionTemplate))
                    return ResourceHelper.GetResource<DataTemplate>(this.DashboardItemCaptionTemplate);
            }
            return base.SelectTemplate(item, container);
        }
    }
}
