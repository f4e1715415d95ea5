// Stand-in for the native backend: the dialog engine, data-transfer blocks and string lists (see Module1.cs).

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ProfiCash.Common;
using ProfiCash.Common.Extensions;

public static unsafe partial class Module1
{
    /// <summary>
    /// Tracks open dialogs in a lock-guarded dictionary keyed by window handles drawn from a shared
    /// counter. dlg_create registers a dialog and hands it to a handler chosen by dialog number,
    /// while dlg_destroy closes the tables the dialog opened and drops it. getTableInfo opens a
    /// table on first request and caches it per dialog, but it does not cache tables for an unknown
    /// handle. Button 1 first writes every bound record buffer that holds values, taking the store
    /// lock per buffer, and only then runs the per-number handler. The dialog and its view model
    /// talk through the data-transfer block's registered callback using codes such as "rp", "nl",
    /// "rv" and "wv", plus named events. String lists are singly linked chains in HGlobal memory
    /// with ANSI keys, and emptying a list frees both the keys and the elements.
    /// </summary>
    private static readonly Dictionary<IntPtr, Dialog> dialogs = new Dictionary<IntPtr, Dialog>();

    private class Dialog
    {
        public int Nr;
        public IntPtr Dt;
        public IntPtr Window;
        public string Param;
        public readonly Dictionary<int, IntPtr[]> Tables = new Dictionary<int, IntPtr[]>();
        public Dictionary<IntPtr, RecordBuffer> Saved;
        public int Row = -1;
        public readonly HashSet<int> Marked = new HashSet<int>();
    }

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate string DialogCallback(int n, string s, string t);

    // ---- dialogs ----

    public static int dlg_create(ref IntPtr window, int dlgNr, IntPtr dataTransfer, string param)
    {
        var dialog = new Dialog { Nr = dlgNr, Dt = dataTransfer, Param = param };
        lock (dialogs)
        {
            window = new IntPtr(System.Threading.Interlocked.Increment(ref lastHandle));
            dialog.Window = window;
            dialogs[window] = dialog;
        }
        return Created(dialog);
    }

    /// <summary>
    /// Fills a new dialog's members, by dialog number, and answers what dlg_create answers for
    /// it: 1 for a dialog that needs nothing filled.
    /// </summary>
    private static int Created(Dialog dialog)
    {
        switch (dialog.Nr)
        {
            case 101: return LoginCreated(dialog);
            case 102: Created102(dialog); return 1;
            case 112: Created112(dialog); return 1;
            case 114: Created114(dialog); return 1;
            case 117: Created117(dialog); return 1;
            case 120: Created120(dialog); return 1;
            case 123: Created123(dialog); return 1;
            case 128: Created128(dialog); return 1;
            case 148:
            case 178:
            case 207: ShowCompany(dialog); return 1;
            case 154: Created154(dialog); return 1;
            case 131: Created131(dialog); return 1;
            case 136:
            case 318: CreatedKeyed(dialog); return 1;
            case 144: Created144(dialog); return 1;
            case 156: Created156(dialog); return 1;
            case 190: Created190(dialog); return 1;
            case 192: Created192(dialog); return 1;
            case 198: Created198(dialog); return 1;
            case 200: Created200(dialog); return 1;
            case 211: Created211(dialog); return 1;
            case 212: Created212(dialog); return 1;
            case 214: Created214(dialog); return 1;
            case 216: Created216(dialog); return 1;
            case 220: Created220(dialog); return 1;
            case 221: Created221(dialog); return 1;
            case 230: Created230(dialog); return 1;
            case 247: Created247(dialog); return 1;
            case 248: Created248(dialog); return 1;
            case 326: Created326(dialog); return 1;
            case 115: return CreatedMassSelection(dialog);
            case 116: return CreatedJobCreation(dialog);
            case 124: return CreatedJobExecution(dialog);
            case 133: return CreatedFetchJobs(dialog);
            case 134: return CreatedJobEdit(dialog);
            case 135: return CreatedExternalFile(dialog);
            case 171: return CreatedTransfer(dialog);
            case 201: return CreatedDispatcher(dialog);
            case 226: return CreatedAccounts(dialog, 6, PrepaidAccount);
            case 227: return CreatedStatements(dialog);
            case 229: return CreatedReleaseEbics(dialog);
            case 235: return CreatedAccounts(dialog, 12, d => ShowAccount(d, 12, 22, 24));
            case 243: return CreatedFinanceGroup(dialog);
            case 249: return CreatedForeignDispatcher(dialog);
            case 251: return CreatedRebooking(dialog);
            case 252: return CreatedCashManagement(dialog);
            case 253: return CreatedRelease(dialog);
            default:
                return 1;
        }
    }

