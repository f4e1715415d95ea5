// Stand-in for the record functions of the native backend (Module1 of the legacy core): its
// tables of records, read and written through a table handle (pdbf) and a record buffer (prec,
// a REC block). Records are kept for real: per table ident, records of field id -> value, in one
// file per table under the data folder that wpc.ini names ([INI] daten), so what one run writes
// the next one reads. Index orders are the key fields the callers pass when they seek. The
// country table starts with the few rows the real database ships and the program reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ProfiCash.Common;
using System.Text;

public static unsafe partial class Module1
{
    // xdb_move's "such" argument
    public const int MOVE_FIRST = 1, MOVE_LAST = 2, MOVE_NEXT = 3, MOVE_PREV = 4;
    // xdb_seek's mode argument
    public const int SEEK_EQUAL = 0, SEEK_GREATER_OR_EQUAL = 1;

    private static readonly object store = new object();
    private static readonly Dictionary<int, Table> tables = new Dictionary<int, Table>();
    private static readonly Dictionary<IntPtr, TableCursor> cursors = new Dictionary<IntPtr, TableCursor>();
    private static readonly Dictionary<IntPtr, RecordBuffer> buffers = new Dictionary<IntPtr, RecordBuffer>();
    private static string dataFolder;
    private static int lastHandle;

    private class Table
    {
        public int Ident;
        public string File;
        public int NextRecno = 1;
        public int Version;
        public readonly SortedDictionary<int, Dictionary<int, object>> Rows = new SortedDictionary<int, Dictionary<int, object>>();
        public readonly Dictionary<int, int[]> Keys = new Dictionary<int, int[]>();
        public string SortedOrder;
        public int SortedVersion = -1;
        public List<object[]> Sorted;
    }

    private class TableCursor
    {
        public Table Table;
        public int[] Order = new int[0];
        public object[] Position; // sort key of the current place; null = before the first record
    }

    private class RecordBuffer
    {
        public int Recno;
        public Dictionary<int, object> Values = new Dictionary<int, object>();
    }

    /// <summary>The native record header, as 004's Bootstrapper.REC reads it.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    private struct REC
    {
        public char mark;
        public int len;
        public int felder;
        public IntPtr beschreibung;
        public IntPtr buffer;
        public int recno;
        public int ident;
    }

