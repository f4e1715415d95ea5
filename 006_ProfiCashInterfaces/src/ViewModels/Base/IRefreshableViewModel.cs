/*
 * Swappable content: UpdateContent takes a new IDockingViewModel, and ContentUpdated hands one to
 * listeners.
 */
using System;

namespace ProfiCash.Interfaces.ViewModels.Base
{
    public interface IRefreshableViewModel
    {
        void UpdateContent(IDockingViewModel newContent);

        event EventHandler<IDockingViewModel> ContentUpdated;
    }
}