    /// <summary>The dialog's own table handle and record buffer for table number tableNr.</summary>
    public static int getTableInfo(IntPtr window, int tableNr, ref IntPtr pdbf, ref IntPtr prec)
    {
        lock (dialogs)
        {
            dialogs.TryGetValue(window, out Dialog dialog);
            if (dialog == null || !dialog.Tables.TryGetValue(tableNr, out IntPtr[] pair))
            {
                pair = new IntPtr[2];
                xdb_open(tableNr, ref pair[0], ref pair[1]);
                dialog?.Tables.Add(tableNr, pair);
            }
            pdbf = pair[0];
            prec = pair[1];
            return 1;
        }
    }

    public static int dlg_destroy(void* dlg, int flag)
    {
        lock (dialogs)
        {
            if (dialogs.TryGetValue((IntPtr)dlg, out Dialog dialog))
            {
                foreach (var pair in dialog.Tables.Values)
                {
                    xdb_close((void*)pair[0], (void*)pair[1]);
                }
                dialogs.Remove((IntPtr)dlg);
                return Destroyed(dialog);
            }
            return 0;
        }
    }

    /// <summary>What dlg_destroy answers, by dialog number (above 0 the view model gets "afterdestroy" with it); 0 for most.</summary>
    private static int Destroyed(Dialog dialog)
    {
        switch (dialog.Nr)
        {
            case 116:
            case 124:
            case 216: return DestroyAnswer(dialog);
            default:
                return 0;
        }
    }

    /// <summary>
    /// A pressed button. Button 1 saves: a dialog bound to tables writes each filled record
    /// buffer to its table. Then Pressed answers.
    /// </summary>
    public static int dlg_button(void* dlg, int id)
    {
        Dialog dialog;
        IntPtr[][] bound;
        lock (dialogs)
        {
            if (!dialogs.TryGetValue((IntPtr)dlg, out dialog))
            {
                return 0;
            }
            loginConfirmed |= dialog.Nr == 101 && id == 1;
            bound = dialog.Tables.Values.ToArray();
        }
        if (id == 1)
        {
            foreach (var pair in bound)
            {
                bool filled;
                lock (store)
                {
                    filled = buffers[pair[1]].Values.Count > 0;
                }
                if (filled)
                {
                    xdb_upd_meld((void*)pair[0], (void*)pair[1], 0);
                }
            }
        }
        return Pressed(dialog, id);
    }

