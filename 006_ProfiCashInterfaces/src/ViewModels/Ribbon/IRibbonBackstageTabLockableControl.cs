/*
 * Lockable backstage control identified by a settable Guid and caption.
 */
using System;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonBackstageTabLockableControl
    {
        Guid ID { get; set; }
        String Caption { get; set; }
    }
}
