/*
 * Selectable, licensed ribbon page that holds an observable list of groups, between a category's
 * Pages and those groups.
 */
using System.Collections.ObjectModel;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonPageViewModel : IRibbonBaseItemViewModel, ILicensedModuleViewModel
    {
        bool IsSelected { get; set; }
        ObservableCollection<IRibbonPageGroupViewModel> Groups { get; }
    }
}