    /// <summary>
    /// What a pressed button does after saving, by dialog number (follow-up dialogs, what the
    /// dialog stores), and its answer: 2 for button 1 (1 in dialogs 101, 103 and 213, 0 in 212,
    /// by its tag in 115; 102, 116, 131, 136, 144 and 318 answer as their functions say),
    /// 1 for other buttons, 0 in dialog 220; the deletes of 114 (button 64) and 154 (button 1)
    /// answer 2 only where they deleted something, else 1.
    /// </summary>
    private static int Pressed(Dialog dialog, int id)
    {
        switch (dialog.Nr)
        {
            case 101: return LoginPressed(dialog, id);
            case 114:
                if (id == 1) Save114(dialog);
                if (id == 64) return Delete114(dialog);
                if (id == 56) Raise(dialog, "open_dlg_169", "169\t" + ReadMember(dialog, 5));
                goto default;
            case 117: Pressed117(dialog, id); goto default;
            case 119: Pressed119(dialog, id); goto default;
            case 120: Pressed120(dialog, id); goto default;
            case 128 when id == 1: Save128(dialog); goto default;
            case 123: Pressed123(dialog, id); goto default;
            case 148 when id == 1:
            case 178 when id == 1:
            case 207 when id == 1: SaveCompany(dialog); goto default;
            case 154 when id == 1: return MassDelete154(dialog);
            case 198: Pressed198(dialog, id); goto default;
            case 156 when id == 1: Save156(dialog); goto default;
            case 102: return Pressed102(dialog, id);
            case 112 when id == 1: Save112(dialog); goto default;
            case 131: return Pressed131(dialog, id);
            case 136:
            case 318: return PressedKeyed(dialog, id);
            case 144: return Pressed144(dialog, id);
            case 192: Pressed192(dialog, id); goto default;
            case 326 when id == 9: Reports326(dialog); goto default;
            case 200:
                if (id == 12) Raise(dialog, "open_new_editor", "");
                if (id == 11) Raise200Mandate(dialog);
                if (id == 10 && dialog.Param == "14000") Delete200Mandate(dialog);
                if (id == 13 || id == -99) Created200(dialog);
                goto default;
            case 212: return Pressed212(dialog, id);
            case 214:
                if (id == 1) Save214(dialog);
                if (id == 2) dlg_destroy((void*)dialog.Window, 0);
                goto default;
            case 211:
                if (id == 10 || id == 12 || id == 14 || id == 16) Raise(dialog, "open_dlg_247", "247");
                goto default;
            case 216 when id == 1: Raise(dialog, "open_dlg_249", "249"); goto default;
            case 220:
                if (id == 13) Orders220(dialog, ReadMember(dialog, 13));
                if (id == 16 && FirstCell(dialog, 14) != "" && Raise(dialog, "open_win_221", FirstCell(dialog, 14)) == "0:") Transfer(dialog);
                if (id >= 17 && id <= 19) Transfer(dialog);
                goto default;
            case 224:
                if (id == 11) Raise(dialog, "open_dlg_245", "");
                goto default;
            case 230:
                if (id == 1) Save230(dialog);
                if (id == 5) MoveSelected(dialog, 8, 4);
                if (id == 6) MoveSelected(dialog, 4, 8);
                goto default;
            case 248: Pressed248(dialog, id); goto default;
            case 115 when id == 1: return MassSelection(dialog);
            case 115 when id == 46: MassSelectionFile(dialog); goto default;
            case 116 when id == 1: return CreateJobs(dialog);
            case 201 when id == 1:
            case 249 when id == 1: StoreJobs(dialog); goto default;
            case 201 when id == 6 || id == 8: MarkRows(dialog, 4, id == 8); goto default;
            case 249 when id == 3: MarkRows(dialog, 18, null); goto default;
            case 124 when id == 1: Transfer(dialog); goto default;
            case 124 when id == 3: EditJob(dialog); goto default;
            case 124 when id == 5: DeleteJobs(dialog); goto default;
            case 124 when id == 9: MarkJobs(dialog); goto default;
            case 134 when id == 4: ShowJob(dialog); goto default;
            case 134 when id == 5: ChooseFile(dialog, 6); goto default;
            case 134 when id == 28: SaveJob(dialog); goto default;
            case 135 when id == 7: ChooseFile(dialog, 8); goto default;
            case 124 when id == JOB_TIMER_BUTTON: RunUnattended(dialog); goto default;
            case 226 when id == 6: PrepaidAccount(dialog); goto default;
            case 227 when id == 4: ShowAccount(dialog, 4, 13, 14); goto default;
            case 226 when id == 8: PrepaidProvider(dialog); goto default;
            case 227 when id == 1 || id == 8: Transfer(dialog); goto default;
            case 229 when id == 5: ReleaseEbicsBank(dialog); goto default;
            case 235 when id == 12: ShowAccount(dialog, 12, 22, 24); goto default;
            case 251 when id == 1: Raise(dialog, "open_dlg_116", "11"); goto default;
            case 251 when id == 4: RebookingGroup(dialog); goto default;
            case 252 when id == 30: CashManagementOverview(dialog); goto default;
            case 252 when id == 4: CashManagementAccount(dialog); goto default;
            case 252 when id == 17: CashManagementTarget(dialog); goto default;
            case 252 when id == 1: SaveCashManagement(dialog); goto default;
            case 253 when id == 12: ShowAccount(dialog, 12, 18, 19); goto default;
            case 253 when id == 1 || id == 16 || id == 22 || id == 23 || id == 26: Transfer(dialog); goto default;
            default:
                if (dialog.Nr == 220)
                {
                    return 0;
                }
                if (id != 1)
                {
                    return 1;
                }
                return dialog.Nr == 101 || dialog.Nr == 103 || dialog.Nr == 213 ? 1 : dialog.Nr == 212 ? 0 : 2;
        }
    }

