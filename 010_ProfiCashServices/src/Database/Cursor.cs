using System;
using System.Globalization;
using System.Linq;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Interfaces.Services.Database;

namespace ProfiCash.Services.Database
{
    /// <summary>
    /// A cursor on a native table handle and its record buffer: moves and seeks load a record
    /// into the buffer, the getters and setters work on the buffer, Update and Delete write it.
    /// A value reads with any getter: text, numbers and dates convert, a missing value reads as
    /// "", 0, false or DateTime.MinValue.
    /// </summary>
    public class Cursor : ICursor
    {
        // the native move modes (xdb_move's such)
        private const int MoveFirst = 1, MoveLast = 2, MoveNext = 3, MovePrevious = 4;

        private readonly CDatabaseNative dbNat;
        private readonly IntPtr pdbf;
        private readonly IntPtr prec;
        private readonly int idxId;

        /// <summary>
        /// A cursor on the context's table and record buffer, left where it is.
        /// </summary>
        public Cursor(DbContext ctx, int idxId) : this(ctx.dbNat, ctx.pdbf, ctx.prec, idxId)
        {
        }

        internal Cursor(CDatabaseNative dbNat, IntPtr pdbf, IntPtr prec, int idxId)
        {
            this.dbNat = dbNat;
            this.pdbf = pdbf;
            this.prec = prec;
            this.idxId = idxId;
        }

        public int Row => this.RecordNr();

        public bool Top(int skip = 0) => this.Move(MoveFirst) && this.Skip(skip, MoveNext);

        public bool Bottom(int skip = 0) => this.Move(MoveLast) && this.Skip(skip, MovePrevious);

        public bool Next() => this.Move(MoveNext);

        public bool NextMaster() => this.dbNat.xdb_move_on_table(this.pdbf, this.prec, this.idxId, MoveNext) != 0;

        public bool Previous() => this.Move(MovePrevious);

        public bool PreviousMaster() => this.dbNat.xdb_move_on_table(this.pdbf, this.prec, this.idxId, MovePrevious) != 0;

        public bool IdxEqual(IIndex idx) => this.Seek(idx, QueryOperator.Equal);

        public bool IdxEqualMaster(IIndex idx) => this.Seek(idx, QueryOperator.Equal);

        public bool IdxGreaterOrEqual(IIndex idx) => this.Seek(idx, QueryOperator.GreaterOrEqual);

        public bool IdxGreaterOrEqualMaster(IIndex idx) => this.Seek(idx, QueryOperator.GreaterOrEqual);

        public bool GetBool(int fieldId) => this.dbNat.field_get_log(fieldId, this.prec) != 0;

        public decimal GetDecimal(int fieldId) => Number(this.Get(fieldId));

        public int GetInt(int fieldId) => (int)Number(this.Get(fieldId));

        public long GetLong(int fieldId) => (long)Number(this.Get(fieldId));

        public string GetString(int fieldId) => Convert.ToString(this.Get(fieldId), CultureInfo.InvariantCulture) ?? string.Empty;

        /// <summary>
        /// The text in the backend encoding, cut or filled with NUL bytes to length.
        /// </summary>
        public byte[] GetBytes(int fieldId, int length)
        {
            var bytes = Encodings.BackendEncoding.GetBytes(this.GetString(fieldId));
            Array.Resize(ref bytes, length);
            return bytes;
        }

        public DateTime GetDateTime(int fieldId) => Date(this.Get(fieldId));

        public DateTime GetDateTime2(int fieldId) => Date(this.Get(fieldId));

        public void SetBool(int fldId, bool value) => this.Put(fldId, value);

        public void SetDecimal(int fieldId, decimal value) => this.Put(fieldId, value);

        public void SetInt(int fieldId, int value) => this.Put(fieldId, value);

        public void SetLong(int fieldId, long value) => this.Put(fieldId, value);

        public void SetString(int fldId, string value) => this.Put(fldId, value);

        /// <summary>
        /// A date field: the time of day is not kept (SetDateTime2 keeps it).
        /// </summary>
        public void SetDateTime(int fldId, DateTime value) => this.Put(fldId, value.Date);

        public void SetDateTime2(int fldId, DateTime value) => this.Put(fldId, value);

        /// <summary>
        /// Empties the record buffer; the next Update inserts it as a new record.
        /// </summary>
        public bool Clear() => this.dbNat.rec_clear(this.prec) != 0;

        public int RecordNr() => this.dbNat.rec_recno(this.prec);

        public bool Delete() => this.dbNat.xdb_del_meld(this.pdbf, this.prec, this.idxId) != 0;

        public bool Update() => this.dbNat.xdb_upd_meld(this.pdbf, this.prec, this.idxId) != 0;

        private bool Move(int such) => this.dbNat.xdb_move(this.pdbf, this.prec, this.idxId, such) != 0;

        private bool Skip(int count, int such)
        {
            for (int i = 0; i < count; i++)
            {
                if (!this.Move(such))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Seeks by the index's key and values; without an index, by this cursor's own index with
        /// the key values the record buffer holds.
        /// </summary>
        private bool Seek(IIndex idx, QueryOperator queryOperator)
        {
            var index = (Index)idx;
            int[] fields = index?.FieldIds ?? Index.KeyFields(this.idxId, f => this.Get(f) != null);
            object[] values = index?.Values ?? fields.Select(this.Get).ToArray();
            return this.dbNat.xdb_seek(this.pdbf, this.prec, index?.IdxId ?? this.idxId, fields, values, (int)queryOperator) != 0;
        }

        private object Get(int fieldId) => this.dbNat.field_get(fieldId, this.prec);

        private void Put(int fieldId, object value) => this.dbNat.field_put(fieldId, this.prec, value);

        private static decimal Number(object value)
        {
            switch (value)
            {
                case null:
                case DateTime _:
                    return 0;
                case bool b:
                    return b ? 1 : 0;
                case string s:
                    return decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal parsed) ? parsed : 0;
                default:
                    return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
        }

        private static DateTime Date(object value)
        {
            if (value is DateTime date)
            {
                return date;
            }
            return DateTime.TryParse(value as string, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.MinValue;
        }
    }
}
