/*
 * Exposes the native database object and a window handle to services that take a context.
 */
using DatabaseNative;
using System;

namespace ProfiCash.Interfaces.Services.Database
{
    public interface IDbContext
    {
        CDatabaseNative dbNat { get; }
        IntPtr window { get; }
    }
}
