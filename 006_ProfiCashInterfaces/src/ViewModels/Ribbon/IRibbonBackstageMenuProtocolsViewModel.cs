/*
 * Protocols backstage menu that reports separate EBICS and HBCI licence flags next to its lockable
 * controls.
 */
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonBackstageMenuProtocolsViewModel : IDockingViewModel, IRibbonBackstageTabLockableControlCollection
    {
        bool HasEbicsLicense { get; }
        bool HasHbciLicense { get; }
    }
}
