// Stand-in for the native backend: the callbacks it raises into the managed side besides the
// dialog callbacks (message boxes and questions, Ask5, Ask128, the pick list, status info, file
// requests, log viewer, print preview, status line, backend log and the service calls through
// CallCSharp), and the native blocks they carry (see Module1.cs).

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ProfiCash.Common;
using DOC = ProfiCash.Common.Datatypes.DOC;
using DOC_EINGABE = ProfiCash.Common.Datatypes.DOC_EINGABE;
using DOC_INFO = ProfiCash.Common.Datatypes.DOC_INFO;
using DOC_PICKLIST = ProfiCash.Common.Datatypes.DOC_PICKLIST;

public static unsafe partial class Module1
{
    // DatabaseCallbacks.DelegateTypeEnum values raised through CallCSharp (besides the login's)
    private const int DLG_UpdateDashboard = 7, DLGT_SetCurrentUser = 15;
    // DatabaseCallbacks.Defines: DOC_INFO.art of the status info
    private const short DOC_OPEN = 12, DOC_UPDATE = 13, DOC_CLOSE = 14;
    // DatabaseCallbacks.ErrorCodes.Ok (file requests) and DialogResult.YES (questions)
    private const int FILE_OK = 0, ASK_YES = 0;

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void MessageCallback(string message);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate int AskCallback(string lblDefault, string lbl2, string lbl3, string message);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate int Ask5Callback(string defaultButton, string button1, string button2, string button3, string button4, string title, string text, uint uType, uint uAction, string textcheckbox, IntPtr isChecked);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void Ask128Callback(string parameter);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate int PicklistCallback(IntPtr pDocPicklist);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void StatusInfoCallback(IntPtr pInfoDoc);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate int FileOpenCallback(string title, IntPtr pFilter, IntPtr pFilename, IntPtr pPath, IntPtr pExt);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate int FileSaveCallback(string title, IntPtr pFilter, IntPtr pFilename, IntPtr pPath, IntPtr pExt, string defaultExt);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void DocumentCallback(IntPtr pDoc, string title);

    /// <summary>
    /// Keeps the logged-in user as company number, user name and login time (for the backup,
    /// the company deletion, the protocols and the logged-in users' list) and tells the managed side who it is (SetCurrentUser,
    /// "company:user"). The login calls it once the user is known.
    /// </summary>
    private static void LoggedIn(string company, string user)
    {
        loggedIn = new[] { company, user, ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString() };
        CallCSharpText(DLGT_SetCurrentUser, company + ":" + user);
    }

    /// <summary>Raises CallCSharp with p2 = the address of an ANSI copy of text (the native side's pointers fit in an int).</summary>
    private static int CallCSharpText(int p1, string text)
    {
        IntPtr p = Marshal.StringToHGlobalAnsi(text);
        try
        {
            return (int?)Call("CallCSharp", typeof(CallCSharpCallback), p1, unchecked((int)(long)p)) ?? 0;
        }
        finally
        {
            Marshal.FreeHGlobal(p);
        }
    }

    /// <summary>A note, warning or error box, the status line or the backend log: callback name XvtDmPostNote, XvtDmPostWarning, XvtDmPostError, Sysmeld or PC12Log.</summary>
    private static void Message(string name, string message) => Call(name, typeof(MessageCallback), message);

    /// <summary>A yes/no question (XvtDmPostAsk); true for yes, and when no one is there to ask.</summary>
    private static bool Ask(string message, string yes, string no) => ((int?)Call("XvtDmPostAsk", typeof(AskCallback), yes, no, null, message) ?? ASK_YES) == ASK_YES;

    /// <summary>
    /// The question with up to five buttons (DmPostAsk5): the default button, then buttons 1 to 4
    /// (null: not shown). Answers the pressed button (1 the default, 2–5 buttons 1–4), 0 when none
    /// was pressed or no one is there to ask.
    /// </summary>
    private static int Ask5(string title, string text, string defaultButton, string button1, string button2, string button3, string button4)
        => (int?)Call("DmPostAsk5", typeof(Ask5Callback), defaultButton, button1, button2, button3, button4, title, text, 0u, 0u, null, IntPtr.Zero) ?? 0;

