/*
 * Docked, disposable view for creating a company, backed by a settable ILoginViewModel.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    using System;

    using ProfiCash.Interfaces.ViewModels.Base;

    public interface INewCompanyViewModel : IDockingViewModel, IDisposable
    {
        ILoginViewModel LoginViewModel { get; set; }
    }
}
