/*
 * A disposable table handle that opens cursors, using index id 1 when none is given.
 */
using System;

namespace ProfiCash.Interfaces.Services.Database
{
    public interface ITable : IDisposable
    {
        ICursor OpenCursor(int idxId = 1);
    }
}