    /// <summary>Keeps a copy of the dialog's record buffers (restoreAuftragRecord puts it back).</summary>
    public static void saveAuftragRecord(void* pdbf)
    {
        lock (dialogs)
        lock (store)
        {
            if (dialogs.TryGetValue((IntPtr)pdbf, out Dialog dialog))
            {
                dialog.Saved = dialog.Tables.Values.ToDictionary(p => p[1], p => new RecordBuffer { Recno = buffers[p[1]].Recno, Values = new Dictionary<int, object>(buffers[p[1]].Values) });
            }
        }
    }

    public static void restoreAuftragRecord(void* pdbf)
    {
        lock (dialogs)
        lock (store)
        {
            if (dialogs.TryGetValue((IntPtr)pdbf, out Dialog dialog) && dialog.Saved != null)
            {
                foreach (var saved in dialog.Saved)
                {
                    buffers[saved.Key].Recno = saved.Value.Recno;
                    buffers[saved.Key].Values = new Dictionary<int, object>(saved.Value.Values);
                    WriteRecno(saved.Key, saved.Value.Recno);
                }
            }
        }
    }

    public static int dlg_alive(void* doc)
    {
        lock (dialogs)
        {
            return dialogs.ContainsKey((IntPtr)doc) ? 0 : 1;
        }
    }

    public static int dlg_pruef_(void* dlg) => 1;
    public static int dlg_init(IntPtr dlg) => 1;
    /// <summary>A member's value changed (c: its id); what follows depends on the dialog: Changed.</summary>
    public static int dlg_char(void* dlg, int c)
    {
        Dialog dialog = Find(dlg);
        return dialog == null ? 0 : Changed(dialog, c);
    }

    /// <summary>What a member's change makes the dialog do, by dialog number; answers 0.</summary>
    private static int Changed(Dialog dialog, int id)
    {
        switch (dialog.Nr)
        {
            case 101: return LoginChanged(dialog, id);
            case 123:
                if (id == 8) Load123(dialog, ReadMember(dialog, 8) ?? "");
                return 0;
            case 198:
                if (id == 4) Entries198(dialog, ReadMember(dialog, 4));
                return 0;
            case 248:
                if (id == 10) PayeeChosen(dialog, ReadMember(dialog, 10));
                return 0;
            case 136:
            case 318: ShowKeyed(dialog, id); return 0;
            default:
                return 0;
        }
    }
    public static int dlg_focus_on(void* dlg, int id) => 0;
    public static int dlg_focus_off(void* dlg, int id) => 0;
    /// <summary>
    /// A table's selection (a 101: row b chosen when c is 1, no longer chosen when 0; a 102: no row
    /// chosen): the dialog keeps its chosen row (-1 for none). Answers 0.
    /// </summary>
    public static int xtb_user(void* pTb, int a, int b, int c)
    {
        Dialog dialog = Find(pTb);
        if (dialog != null && (a == 102 || (a == 101 && (c != 0 || dialog.Row == b))))
        {
            dialog.Row = a == 101 && c != 0 ? b : -1;
        }
        return 0;
    }
    public static void api_msg_fkt(uint drawing_area, ushort msg, ushort p1, uint p2) { }

    // ---- data transfer blocks and string lists ----

    public static datatransfer* dt_create()
    {
        var dt = (datatransfer*)Marshal.AllocHGlobal(sizeof(datatransfer));
        *dt = default(datatransfer);
        return dt;
    }

    public static void dt_destroy(datatransfer* dt)
    {
        if (dt != null)
        {
            Marshal.FreeHGlobal((IntPtr)dt);
        }
    }

    public static void dt_test(datatransfer* dt) { }

    public static void dt_register_callback(datatransfer* dt, void* fn) => dt->callback = (IntPtr)fn;

    public static void dt_write_pointer(datatransfer* dt, void* p) => dt->pointer = (IntPtr)p;

    private static string CallDialog(IntPtr dt, int n, string s, string t)
    {
        var block = (datatransfer*)dt;
        return block == null || block->callback == IntPtr.Zero ? null
            : (string)Marshal.GetDelegateForFunctionPointer(block->callback, typeof(DialogCallback)).DynamicInvoke(n, s, t);
    }