    /// <summary>
    /// The input dialog (DmPostAsk128, dialog 128: Created128, Save128) for the block: its
    /// address goes as the parameter, and the block comes back as the dialog left it.
    /// </summary>
    private static DOC_EINGABE Ask128(DOC_EINGABE input)
    {
        IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DOC_EINGABE)));
        try
        {
            Marshal.StructureToPtr(input, p, false);
            Call("DmPostAsk128", typeof(Ask128Callback), ((long)p).ToString());
            return (DOC_EINGABE)Marshal.PtrToStructure(p, typeof(DOC_EINGABE));
        }
        finally
        {
            Marshal.FreeHGlobal(p);
        }
    }

    // the input dialog's (128) members: the captions and the inputs of its four lines, and the checkbox
    private static readonly int[] ASK128_TEXTS = { 3, 6, 9, 13 }, ASK128_INPUTS = { 4, 7, 10, 14 };
    private const int ASK128_CHECKBOX = 12;

    /// <summary>
    /// The input dialog (128) opened for a DOC_EINGABE block (its address the parameter): each
    /// line with a caption shows the caption and its input, the checkbox its state.
    /// </summary>
    private static void Created128(Dialog dialog)
    {
        if (!long.TryParse(dialog.Param, out long address) || address == 0)
        {
            return;
        }
        var input = (DOC_EINGABE)Marshal.PtrToStructure(new IntPtr(address), typeof(DOC_EINGABE));
        string[] texts = { input.f_text1, input.f_text2, input.f_text3, input.f_text4 };
        string[] values = { input.eingabe1, input.eingabe2, input.eingabe3, input.eingabe4 };
        for (int i = 0; i < 4; i++)
        {
            string shown = string.IsNullOrEmpty(texts[i]) ? "0" : "1";
            WriteMember(dialog, ASK128_TEXTS[i], texts[i]);
            WriteMember(dialog, ASK128_INPUTS[i], values[i]);
            CallDialog(dialog.Dt, ASK128_TEXTS[i], "vi", shown);
            CallDialog(dialog.Dt, ASK128_INPUTS[i], "vi", shown);
        }
        WriteMember(dialog, ASK128_CHECKBOX, input.checked4 != 0 ? "1" : "0");
        CallDialog(dialog.Dt, ASK128_CHECKBOX, "vi", string.IsNullOrEmpty(input.f_text_checkbox) ? "0" : "1");
    }

    /// <summary>The input dialog (128), OK: the inputs and the checkbox go back into its block, with ok = 1.</summary>
    private static void Save128(Dialog dialog)
    {
        if (!long.TryParse(dialog.Param, out long address) || address == 0)
        {
            return;
        }
        var p = new IntPtr(address);
        var input = (DOC_EINGABE)Marshal.PtrToStructure(p, typeof(DOC_EINGABE));
        input.eingabe1 = ReadMember(dialog, ASK128_INPUTS[0]) ?? input.eingabe1;
        input.eingabe2 = ReadMember(dialog, ASK128_INPUTS[1]) ?? input.eingabe2;
        input.eingabe3 = ReadMember(dialog, ASK128_INPUTS[2]) ?? input.eingabe3;
        input.eingabe4 = ReadMember(dialog, ASK128_INPUTS[3]) ?? input.eingabe4;
        input.checked4 = ReadMember(dialog, ASK128_CHECKBOX) == "1" ? 1 : 0;
        input.ok = 1;
        Marshal.StructureToPtr(input, p, false);
    }

    /// <summary>
    /// The pick list (Dlg158Profi12) with the rows (columns separated by tabs); answers the index
    /// of the picked row, -1 when none was picked, or null when no one is there to ask.
    /// </summary>
    private static int? PickList(string title, int columns, IList<string> rows)
    {
        s_slist* list = xvt_slist_create();
        foreach (string row in rows)
        {
            xvt_slist_add(list, row, 0);
        }
        var pick = new DOC_PICKLIST { titel = title, slist = (IntPtr)list, AnzTabStops = columns - 1, TabStops = new int[8] };
        for (int i = 0; i < columns - 1; i++)
        {
            pick.TabStops[i] = (i + 1) * 20;
        }
        IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DOC_PICKLIST)));
        try
        {
            Marshal.StructureToPtr(pick, p, false);
            int? ok = (int?)Call("Dlg158Profi12", typeof(PicklistCallback), p);
            if (ok == null)
            {
                return null;
            }
            pick = (DOC_PICKLIST)Marshal.PtrToStructure(p, typeof(DOC_PICKLIST));
            var picked = (s_slist*)pick.slist;
            if (ok != 1 || picked == null || picked == list || picked->head == null)
            {
                return -1;
            }
            string key = new string(picked->head->key);
            xvt_slist_destroy(picked);
            return rows.IndexOf(key);
        }
        finally
        {
            xvt_slist_destroy(list);
            Marshal.FreeHGlobal(p);
        }
    }

    /// <summary>Opens (DOC_OPEN), updates (DOC_UPDATE) or closes (DOC_CLOSE) the status info with a title and up to five lines.</summary>
    private static void Status(short art, string title, params string[] lines)
    {
        var info = new DOC_INFO
        {
            art = art, titel = title ?? "", button = "",
            text1 = lines.ElementAtOrDefault(0) ?? "", text2 = lines.ElementAtOrDefault(1) ?? "", text3 = lines.ElementAtOrDefault(2) ?? "",
            text4 = lines.ElementAtOrDefault(3) ?? "", text5 = lines.ElementAtOrDefault(4) ?? "",
        };
        IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DOC_INFO)));
        try
        {
            Marshal.StructureToPtr(info, p, false);
            Call("StatusInfoDialog", typeof(StatusInfoCallback), p);
        }
        finally
        {
            Marshal.FreeHGlobal(p);
        }
    }

    /// <summary>
    /// Asks for a file to open (DmPostFileOpen) or to save (DmPostFileSave, with its default
    /// extension), starting in folder with the proposed file name. Answers the chosen path, null
    /// when the request was cancelled, or folder and proposed name when no one is there to ask.
    /// </summary>
    private static string AskFile(string title, string filter, string folder, string proposed = "", string saveExt = null)
    {
        IntPtr pFilter = Marshal.AllocHGlobal(filter.Length + 2), pName = Marshal.AllocHGlobal(257), pPath = Marshal.AllocHGlobal(261), pExt = Marshal.AllocHGlobal(256);
        try
        {
            byte[] filterBytes = Encodings.BackendEncoding.GetBytes(filter.Replace('|', '\0') + "\0\0");
            Marshal.Copy(filterBytes, 0, pFilter, Math.Min(filterBytes.Length, filter.Length + 2));
            WriteAnsi(pName, proposed, 257);
            WriteAnsi(pPath, folder, 261);
            WriteAnsi(pExt, "", 256);
            object answer = saveExt == null
                ? Call("DmPostFileOpen", typeof(FileOpenCallback), title, pFilter, pName, pPath, pExt)
                : Call("DmPostFileSave", typeof(FileSaveCallback), title, pFilter, pName, pPath, pExt, saveExt);
            if (answer == null)
            {
                return Path.Combine(folder, proposed);
            }
            return (int)answer == FILE_OK ? Path.Combine(Marshal.PtrToStringAnsi(pPath), Marshal.PtrToStringAnsi(pName)) : null;
        }
        finally
        {
            Marshal.FreeHGlobal(pFilter);
            Marshal.FreeHGlobal(pName);
            Marshal.FreeHGlobal(pPath);
            Marshal.FreeHGlobal(pExt);
        }
    }

    private static void WriteAnsi(IntPtr buffer, string value, int size)
    {
        var bytes = new byte[size];
        PutString(bytes, value, size);
        Marshal.Copy(bytes, 0, buffer, size);
    }

    /// <summary>Hands a document to the log viewer (ShowLog) or the print preview (PrintPreview).</summary>
    private static void ShowDocument(string name, string title, IEnumerable<string> lines, bool isFile = false)
        => Call(name, typeof(DocumentCallback), Document(title, lines, isFile), title);

    /// <summary>The documents handed out; the viewers read them after the call, so they live for the run.</summary>
    private static readonly List<IntPtr> documents = new List<IntPtr>();

    /// <summary>
    /// A native DOC with the lines as a linked list of LST_NODE (each line a marker byte, 0x80
    /// plain or 'F' bold for a line starting with "F:", then its text).
    /// </summary>
    private static IntPtr Document(string title, IEnumerable<string> lines, bool isFile)
    {
        var all = lines.ToList();
        IntPtr next = IntPtr.Zero;
        for (int i = all.Count - 1; i >= 0; i--)
        {
            bool bold = all[i].StartsWith("F:");
            byte[] text = Encodings.BackendEncoding.GetBytes(bold ? all[i].Substring(2) : all[i]);
            IntPtr line = Marshal.AllocHGlobal(text.Length + 2);
            Marshal.WriteByte(line, bold ? (byte)'F' : (byte)0x80);
            Marshal.Copy(text, 0, line + 1, text.Length);
            Marshal.WriteByte(line, text.Length + 1, 0);
            IntPtr node = Marshal.AllocHGlobal(2 * IntPtr.Size);
            Marshal.WriteIntPtr(node, line);
            Marshal.WriteIntPtr(node, IntPtr.Size, next);
            next = node;
        }
        var doc = new DOC { nlines = all.Count, lines = next, dlgbox_title = title ?? "", datei_dir = "", suchtext = "", frei = "", is_datei = isFile ? 1 : 0 };
        IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DOC)));
        Marshal.StructureToPtr(doc, p, false);
        lock (documents)
        {
            documents.Add(p);
        }
        return p;
    }
}
