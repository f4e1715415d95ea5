/*
 * Base of ribbon items: caption, tooltip, a parent link for nesting, a Guid and a unique name,
 * settable visibility and enabled state, a template resource key and a settable bool-returning
 * VisibilityUpdateFunc.
 */
using System;

using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonBaseItemViewModel : ILicensedModuleViewModel
    {
        String Caption { get; }
        String Tooltip { get; }
        IRibbonBaseItemViewModel Parent { get; }
        Guid ID { get; }
        bool IsVisible { get; set; }
        bool IsEnabled { get; set; }
        String ContentTemplateResourceKey { get; set; }

        String UniqueName { get; }

        Func<bool> VisibilityUpdateFunc { get; set; }
    }
}
