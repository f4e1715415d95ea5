/*
 * Common service contract. The non-generic IService carries change notification through the
 * ContextChanged event and through listener add and remove calls that take an optional identity.
 * IService<T> adds GetAll, Create, Delete and Update over items of T, plus FromCursor, which
 * builds a T from an ICursor.
 */
using ProfiCash.Common;
using ProfiCash.Interfaces.Services.Database;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services.Base
{
    public interface IService<T> : IService
    {
        /// <summary>
        /// The token defaults to CancellationToken's default value, which can never be cancelled.
        /// </summary>
        IEnumerable<T> GetAll(CancellationToken cancelToken = default);
        T Create();
        bool Delete(T data);
        bool Update(T data);
        T FromCursor(ICursor cursor);
    }

    public interface IService
    {
        event EventHandler ContextChanged;

        void AddNotifyListener(ChangeHandler handler, string identity = "");
        void RemoveNotifyListener(ChangeHandler handler, string identity = "");
    }
}