    // ---- the members of a dialog's view model, through its data-transfer callback ----

    /// <summary>
    /// Fills list member id with the entries: asks the member for its string list ("rp"),
    /// empties it, appends the entries and tells the member that its list is new ("nl").
    /// </summary>
    private static void FillList(Dialog dialog, int id, IEnumerable<string> entries)
    {
        var list = ListOf(dialog, id);
        if (list == null)
        {
            return;
        }
        EmptyList(list);
        foreach (string entry in entries)
        {
            xvt_slist_add(list, entry, 0);
        }
        CallDialog(dialog.Dt, id, "nl", "");
    }

    /// <summary>The native string list of list member id, which the member hands over on "rp"; null when it has none.</summary>
    private static s_slist* ListOf(Dialog dialog, int id)
    {
        var block = (datatransfer*)dialog.Dt;
        if (block == null)
        {
            return null;
        }
        block->pointer = IntPtr.Zero;
        CallDialog(dialog.Dt, id, "rp", "");
        return (s_slist*)block->pointer;
    }

    /// <summary>Frees the elements of a native string list and leaves it empty.</summary>
    private static void EmptyList(s_slist* list)
    {
        for (s_slist_elt* elt = list->head, next; elt != null; elt = next)
        {
            next = elt->next;
            Marshal.FreeHGlobal((IntPtr)elt->key);
            Marshal.FreeHGlobal((IntPtr)elt);
        }
        list->head = null;
    }

    /// <summary>The value of member id as its view model reads it ("rv"), without the "0:"; null when it has none.</summary>
    private static string ReadMember(Dialog dialog, int id)
    {
        string answer = CallDialog(dialog.Dt, id, "rv", "");
        return answer != null && answer.StartsWith("0:") ? answer.Substring(2) : null;
    }

    /// <summary>Writes the value of member id ("wv").</summary>
    private static void WriteMember(Dialog dialog, int id, string value) => CallDialog(dialog.Dt, id, "wv", value ?? "");

    /// <summary>Raises a custom callback of the dialog's view model, such as "open_dlg_117".</summary>
    private static string Raise(Dialog dialog, string name, string parameter = "") => CallDialog(dialog.Dt, -1, name, parameter);

    /// <summary>The open dialog with window handle dlg, or null.</summary>
    private static Dialog Find(void* dlg)
    {
        lock (dialogs)
        {
            dialogs.TryGetValue((IntPtr)dlg, out Dialog dialog);
            return dialog;
        }
    }

    public static s_slist* xvt_slist_create()
    {
        var list = (s_slist*)Marshal.AllocHGlobal(sizeof(s_slist));
        list->head = null;
        list->magic = 0x534c;
        return list;
    }

    public static void xvt_slist_destroy(s_slist* sl)
    {
        if (sl == null)
        {
            return;
        }
        EmptyList(sl);
        Marshal.FreeHGlobal((IntPtr)sl);
    }

    public static int xvt_slist_count(s_slist* sl)
    {
        int count = 0;
        for (s_slist_elt* elt = sl == null ? null : sl->head; elt != null; elt = elt->next)
        {
            count++;
        }
        return count;
    }

    /// <summary>Appends an element with an ANSI copy of key.</summary>
    public static int xvt_slist_add(s_slist* sl, string key, int data)
    {
        var elt = (s_slist_elt*)Marshal.AllocHGlobal(sizeof(s_slist_elt));
        elt->next = null;
        elt->key = (sbyte*)Marshal.StringToHGlobalAnsi(key ?? "");
        elt->data = (IntPtr)data;
        elt->selected = 0;
        s_slist_elt** last = &sl->head;
        while (*last != null)
        {
            last = &(*last)->next;
        }
        *last = elt;
        return 1;
    }

    /// <summary>Frees a native char buffer.</summary>
    public static void oo(sbyte* p)
    {
        if (p != null)
        {
            Marshal.FreeHGlobal((IntPtr)p);
        }
    }

    public static void __ExceptionPtrCopy(void* dst, void* src)
    {
        if (dst != null && src != null)
        {
            *(long*)dst = *(long*)src;
        }
    }

    public static void __ExceptionPtrDestroy(void* p) { }
}
