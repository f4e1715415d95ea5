// Stand-in for the native backend (Module1 of the legacy core) that DatabaseCallbacks (002)
// calls: program start and end, login, the INI functions, the dialog engine, the string lists
// and data-transfer blocks, and the banking, print and batch functions. Only the record
// functions (Module1.Records.cs), the INI functions and the banking helpers (bank code check,
// IBAN, bank name and BIC, file checksum) do real work; the rest shows nothing and answers
// what its callers take for success. The licence check never passes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ProfiCash.Common;
using ProfiCash.Common.Extensions;

public static unsafe partial class Module1
{
    private static readonly Dictionary<string, IntPtr> callbacks = new Dictionary<string, IntPtr>();
    private static readonly Dictionary<IntPtr, Dialog> dialogs = new Dictionary<IntPtr, Dialog>();

    // DatabaseCallbacks.DelegateTypeEnum values that the login raises through CallCSharp
    private const int DLGT_LOGIN_SUCCESS = 1, DLGT_LOGIN_PRE = 2;

    private class Dialog
    {
        public int Nr;
        public IntPtr Dt;
        public readonly Dictionary<int, IntPtr[]> Tables = new Dictionary<int, IntPtr[]>();
        public Dictionary<IntPtr, RecordBuffer> Saved;
    }

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void DataChangedCallback(int mode, IntPtr pdbf, IntPtr prec, int ident);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate int CallCSharpCallback(int p1, int p2);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate string DialogCallback(int n, string s, string t);

    // ---- callbacks into the managed side ----

    /// <summary>Keeps the function pointer of a managed callback under its name.</summary>
    public static void set_callback(string name, IntPtr fn)
    {
        lock (callbacks)
        {
            callbacks[name] = fn;
        }
    }

    private static object Call(string name, Type type, params object[] args)
    {
        IntPtr fn;
        lock (callbacks)
        {
            if (!callbacks.TryGetValue(name, out fn) || fn == IntPtr.Zero)
            {
                return null;
            }
        }
        return Marshal.GetDelegateForFunctionPointer(fn, type).DynamicInvoke(args);
    }

    private static void DataChanged(int mode, IntPtr pdbf, IntPtr prec, int ident) => Call("DataChanged", typeof(DataChangedCallback), mode, pdbf, prec, ident);

    // ---- program, session, licence ----

    public static int InitPrg(byte[] appVersion, byte[] appVersionAndTitle, byte[] copyright)
    {
        ResetStore();
        return 1;
    }

    public static int ClosePrg(int code)
    {
        ResetStore();
        return 1;
    }

    public static int OpenDataBase(int nr) => 1;

    /// <summary>Records are written through at once, so there is nothing left to flush.</summary>
    public static int CloseDataBase() => 1;

    public static int InitDatabase(ref IntPtr pcode, ref IntPtr pcodeDef) => 0;

    /// <summary>Licence check: never licensed.</summary>
    public static int gad_version_check(uint cVersion) => 0;

    /// <summary>Auto-login: 1 when the company (table 30000) has the user (table 32000).</summary>
    public static int Logon(byte[] companyNr, byte[] userName)
    {
        int.TryParse(companyNr.AsString().Trim(), out int company);
        return FindUser(company, userName.AsString()) != null ? 1 : 0;
    }

    /// <summary>
    /// Login: asks dialog win's view model to open the login dialog (101); when that was
    /// confirmed, writes the company number and the user name (the first company that has a
    /// user, and its first user) and answers 1.
    /// </summary>
    public static int logon(IntPtr win, byte[] company, byte[] user)
    {
        Dialog dialog;
        lock (dialogs)
        {
            dialogs.TryGetValue(win, out dialog);
            loginConfirmed = false;
        }
        Call("CallCSharp", typeof(CallCSharpCallback), DLGT_LOGIN_PRE, 0);
        if (dialog != null)
        {
            CallDialog(dialog.Dt, -1, "open_dlg_101", "");
        }
        string[] found = loginConfirmed ? FindUser(null, null) : null;
        if (found == null)
        {
            return 0;
        }
        PutString(company, found[0], company.Length);
        PutString(user, found[1], user.Length);
        Call("CallCSharp", typeof(CallCSharpCallback), DLGT_LOGIN_SUCCESS, 0);
        return 1;
    }

    /// <summary>Set when button 1 (OK) of a login dialog (101) is pressed.</summary>
    private static bool loginConfirmed;

