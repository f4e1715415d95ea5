using System;
using DatabaseNative;
using ProfiCash.Interfaces.Services.Database;

namespace ProfiCash.Services.Database
{
    /// <summary>
    /// An open native table: a table handle and a record buffer. Handles it opened itself are
    /// closed on Dispose; a context's handles stay open.
    /// </summary>
    public class Table : ITable
    {
        private readonly CDatabaseNative dbNat;
        private readonly IntPtr pdbf;
        private readonly IntPtr prec;
        private readonly bool ownsHandles;

        internal Table(CDatabaseNative dbNat, IntPtr pdbf, IntPtr prec, bool ownsHandles)
        {
            this.dbNat = dbNat;
            this.pdbf = pdbf;
            this.prec = prec;
            this.ownsHandles = ownsHandles;
        }

        public ICursor OpenCursor(int idxId = 1) => new Cursor(this.dbNat, this.pdbf, this.prec, idxId);

        public void Dispose()
        {
            if (this.ownsHandles)
            {
                this.dbNat.xdb_close(this.pdbf, this.prec);
            }
        }
    }
}
