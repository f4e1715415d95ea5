/*
 * Backstage tab that provides a WPF FrameworkElement as content, with read-only flags for dynamic
 * content and lockability.
 */
using System.Windows;

using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonBackstageTabViewModel : IRibbonBackstageItemViewModel, ILicensedModuleViewModel
    {
        FrameworkElement Content { get; }
        bool HasDynamicContent { get; }
        bool IsLockable { get; }
    }
}