    /// <summary>Opens table number tableNr (ident / 1000): a new table handle and record buffer.</summary>
    public static int xdb_open(int tableNr, ref IntPtr pdbf, ref IntPtr prec)
    {
        lock (store)
        {
            var table = OpenTable(tableNr);
            pdbf = new IntPtr(System.Threading.Interlocked.Increment(ref lastHandle));
            cursors[pdbf] = new TableCursor { Table = table };
            prec = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(REC)));
            Marshal.StructureToPtr(new REC { ident = tableNr }, prec, false);
            buffers[prec] = new RecordBuffer();
            return 1;
        }
    }

    public static int xdb_close(void* pdbf, void* prec)
    {
        lock (store)
        {
            cursors.Remove((IntPtr)pdbf);
            if (buffers.Remove((IntPtr)prec))
            {
                Marshal.FreeHGlobal((IntPtr)prec);
            }
            return 1;
        }
    }

    public static int xdb_move(void* pdbf, void* prec, int key, int such)
    {
        lock (store)
        {
            var cursor = cursors[(IntPtr)pdbf];
            if (such == MOVE_FIRST || such == MOVE_LAST)
            {
                cursor.Order = cursor.Table.Keys.TryGetValue(key, out int[] def) ? def : new int[0];
            }
            var sorted = Sorted(cursor.Table, cursor.Order);
            int at;
            switch (such)
            {
                case MOVE_FIRST: at = 0; break;
                case MOVE_LAST: at = sorted.Count - 1; break;
                case MOVE_NEXT: at = cursor.Position == null ? 0 : FirstAbove(sorted, cursor.Position); break;
                case MOVE_PREV: at = cursor.Position == null ? -1 : FirstAbove(sorted, cursor.Position, true) - 1; break;
                default: return 0;
            }
            if (at < 0 || at >= sorted.Count)
            {
                return 0;
            }
            cursor.Position = sorted[at];
            Load(cursor.Table, (IntPtr)prec, (int)sorted[at][cursor.Order.Length]);
            return 1;
        }
    }

    /// <summary>
    /// The Master moves of the native API move on the table the same way.
    /// </summary>
    public static int xdb_move_on_table(void* pdbf, void* prec, int key, int such) => xdb_move(pdbf, prec, key, such);

    /// <summary>
    /// Seeks index key by the given key fields and values. Values are compared up to the first
    /// null; extra values are ignored. Equal succeeds only on equal values, GreaterOrEqual on the
    /// first record at or above them. A failed seek leaves the cursor at the insertion point and
    /// the searched values in the record buffer.
    /// </summary>
    public static int xdb_seek(void* pdbf, void* prec, int key, int[] fields, object[] values, int mode)
    {
        lock (store)
        {
            var cursor = cursors[(IntPtr)pdbf];
            var table = cursor.Table;
            if (!table.Keys.TryGetValue(key, out int[] def) || (fields.Length > def.Length && fields.Take(def.Length).SequenceEqual(def)))
            {
                table.Keys[key] = def = fields;
                Append(table, "K\t" + key + "\t" + string.Join("\t", fields));
            }
            cursor.Order = fields.Concat(def.Where(f => !fields.Contains(f))).ToArray();
            int n = 0;
            while (n < fields.Length && n < values.Length && values[n] != null)
            {
                n++;
            }
            object[] search = values.Take(n).ToArray();
            var sorted = Sorted(table, cursor.Order);
            int at = FirstAbove(sorted, search);
            if (at < sorted.Count && (mode == SEEK_GREATER_OR_EQUAL || Compare(sorted[at], search, n) == 0))
            {
                cursor.Position = sorted[at];
                Load(table, (IntPtr)prec, (int)sorted[at][cursor.Order.Length]);
                return 1;
            }
            cursor.Position = search;
            var buffer = buffers[(IntPtr)prec];
            for (int i = 0; i < n; i++)
            {
                buffer.Values[fields[i]] = values[i];
            }
            return 0;
        }
    }

    /// <summary>
    /// Writes the record buffer: a new record when its recno is 0 (or gone), else over its
    /// record. Fires DataChanged (1 added, 2 changed).
    /// </summary>
    public static int xdb_upd_meld(void* pdbf, void* prec, int key)
    {
        int mode, ident;
        lock (store)
        {
            var cursor = cursors[(IntPtr)pdbf];
            var table = cursor.Table;
            var buffer = buffers[(IntPtr)prec];
            mode = table.Rows.ContainsKey(buffer.Recno) ? 2 : 1;
            if (mode == 1)
            {
                buffer.Recno = table.NextRecno++;
                WriteRecno((IntPtr)prec, buffer.Recno);
            }
            table.Rows[buffer.Recno] = new Dictionary<int, object>(buffer.Values);
            table.Version++;
            Append(table, "U\t" + buffer.Recno + string.Concat(buffer.Values.Select(v => "\t" + v.Key + "=" + Encode(v.Value))));
            cursor.Position = SortKey(table, cursor.Order, buffer.Recno);
            ident = table.Ident;
        }
        DataChanged(mode, (IntPtr)pdbf, (IntPtr)prec, ident);
        return 1;
    }

    /// <summary>Deletes the buffer's record; the cursor stays where it was. Fires DataChanged (3).</summary>
    public static int xdb_del_meld(void* pdbf, void* prec, int key)
    {
        int ident;
        lock (store)
        {
            var table = cursors[(IntPtr)pdbf].Table;
            var buffer = buffers[(IntPtr)prec];
            if (!table.Rows.Remove(buffer.Recno))
            {
                return 0;
            }
            table.Version++;
            Append(table, "D\t" + buffer.Recno);
            ident = table.Ident;
        }
        DataChanged(3, (IntPtr)pdbf, (IntPtr)prec, ident);
        return 1;
    }

    /// <summary>Empties the record buffer and sets its recno to 0, so the next update inserts.</summary>
    public static int rec_clear(void* prec)
    {
        lock (store)
        {
            var buffer = buffers[(IntPtr)prec];
            buffer.Values.Clear();
            buffer.Recno = 0;
            WriteRecno((IntPtr)prec, 0);
            return 1;
        }
    }

    public static int rec_recno(void* prec)
    {
        lock (store)
        {
            return buffers[(IntPtr)prec].Recno;
        }
    }

    /// <summary>The value of field col in record buffer cont, or null when it has none.</summary>
    public static object field_get(int col, void* cont)
    {
        lock (store)
        {
            return buffers[(IntPtr)cont].Values.TryGetValue(col, out object value) ? value : null;
        }
    }

    /// <summary>Sets field col in record buffer cont; null removes the value.</summary>
    public static void field_put(int col, void* cont, object value)
    {
        lock (store)
        {
            var values = buffers[(IntPtr)cont].Values;
            if (value == null)
            {
                values.Remove(col);
            }
            else
            {
                values[col] = value;
            }
        }
    }

    /// <summary>A logical field: 1 when it holds true (or a non-zero number, "1", "J", "T"), else 0.</summary>
    public static int field_get_log(int col, void* cont)
    {
        object value = field_get(col, cont);
        if (value is bool b)
        {
            return b ? 1 : 0;
        }
        if (value is string s)
        {
            s = s.Trim().ToUpperInvariant();
            return s == "1" || s == "J" || s == "T" || s == "TRUE" ? 1 : 0;
        }
        return IsNumber(value) && Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0 ? 1 : 0;
    }

    /// <summary>A copy of the values of every record of table tableNr, in record number order.</summary>
    private static List<Dictionary<int, object>> Records(int tableNr)
    {
        lock (store)
        {
            return OpenTable(tableNr).Rows.Values.Select(row => new Dictionary<int, object>(row)).ToList();
        }
    }

    /// <summary>Adds a record with the given values to table tableNr through the record functions (DataChanged fires).</summary>
    private static void AddRecord(int tableNr, Dictionary<int, object> values) => StoreRecord(tableNr, record => false, values);

    private static Table OpenTable(int tableNr)
    {
        if (!tables.TryGetValue(tableNr, out Table table))
        {
            table = new Table { Ident = tableNr * 1000 };
            if (DataFolder() != "")
            {
                table.File = Path.Combine(DataFolder(), table.Ident + ".records");
                if (File.Exists(table.File))
                {
                    foreach (string line in File.ReadAllLines(table.File, Encoding.UTF8))
                    {
                        Replay(table, line.Split('\t'));
                    }
                }
            }
            if (tableNr == 17)
            {
                ShipCountries(table);
            }
            tables[tableNr] = table;
        }
        return table;
    }

    /// <summary>
    /// The rows of the country table (17) that the real database ships and the program reads
    /// after every login (OnLoginCompleted's currency checks), in their plainest form: the code
    /// (17000) and today's currency (17003) of Croatia, Sierra Leone, Curacao, Sint Maarten and
    /// Bulgaria. The first open of the table writes those it lacks.
    /// </summary>
    private static void ShipCountries(Table table)
    {
        var shipped = new Dictionary<int, string> { { 92, "EUR" }, { 264, "SLE" }, { 633, "XCG" }, { 634, "XCG" }, { 68, "EUR" } };
        foreach (var country in shipped)
        {
            if (!table.Rows.Values.Any(row => row.TryGetValue(17000, out object code) && Convert.ToInt32(code) == country.Key))
            {
                var values = new Dictionary<int, object> { { 17000, country.Key }, { 17003, country.Value } };
                int recno = table.NextRecno++;
                table.Rows[recno] = values;
                table.Version++;
                Append(table, "U\t" + recno + string.Concat(values.Select(v => "\t" + v.Key + "=" + Encode(v.Value))));
            }
        }
    }

    private static void Replay(Table table, string[] parts)
    {
        int number = int.Parse(parts[1], CultureInfo.InvariantCulture);
        switch (parts[0])
        {
            case "K":
                table.Keys[number] = parts.Skip(2).Select(p => int.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                break;
            case "U":
                table.Rows[number] = parts.Skip(2).ToDictionary(p => int.Parse(p.Substring(0, p.IndexOf('=')), CultureInfo.InvariantCulture), p => Decode(p.Substring(p.IndexOf('=') + 1)));
                table.NextRecno = Math.Max(table.NextRecno, number + 1);
                break;
            case "D":
                table.Rows.Remove(number);
                break;
        }
    }

    private static void Append(Table table, string line)
    {
        if (table.File != null)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(table.File));
            File.AppendAllText(table.File, line + "\n", Encoding.UTF8);
        }
    }

    /// <summary>A value as one tab-free word: its type letter, then its invariant text.</summary>
    private static string Encode(object value)
    {
        switch (value)
        {
            case string s: return "S" + s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
            case int i: return "I" + i.ToString(CultureInfo.InvariantCulture);
            case long l: return "L" + l.ToString(CultureInfo.InvariantCulture);
            case decimal d: return "M" + d.ToString(CultureInfo.InvariantCulture);
            case bool b: return b ? "B1" : "B0";
            case DateTime t: return "T" + t.Ticks.ToString(CultureInfo.InvariantCulture);
            default: return "S" + Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    private static object Decode(string word)
    {
        string text = word.Substring(1);
        switch (word[0])
        {
            case 'I': return int.Parse(text, CultureInfo.InvariantCulture);
            case 'L': return long.Parse(text, CultureInfo.InvariantCulture);
            case 'M': return decimal.Parse(text, CultureInfo.InvariantCulture);
            case 'B': return text == "1";
            case 'T': return new DateTime(long.Parse(text, CultureInfo.InvariantCulture));
            default:
                var sb = new StringBuilder();
                for (int i = 0; i < text.Length; i++)
                {
                    char c = text[i];
                    if (c == '\\' && i + 1 < text.Length)
                    {
                        c = text[++i];
                        c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                    }
                    sb.Append(c);
                }
                return sb.ToString();
        }
    }

    private static void Load(Table table, IntPtr prec, int recno)
    {
        var buffer = buffers[prec];
        buffer.Recno = recno;
        buffer.Values = new Dictionary<int, object>(table.Rows[recno]);
        WriteRecno(prec, recno);
    }

    private static void WriteRecno(IntPtr prec, int recno)
    {
        var rec = (REC)Marshal.PtrToStructure(prec, typeof(REC));
        rec.recno = recno;
        Marshal.StructureToPtr(rec, prec, false);
    }

    /// <summary>The records' sort keys (order fields, then recno) in ascending order.</summary>
    private static List<object[]> Sorted(Table table, int[] order)
    {
        string name = string.Join(",", order);
        if (table.SortedVersion != table.Version || table.SortedOrder != name)
        {
            table.Sorted = table.Rows.Keys.Select(recno => SortKey(table, order, recno)).ToList();
            table.Sorted.Sort((a, b) => Compare(a, b, int.MaxValue));
            table.SortedOrder = name;
            table.SortedVersion = table.Version;
        }
        return table.Sorted;
    }

    private static object[] SortKey(Table table, int[] order, int recno)
    {
        var row = table.Rows[recno];
        var key = new object[order.Length + 1];
        for (int i = 0; i < order.Length; i++)
        {
            row.TryGetValue(order[i], out key[i]);
        }
        key[order.Length] = recno;
        return key;
    }

    /// <summary>
    /// Index of the first key above position (or, with orEqual, at or above it). A position that
    /// is a prefix of a key sorts before every key that starts with it.
    /// </summary>
    private static int FirstAbove(List<object[]> sorted, object[] position, bool orEqual = false)
    {
        int low = 0, high = sorted.Count;
        while (low < high)
        {
            int mid = (low + high) / 2;
            int c = Compare(sorted[mid], position, int.MaxValue);
            if (c > 0 || (orEqual && c == 0))
            {
                high = mid;
            }
            else
            {
                low = mid + 1;
            }
        }
        return low;
    }

    private static int Compare(object[] a, object[] b, int count)
    {
        int n = Math.Min(count, Math.Min(a.Length, b.Length));
        for (int i = 0; i < n; i++)
        {
            int c = CompareValues(a[i], b[i]);
            if (c != 0)
            {
                return c;
            }
        }
        return count <= n ? 0 : a.Length.CompareTo(b.Length);
    }

    /// <summary>
    /// Numbers by value, dates by time, false before true, text by its characters; a missing
    /// value counts as the other side's empty value.
    /// </summary>
    private static int CompareValues(object a, object b)
    {
        a = a ?? Empty(b);
        b = b ?? Empty(a);
        if (IsNumber(a) && IsNumber(b))
        {
            return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
        }
        if (a is DateTime da && b is DateTime db)
        {
            return da.CompareTo(db);
        }
        if (a is bool ba && b is bool bb)
        {
            return ba.CompareTo(bb);
        }
        if ((IsNumber(a) || IsNumber(b)) && decimal.TryParse(Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal na)
            && decimal.TryParse(Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal nb))
        {
            return na.CompareTo(nb);
        }
        return string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
    }

    private static bool IsNumber(object value) => value is int || value is long || value is decimal || value is short || value is byte || value is double || value is float || value is uint || value is ulong;

    private static object Empty(object like) => like is string ? "" : like is DateTime ? DateTime.MinValue : like is bool ? false : 0;

    /// <summary>The data folder from wpc.ini ([INI] daten); "" keeps the records in memory only.</summary>
    private static string DataFolder()
    {
        return dataFolder ?? (dataFolder = ReadIni(IniFileHelper.GetWpcIniPath(), "INI", "daten") ?? "");
    }

    /// <summary>Forgets the open tables, so the next access reads them again from the data folder.</summary>
    private static void ResetStore()
    {
        lock (store)
        {
            tables.Clear();
            dataFolder = null;
        }
    }
}
