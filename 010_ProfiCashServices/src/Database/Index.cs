using System;
using System.Collections.Generic;
using System.Linq;
using ProfiCash.Interfaces.Services.Database;

namespace ProfiCash.Services.Database
{
    /// <summary>
    /// An index key to seek a cursor by: the native index number, the key field ids in key order
    /// and the values stored for them in the same order.
    /// </summary>
    public abstract class Index : IIndex
    {
        /// <summary>
        /// One instance of each Index class, made with default arguments: the key definitions.
        /// </summary>
        private static readonly Lazy<List<Index>> definitions = new Lazy<List<Index>>(() => typeof(Index).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(Index)) && !t.IsAbstract)
            .Select(t => t.GetConstructors()[0])
            .Select(c => (Index)c.Invoke(c.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray()))
            .ToList());

        protected Index(int idxId, params int[] fieldIds)
        {
            this.IdxId = idxId;
            this.FieldIds = fieldIds;
        }

        public int IdxId { get; }

        public int[] FieldIds { get; }

        public object[] Values { get; private set; } = new object[0];

        protected void StoreValues(params object[] values)
        {
            this.Values = values;
        }

        /// <summary>
        /// The key field ids of index number idxId as an Index class defines them, the one whose
        /// first key field the record holds; empty when there is none.
        /// </summary>
        internal static int[] KeyFields(int idxId, Func<int, bool> held)
            => definitions.Value.FirstOrDefault(i => i.IdxId == idxId && i.FieldIds.Length > 0 && held(i.FieldIds[0]))?.FieldIds ?? new int[0];
    }
}
