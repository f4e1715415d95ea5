/*
 * Base backstage entry with a caption, a Guid identity and a settable enabled state, tied to
 * module licensing.
 */
using System;

using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonBackstageItemViewModel : ILicensedModuleViewModel
    {
        String Caption { get; }
        Guid ID { get; }
        bool IsEnabled { get; set; }
    }
}
