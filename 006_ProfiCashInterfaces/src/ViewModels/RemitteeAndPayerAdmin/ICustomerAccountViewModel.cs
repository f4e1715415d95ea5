/*
 * Customer account view model with a settable IsChanged flag; it implements IDisposable, so its
 * owner should dispose it.
 */
using System;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.RemitteeAndPayerAdmin
{
    public interface ICustomerAccountViewModel : IBackendViewModel, IDockingViewModel, IDisposable
    {
        bool IsChanged { get; set; }
    }
}
