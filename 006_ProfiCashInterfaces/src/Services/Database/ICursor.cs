/*
 * Cursor contract for moving through records, seeking by an index, reading and writing typed field
 * values by numeric field id, and clearing, deleting or updating the record. Positioning and table
 * calls report their outcome as a bool.
 */
using System;

namespace ProfiCash.Interfaces.Services.Database
{
    public interface ICursor
    {
        int Row { get;}

        // Positioning
        bool Top(int skip = 0);
        bool Bottom(int skip = 0);

        bool Next();
        bool NextMaster();
        bool Previous();
        bool PreviousMaster();

        /// <summary>
        /// Seeks take an IIndex, whose IdxId identifies the index. Each seek has a separate Master
        /// variant.
        /// </summary>
        bool IdxEqual(IIndex idx);
        bool IdxEqualMaster(IIndex idx);
        bool IdxGreaterOrEqual(IIndex idx);
        bool IdxGreaterOrEqualMaster(IIndex idx);

        bool GetBool(int fieldId);
        decimal GetDecimal(int fieldId);
        int GetInt(int fieldId);
        long GetLong(int fieldId);
        string GetString(int fieldId);
        /// <summary>
        /// Unlike the other getters, GetBytes also takes the number of bytes to read.
        /// </summary>
        byte[] GetBytes(int fieldId, int length);
        DateTime GetDateTime(int fieldId);
        DateTime GetDateTime2(int fieldId);

        void SetBool(int fldId, bool value);
        void SetDecimal(int fieldId, decimal value);
        void SetInt(int fieldId, int value);
        void SetLong(int fieldId, long value);
        void SetString(int fldId, string value);
        void SetDateTime(int fldId, DateTime value);
        void SetDateTime2(int fldId, DateTime value);

        // table related API calls
        bool Clear();
        int RecordNr();
        bool Delete();
        bool Update();
    }
}
