/*
 * Contract a host gives its Member objects: deferred actions, focus and helper access.
 */
namespace ProfiCash.ViewModels.Base
{
    using System;

    public interface IMemberContainer
    {
        void InvokeDelayed(Action action);
        void Focus(ProfiCash.ViewModels.Base.Member m);
        BackendHelper Helper { get; }
    }
}
