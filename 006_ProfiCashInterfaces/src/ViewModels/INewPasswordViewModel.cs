/*
 * Docked, disposable new-password view, set up with user, firma and modus, returning an int.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    using System;

    using ProfiCash.Interfaces.ViewModels.Base;

    public interface INewPasswordViewModel : IDockingViewModel, IDisposable
    {
        int Init(string user, string firma, int modus);
    }
}
