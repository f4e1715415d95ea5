using ProfiCash.Interfaces.Services.Database;

namespace ProfiCash.Services.Database
{
    /// <summary>
    /// An index key to seek a cursor by: the native index number, the key field ids in key order
    /// and the values stored for them in the same order.
    /// </summary>
    public abstract class Index : IIndex
    {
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
    }
}