    /// <summary>Company number and user name of the first user (of the given company and name).</summary>
    private static string[] FindUser(int? company, string name)
    {
        IntPtr users = IntPtr.Zero, userRec = IntPtr.Zero, companies = IntPtr.Zero, companyRec = IntPtr.Zero;
        xdb_open(32, ref users, ref userRec);
        xdb_open(30, ref companies, ref companyRec);
        try
        {
            for (int ok = xdb_move((void*)users, (void*)userRec, 0, MOVE_FIRST); ok != 0; ok = xdb_move((void*)users, (void*)userRec, 0, MOVE_NEXT))
            {
                object nr = field_get(32000, (void*)userRec), userName = field_get(32001, (void*)userRec);
                if (nr == null || (company != null && Convert.ToInt32(nr) != company) || (name != null && !string.Equals(Convert.ToString(userName), name, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                if (xdb_seek((void*)companies, (void*)companyRec, 0, new[] { 30000 }, new[] { nr }, SEEK_EQUAL) != 0)
                {
                    return new[] { Convert.ToString(nr), Convert.ToString(userName) };
                }
            }
            return null;
        }
        finally
        {
            xdb_close((void*)users, (void*)userRec);
            xdb_close((void*)companies, (void*)companyRec);
        }
    }

    // ---- dialogs ----

    public static int dlg_create(ref IntPtr window, int dlgNr, IntPtr dataTransfer, string param)
    {
        lock (dialogs)
        {
            window = new IntPtr(System.Threading.Interlocked.Increment(ref lastHandle));
            dialogs[window] = new Dialog { Nr = dlgNr, Dt = dataTransfer };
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
            }
            return 0;
        }
    }

    /// <summary>
    /// A pressed button. Button 1 saves: a dialog bound to tables writes each filled record
    /// buffer to its table. Answers 2 for button 1 (1 in dialogs 101, 103 and 213, 0 in 212),
    /// 1 for other buttons, 0 in dialog 220.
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
    public static int dlg_char(void* dlg, int c) => 0;
    public static int dlg_focus_on(void* dlg, int id) => 0;
    public static int dlg_focus_off(void* dlg, int id) => 0;
    public static int xtb_user(void* pTb, int a, int b, int c) => 0;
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
        for (s_slist_elt* elt = sl->head, next; elt != null; elt = next)
        {
            next = elt->next;
            Marshal.FreeHGlobal((IntPtr)elt->key);
            Marshal.FreeHGlobal((IntPtr)elt);
        }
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

    // ---- INI ----

    // the INI files are numbered as ProfiCash.Interfaces.Services.ConfigFile lists them
    private const int EinstellIni = 8;

    /// <summary>INI file 0 is wpc.ini; file n is config{n}.ini in the data folder.</summary>
    public static int ReadStringFromINI(int file, byte[] section, byte[] key, byte[] result, int size)
    {
        string value = ReadIni(IniFile(file), section.AsString(), key.AsString()) ?? "";
        PutString(result, value, size);
        return value.Length;
    }

    public static int WriteStringToINI(int file, byte[] section, byte[] key, byte[] value)
    {
        WriteIni(IniFile(file), section.AsString(), key.AsString(), value.AsString());
        return 1;
    }

    public static int get_int_from_einstell_ini(byte[] section, byte[] entry, int defaultValue)
        => int.TryParse(ReadIni(IniFile(EinstellIni), section.AsString(), entry.AsString()), out int value) ? value : defaultValue;

    public static int put_int_to_einstell_ini(byte[] section, byte[] entry, int value)
    {
        WriteIni(IniFile(EinstellIni), section.AsString(), entry.AsString(), value.ToString());
        return 1;
    }

    private static string IniFile(int file) => file == 0 ? IniFileHelper.GetWpcIniPath() : Path.Combine(DataFolder(), "config" + file + ".ini");

    private static string ReadIni(string path, string section, string key) => IniFileHelper.ReadValue(section, key, path, null);

    private static void WriteIni(string path, string section, string key, string value)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        new IniFileHelper(path).IniWriteValue(section, key, value);
    }

    private static void PutString(byte[] buffer, string value, int size)
    {
        byte[] bytes = Encodings.BackendEncoding.GetBytes(value);
        int length = Math.Max(0, Math.Min(bytes.Length, Math.Min(size, buffer.Length) - 1));
        Array.Copy(bytes, buffer, length);
        buffer[length] = 0;
    }

    // ---- banking helpers ----

    /// <summary>A bank code is valid when it has 8 digits.</summary>
    public static int blz_is_ok(int nr) => nr >= 10000000 && nr <= 99999999 ? 1 : 0;

    /// <summary>German IBAN: DE, the ISO 7064 mod 97-10 check digits, the 8-digit bank code and the 10-digit account.</summary>
    public static int berechne_iban_DE(byte[] iban, double blz, double kto)
    {
        string bank = ((long)blz).ToString("D8"), account = ((long)kto).ToString(), bic = null, result = null;
        if (SepaTools.Instance.ConvertBlzKonto(ref bank, ref account, ref bic, ref result) == (int)SepaTools.ErrorCode.ALL_OK)
        {
            PutString(iban, result, iban.Length);
        }
        return 1;
    }

    /// <summary>
    /// Name (15001) and BIC (15004) of the bank record (table 15000) with bank code blz, or with
    /// BIC bic when blz is 0. Answers 0 and leaves the buffers as they are when there is none.
    /// </summary>
    public static int get_bankname_bic(byte[] bic, int blz, byte[] kto, byte[] name, byte[] bicOut)
    {
        string wanted = bic.AsString().Trim();
        IntPtr banks = IntPtr.Zero, bank = IntPtr.Zero;
        xdb_open(15, ref banks, ref bank);
        try
        {
            for (int ok = xdb_move((void*)banks, (void*)bank, 0, MOVE_FIRST); ok != 0; ok = xdb_move((void*)banks, (void*)bank, 0, MOVE_NEXT))
            {
                string found = Convert.ToString(field_get(15004, (void*)bank)) ?? "";
                if (blz != 0 ? Convert.ToInt32(field_get(15000, (void*)bank)) == blz : wanted.Length > 0 && string.Equals(found.Trim(), wanted, StringComparison.OrdinalIgnoreCase))
                {
                    if (name != null)
                    {
                        PutString(name, Convert.ToString(field_get(15001, (void*)bank)) ?? "", name.Length);
                    }
                    if (bicOut != null)
                    {
                        PutString(bicOut, found, bicOut.Length);
                    }
                    return 1;
                }
            }
            return 0;
        }
        finally
        {
            xdb_close((void*)banks, (void*)bank);
        }
    }

    /// <summary>
    /// CRC-32 of a file (a name without a folder is taken from the data folder); 0 when there is
    /// no such file.
    /// </summary>
    public static int dta_checksum(byte[] file)
    {
        string path = file.AsString();
        path = Path.IsPathRooted(path) ? path : Path.Combine(DataFolder(), path);
        if (!File.Exists(path))
        {
            return 0;
        }
        uint crc = 0xFFFFFFFF;
        foreach (byte b in File.ReadAllBytes(path))
        {
            crc ^= b;
            for (int bit = 0; bit < 8; bit++)
            {
                crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
        }
        return unchecked((int)~crc);
    }

    // ---- banking helpers, print, batch and maintenance: nothing done ----

    public static int is_zv_job(uint nArt) => 1;
    public static int mit_assistent() => 0;
    public static int frm_loeschen() => 0;
    public static void frm_reorg() { }
    public static int daten_sichern(int flag) => 0;
    public static int daten_ruecksichern(int flag, byte[] filename) => 0;
    public static void gad_start_OnlineSupport() { }
    public static int gad_getOnlineSupportUrl(byte[] url, byte[] phone) => 0;
    public static int show_file_ptk(int kontotyp, int pKontonummer, int pBlz, int display_mode) => 0;
    public static int ptk_select() => 0;
    public static int del_ptk_bis_pc12(IntPtr win, byte[] file) => 0;
    public static int show_angemeldete_user_12(byte[] users, int size) => 0;
    public static int add_IBAN_BIC(int kontotyp, int pKontonummer, int pIban) => 0;
    public static void export_dbase_dateien() { }
    public static void datenuebernahme_aus_AZV(void* pDBf) { }
    public static int his_2_izv(int konto_typ, int aud_id) => 0;
    public static int his_2_azv(int konto_typ, int aud_id) => 0;
    public static int kto_vorbeleg(int kto_typ, int kto_nummer, void* pDlg, void* pService) => 0;
    public static int pc12_check_upd_mwst() => 1;
    public static int dfue_aktiv(int aKonto, int aFlag) => 0;
    public static int drop_files(IntPtr win, int mode, int count, byte[] files) => 0;
    public static int dta_einlesen(IntPtr win, int tag, byte[] file) => 0;
    public static int sta_einlesen(byte[] file) => 0;
    public static int get_blz(byte[] bankId) => 0;
    public static int berechne_SEPA_LS_vorlauf(ref int versandShrt, ref int versandLang, ref int hh, ref int mm, int isDomTep, int modus, int aufgabedatum, sbyte vorzeichen, byte[] blz, byte[] bevorzug, int domFinTep) => 0;
    public static int is_HBCI_EBICS_Konto(byte[] alias) => 0;
    public static int validateNewMediaPin(byte[] pin) => 1;
    public static int get_file_name_dtazv(int mode, byte[] filename) => 0;
    public static int create_liste(byte[] output, int saldoType, int listType, byte[] extra) => 0;
    public static int change_alias(byte[] oldAlias, byte[] newAlias) => -1;
    public static int change_kategorien(IntPtr win, byte[] oldKat, byte[] oldUkat, byte[] newKat, byte[] newUkat) => 0;
    public static int master_passwort_antrag(int modus, byte[] firma, byte[] antrag, byte[] code) => 0;
    public static int genolite_vrnws_2_wpc(int mode, byte[] password, byte[] dbName, byte[] user, byte[] serverPassword, byte[] url, int port) => 1;

    /// <summary>The import/export field list is empty.</summary>
    public static int get_imex_tab_info(int descriptionType, int index, ref int mandatory, ref int dbIndex) => -1;

    public static int get_db_fld_descr(int fldDescrDb, int index, byte[] fieldName, byte[] fieldDescr, ref int fldLen, ref int fldDec)
    {
        PutString(fieldDescr, "C", fieldDescr.Length);
        return 0;
    }
}
