/*
 * Implemented by anything that holds backstage controls which can be locked, exposed as one list.
 */
using System.Collections.Generic;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonBackstageTabLockableControlCollection
    {
        IList<IRibbonBackstageTabLockableControl> LockableControls { get; }
    }
}
