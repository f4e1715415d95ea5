// Stand-in for the native backend: the dialogs of account information and data transfer and the
// file drops (see Module1.cs). They fill the lists and values their view models read, from the
// records (accounts, jobs, bank accesses), the bank parameter files of the data folder or plain
// values, choose the first entry of a list they fill as the user would, ask for files, and raise
// the follow-up dialog, the data transfer view, the end of a transfer or the end of an unattended
// run that the view models wait for; the turnover lists (115) show the stored turnovers as a
// print preview, and its imports and exports read and write files by a format description;
// the cash management parameters (252) are stored in their account; the dispatchers (201, 249)
// that creating payment or international jobs (116, 216) opens list the chosen orders, mark those
// the user does not want executed and on OK store a job per account of the others; the file jobs
// are repeated, cancelled or deleted (116); the job execution (124) deletes and marks its jobs
// and opens a job's editor (134), which stores it.
// Nothing is sent, and no bank format is read or written (a dropped or read file is only told
// apart by its kind).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ProfiCash.Common;
using ProfiCash.Common.Extensions;

public static unsafe partial class Module1
{
    // DatabaseCallbacks.DelegateTypeEnum.DLGT_EndOfDataTransferAndNav; its p2: 0 starts, 1 ends a transfer
    private const int DLGT_END_OF_DATA_TRANSFER = 9;

    // fields of the applicant accounts (table 12000), the jobs (33000), the EBICS bank accesses (35000)
    // and the HBCI accesses (60000)
    private const int FKO_ALIAS = 12000, FKO_BLZ = 12002, FKO_KTONR = 12003, FKO_INHABER = 12004, FKO_CM_GRUPPE = 12038,
        FKO_CM_SOCKEL = 12039, FKO_CM_SMAX = 12041, FKO_CM_KREDIT = 12043, FKO_CM_ZIELKONTO = 12047;
    private const int JOB_NR = 33000, JOB_ALIAS = 33001, JOB_SUM_LAST = 33008, JOB_SUM_UEB = 33009, JOB_FAELLIG = 33014,
        JOB_ART = 33016, JOB_ERRMELD = 33021, JOB_NICHTOK = 33025, JOB_AUFTR_ART = 33047;
    private const int BPD_USER = 35000, BPD_BLZ = 35002;
    // fields of the payment orders (table 20000): the applicant account's alias, the amount, the due date, the
    // text key, the first purpose line and the payee's name
    private const int IZV_AALIAS = 20001, IZV_BETRAG = 20009, IZV_FAELLIG = 20010, IZV_TXTSCHL = 20015, IZV_ZWECK1 = 20020, IZV_EMPNAME = 20037;
    // fields of the international orders (table 82000): number, applicant account's alias, payee, due date, amount and currency
    private const int AUF_LFD = 82000, AUF_ABSID = 82001, AUF_EMPID = 82002, AUF_FAELLIG = 82005, AUF_BETRAG = 82008, AUF_WKZ = 82022;
    // fields of the format descriptions (table 39000): type, field separator, quotes, file name, the first
    // position and pattern (a pair per field), with the field names, and the description's name
    private const int DES_TYP = 39000, DES_TRFELD = 39001, DES_MITHOCH = 39008, DES_FNAME = 39011, DES_POSFELD1 = 39012,
        DES_MITNAME = 39184, DES_ALIAS = 39185;
    private const int HBCI_ID = 60001;

    // the job execution dialog's timer button (JobExecutionViewModel.DLG_124_TIMER_DUMMY_BTN)
    private const int JOB_TIMER_BUTTON = 999;

    /// <summary>Job creation dialogs (116, 216) whose dispatcher (201, 249) stored their jobs; in a send mode their destroy opens the job execution.</summary>
    private static readonly HashSet<Dialog> jobsMade = new HashSet<Dialog>();

    /// <summary>The dropped file whose job creation (116, 135) drop_files opens: its file name member gets it.</summary>
    private static string droppedFile;

    /// <summary>Unattended job runs (124, mode 11029) that have ended.</summary>
    private static readonly HashSet<Dialog> runsEnded = new HashSet<Dialog>();

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void AppDestroyCallback();

    // ---- when a dialog is created ----

    /// <summary>
    /// Turnover lists and import/export selections (115): the accounts and the period that
    /// Period reads (this month, members 16 and 23 with their date pickers 17 and 24); the second
    /// pair of dates (18 and 25 with their pickers 19 and 26), which the view model would copy
    /// over the first on OK, is hidden, and so are the radio entries (3 to 8, 34 to 37), the
    /// options (38 to 41, 45) and the buttons KAT (42) and GRAPHIK (43), which no tag serves. An
    /// import or export that names a format description (imexTags) lists the descriptions of its
    /// type (list 12, captioned by 11), the first one chosen, and captions its file button (46);
    /// the other tags hide the file button and its file name (47).
    /// </summary>
    private static int CreatedMassSelection(Dialog dialog)
    {
        FillList(dialog, 10, AccountAliases());
        string from = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).ToString("dd.MM.yy", CultureInfo.InvariantCulture);
        string to = DateTime.Today.ToString("dd.MM.yy", CultureInfo.InvariantCulture);
        WriteMember(dialog, 16, from);
        WriteMember(dialog, 23, to);
        foreach (int id in new[] { 18, 19, 25, 26, 3, 4, 5, 6, 7, 8, 34, 35, 36, 37, 38, 39, 40, 41, 45, 42, 43 })
        {
            CallDialog(dialog.Dt, id, "vi", "0");
        }
        if (imexTags.TryGetValue(Tag(dialog), out var imex))
        {
            CallDialog(dialog.Dt, 11, "tx", "Beschreibung");
            CallDialog(dialog.Dt, 46, "tx", "Datei");
            FillAndChoose(dialog, 12, Records(39).Where(d => Text(d, DES_TYP) == imex.Type).Select(d => Text(d, DES_ALIAS)).ToList());
        }
        else
        {
            CallDialog(dialog.Dt, 46, "vi", "0");
            CallDialog(dialog.Dt, 47, "vi", "0");
        }
        return 1;
    }

    /// <summary>The tag of 115: the first int of the block whose address is the parameter; 0 without one.</summary>
    private static int Tag(Dialog dialog) => long.TryParse(dialog.Param, out long block) && block != 0 ? Marshal.ReadInt32(new IntPtr(block)) : 0;

    /// <summary>
    /// Fills list member id with the entries and, when there is one, chooses the first as the user
    /// would (Select) and shows what goes with it (chosen), so the preselected entry is the
    /// chosen one.
    /// </summary>
    private static void FillAndChoose(Dialog dialog, int id, List<string> entries, Action<Dialog> chosen = null)
    {
        FillList(dialog, id, entries);
        if (entries.Count > 0)
        {
            Select(dialog, id, entries[0]);
            chosen?.Invoke(dialog);
        }
    }

    /// <summary>The column of the chosen entries of list member id (entries split at tabs), trimmed.</summary>
    private static List<string> Chosen(Dialog dialog, int id, int column)
        => ListEntries(dialog, id).Where(e => e.Value).Select(e => (e.Key.Split('\t').ElementAtOrDefault(column) ?? "").Trim()).ToList();

    /// <summary>The open dialog of number nr that was opened last, or null.</summary>
    private static Dialog LastOpen(int nr)
    {
        lock (dialogs)
        {
            return dialogs.Values.Where(d => d.Nr == nr).OrderBy(d => (long)d.Window).LastOrDefault();
        }
    }

    /// <summary>
    /// Payment job creation (116): the accounts (AccountRows), or in modes 2 to 4 (repeat, cancel,
    /// delete a SEPA file) the file jobs (FileJobRows); opened for a dropped file, that file
    /// (member 4).
    /// </summary>
    private static int CreatedJobCreation(Dialog dialog)
    {
        WriteDroppedFile(dialog, 4);
        FillList(dialog, 6, IsFileJobMode(dialog) ? FileJobRows() : AccountRows());
        return 1;
    }

    /// <summary>116 in mode 2, 3 or 4 acts on the file jobs made in mode 1.</summary>
    private static bool IsFileJobMode(Dialog dialog) => dialog.Param == "2" || dialog.Param == "3" || dialog.Param == "4";

    /// <summary>The SEPA file jobs (kind 1 of 116, not international) as job rows (JobRow), the number first.</summary>
    private static IEnumerable<string> FileJobRows()
        => Records(33).Where(j => Text(j, JOB_ART) == "1" && Text(j, JOB_AUFTR_ART) == "").OrderBy(j => Number(j, JOB_NR)).Select(JobRow);

    /// <summary>The accounts as rows of bank code, account number, alias and holder.</summary>
    private static IEnumerable<string> AccountRows()
        => Records(12).Select(a => Text(a, FKO_BLZ) + "\t" + Text(a, FKO_KTONR) + "\t" + Text(a, FKO_ALIAS) + "\t" + Text(a, FKO_INHABER));

    /// <summary>Fetch job creation (133): the accounts (AccountRows, member 4).</summary>
    private static int CreatedFetchJobs(Dialog dialog)
    {
        FillList(dialog, 4, AccountRows());
        return 1;
    }

    /// <summary>
    /// Job execution (124): the jobs as number, alias, kind, due date, method, order type, sum and
    /// message; in the unattended run (11029) the jobs that are due.
    /// </summary>
    private static int CreatedJobExecution(Dialog dialog)
    {
        var jobs = Records(33);
        if (dialog.Param == "11029")
        {
            jobs = jobs.Where(j => j.TryGetValue(JOB_FAELLIG, out object due) && due is DateTime d && d.Date <= DateTime.Today).ToList();
        }
        FillList(dialog, 24, jobs.OrderBy(j => Number(j, JOB_NR)).Select(JobRow));
        return 1;
    }

    /// <summary>
    /// A job row: the method column reads "EBICS" for request-to-pay jobs (CU3, CU4), else
    /// "HBCI 0" (no signature yet).
    /// </summary>
    private static string JobRow(Dictionary<int, object> job)
    {
        string type = Text(job, JOB_AUFTR_ART);
        decimal sum = Number(job, JOB_SUM_LAST) + Number(job, JOB_SUM_UEB);
        return string.Join("\t", Text(job, JOB_NR), Text(job, JOB_ALIAS), Text(job, JOB_ART), MemberText(Value(job, JOB_FAELLIG)),
            type.StartsWith("CU") ? "EBICS" : "HBCI 0", type, sum.ToString("0.00", CultureInfo.GetCultureInfo("de-DE")), Text(job, JOB_ERRMELD));
    }

    /// <summary>External file jobs (135): the accounts (AccountRows, member 4) and the order types, for HBCI (1048) or EBICS (1341).</summary>
    private static int CreatedExternalFile(Dialog dialog)
    {
        WriteDroppedFile(dialog, 8);
        FillList(dialog, 4, AccountRows());
        FillList(dialog, 6, dialog.Param == "1341"
            ? new[] { "CCT", "CDD", "CDB", "CCC", "CDC", "AZV" }
            : new[] { "SEPA-Überweisung", "SEPA-Lastschrift", "SEPA-Firmenlastschrift", "Auslandszahlung" });
        return 1;
    }

    private static void WriteDroppedFile(Dialog dialog, int id)
    {
        string file = System.Threading.Interlocked.Exchange(ref droppedFile, null);
        if (file != null)
        {
            WriteMember(dialog, id, file);
        }
    }

    /// <summary>Electronic account statements (227): the accounts, the first one chosen, and the statement table's six columns.</summary>
    private static int CreatedStatements(Dialog dialog)
    {
        FillAndChoose(dialog, 4, AccountAliases(), d => ShowAccount(d, 4, 13, 14));
        CallDialog(dialog.Dt, 5, "th", "S|Nr\tS|Jahr\tD|Datum\tS|Art\tS|Abholung\tS|Quittung");
        return 1;
    }

    /// <summary>Release of submitted files (253): the accounts, the first one chosen, and the file table's seven columns.</summary>
    private static int CreatedRelease(Dialog dialog)
    {
        FillAndChoose(dialog, 12, AccountAliases(), d => ShowAccount(d, 12, 18, 19));
        CallDialog(dialog.Dt, 13, "th", "S|Art\tS|Datum\tS|Ausführung\tS|Anzahl\tN|Summe\tS|Status\tS|Datei");
        return 1;
    }

    /// <summary>Cash management parameters (252): the account groups, the text keys and the accounts, the first one chosen.</summary>
    private static int CreatedCashManagement(Dialog dialog)
    {
        FillList(dialog, 7, Records(12).Select(a => Text(a, FKO_CM_GRUPPE)).Where(g => g.Length > 0).Distinct());
        FillList(dialog, 20, new[] { "51", "53", "54" });
        FillAndChoose(dialog, 4, AccountAliases(), CashManagementAccount);
        return 1;
    }

    // the members of 252 and the account fields (table 12000) they show: the group, the amounts with their signs
    // (base, maximum, credit: 12039 to 12044), the purpose, the target flag and the text key
    private static readonly MemberFields cashManagementFields = new MemberFields
    {
        Texts = { { 7, FKO_CM_GRUPPE }, { 9, FKO_CM_SOCKEL }, { 10, 12040 }, { 12, FKO_CM_SMAX }, { 13, 12042 }, { 15, FKO_CM_KREDIT }, { 16, 12044 }, { 25, 12048 } },
        Checks = { { 17, FKO_CM_ZIELKONTO } },
        Lists = { { 20, 12045 } },
    };

    /// <summary>
    /// Cash management parameters (252), account chosen (button 4): its group, amounts with
    /// signs, target flag, text key and purpose; the base and maximum amounts show for an
    /// account that is not the target account.
    /// </summary>
    private static void CashManagementAccount(Dialog dialog)
    {
        string alias = ReadMember(dialog, 4);
        var account = Records(12).FirstOrDefault(a => Text(a, FKO_ALIAS) == alias);
        if (account == null)
        {
            return;
        }
        ShowRecord(dialog, cashManagementFields, account);
        CashManagementTarget(dialog);
    }

    /// <summary>Cash management parameters (252), target flag (17) changed: the base and maximum amounts show unless it is set.</summary>
    private static void CashManagementTarget(Dialog dialog)
    {
        string visible = ReadMember(dialog, 17) == "1" ? "0" : "1";
        foreach (int id in new[] { 9, 10, 12, 13 })
        {
            CallDialog(dialog.Dt, id, "vi", visible);
        }
    }

    /// <summary>Cash management parameters (252), saved (button 1): the members into the chosen account (table 12000).</summary>
    private static void SaveCashManagement(Dialog dialog)
    {
        string alias = ReadMember(dialog, 4);
        if (string.IsNullOrEmpty(alias) || !Records(12).Any(a => Text(a, FKO_ALIAS) == alias))
        {
            return;
        }
        StoreRecord(12, a => Text(a, FKO_ALIAS) == alias, ReadRecord(dialog, cashManagementFields));
    }

    /// <summary>A dialog whose list member id holds the accounts (226: 6, 235: 12), the first one chosen and shown (chosen).</summary>
    private static int CreatedAccounts(Dialog dialog, int id, Action<Dialog> chosen)
    {
        FillAndChoose(dialog, id, AccountAliases(), chosen);
        return 1;
    }

    /// <summary>EBICS release (229): the bank accesses, the first one chosen.</summary>
    private static int CreatedReleaseEbics(Dialog dialog)
    {
        FillAndChoose(dialog, 5, Records(35).Select(b => Text(b, BPD_USER)).Where(u => u.Length > 0).ToList(), ReleaseEbicsBank);
        return 1;
    }

    /// <summary>Finance group data (243): the HBCI accesses.</summary>
    private static int CreatedFinanceGroup(Dialog dialog)
    {
        FillList(dialog, 5, Records(60).Select(h => Text(h, HBCI_ID)).Where(h => h.Length > 0));
        return 1;
    }

    /// <summary>Rebooking advisor (251): the account groups, the first one chosen.</summary>
    private static int CreatedRebooking(Dialog dialog)
    {
        FillAndChoose(dialog, 4, Records(12).Select(a => Text(a, FKO_CM_GRUPPE)).Where(g => g.Length > 0).Distinct().ToList(), RebookingGroup);
        return 1;
    }

    // ---- when a button is pressed ----

    /// <summary>
    /// OK of 115 (button 1), by its tag: the turnover lists (MassSelectionList) and the imports and
    /// exports that name a format description (ImportExport) answer 2 when done; the other tags
    /// (the bank formats and the formats of other programs) do nothing and answer 1.
    /// </summary>
    private static int MassSelection(Dialog dialog)
    {
        int tag = Tag(dialog);
        if (tag == 1118 || tag == 1119 || tag == 1238 || tag == 1284)
        {
            MassSelectionList(dialog, tag);
            return 2;
        }
        return imexTags.TryGetValue(tag, out var imex) && ImportExport(dialog, imex) ? 2 : 1;
    }

    /// <summary>The period of 115: member 16 to member 23 (dd.MM.yy); null where there is no date.</summary>
    private static (DateTime? From, DateTime? To) Period(Dialog dialog)
    {
        return (MemberDate(ReadMember(dialog, 16)), MemberDate(ReadMember(dialog, 23)));
    }

    /// <summary>
    /// The selection of 115: a record is in it when its account field holds a chosen account
    /// (list 10; all when none is chosen) and its date field lies in the period (Period); a field
    /// given as 0 is not checked.
    /// </summary>
    private static Func<Dictionary<int, object>, bool> Selection(Dialog dialog, int accountField, int dateField)
    {
        var chosen = Chosen(dialog, 10, 0);
        var (from, to) = Period(dialog);
        return r =>
        {
            DateTime day = r.TryGetValue(dateField, out object d) && d is DateTime t ? t.Date : DateTime.MinValue;
            return (accountField == 0 || chosen.Count == 0 || chosen.Contains(Text(r, accountField)))
                && (dateField == 0 || ((from == null || day >= from) && (to == null || day <= to)));
        };
    }

    /// <summary>
    /// Turnover lists (115, button 1): the turnovers (table 42000) of the selection (Selection) as
    /// a print preview: a list (1118), a list per account (1119), the sums per account and day
    /// (1238) or per category (1284).
    /// </summary>
    private static void MassSelectionList(Dialog dialog, int tag)
    {
        var (from, to) = Period(dialog);
        var turnovers = Records(42).Where(Selection(dialog, 42000, 42001))
            .Select(r => new { Alias = Text(r, 42000), Day = r.TryGetValue(42001, out object d) && d is DateTime day ? day.Date : DateTime.MinValue,
                Amount = (Text(r, 42006) == "S" ? -1 : 1) * Number(r, 42005), Text = Text(r, 42010), Category = Text(r, 42037) })
            .OrderBy(t => t.Alias).ThenBy(t => t.Day).ToList();
        var culture = CultureInfo.GetCultureInfo("de-DE");
        string Line(DateTime day, string alias, decimal amount, string text) => string.Format(culture, "{0:dd.MM.yyyy}  {1,-15} {2,15:N2}  {3}", day, alias, amount, text);
        var lines = new List<string> { "F:Zeitraum " + from?.ToString("dd.MM.yyyy") + " - " + to?.ToString("dd.MM.yyyy") };
        switch (tag)
        {
            case 1118:
                lines.AddRange(turnovers.Select(t => Line(t.Day, t.Alias, t.Amount, t.Text)));
                break;
            case 1119:
                foreach (var account in turnovers.GroupBy(t => t.Alias))
                {
                    lines.Add("F:" + account.Key);
                    lines.AddRange(account.Select(t => Line(t.Day, t.Alias, t.Amount, t.Text)));
                }
                break;
            case 1238:
                lines.AddRange(turnovers.GroupBy(t => new { t.Alias, t.Day }).Select(g => Line(g.Key.Day, g.Key.Alias, g.Sum(t => t.Amount), "")));
                break;
            default:
                lines.AddRange(turnovers.GroupBy(t => t.Category).OrderBy(g => g.Key).Select(g => string.Format(culture, "{0,-30} {1,15:N2}", g.Key, g.Sum(t => t.Amount))));
                break;
        }
        lines.Add(string.Format(culture, "F:Summe {0:N2}", turnovers.Sum(t => t.Amount)));
        ShowDocument("PrintPreview", tag == 1284 ? "Umsätze je Kategorie" : tag == 1238 ? "Umsätze je Tag" : "Umsatzliste", lines);
    }

    // the imports and exports of 115 that name a format description, by tag: the description's type
    // (field 39000) and number (ImportExportDescriptionType, whose table's fields it lays out), the table the
    // records go to or come from, and the account and date fields by which an export takes the selection (0: none)
    private static readonly Dictionary<int, (string Type, int Layout, int Table, int Account, int Date)> imexTags = new Dictionary<int, (string, int, int, int, int)>
    {
        { 1104, ("IMP_AUF", 1096, 20, 0, 0) }, { 1263, ("IMP_AUF", 1096, 19, 0, 0) }, { 1102, ("IMP_KND", 1093, 10, 0, 0) },
        { 1103, ("IMP_BNK", 1095, 15, 0, 0) }, { 1108, ("EXP_AUF", 1100, 20, 20001, 0) }, { 1264, ("EXP_AUF", 1100, 19, 20001, 0) },
        { 1106, ("EXP_KND", 1098, 10, 0, 0) }, { 1107, ("EXP_BNK", 1099, 15, 0, 0) }, { 1105, ("EXP_HIS", 1101, 21, 21001, 21010) },
        { 1109, ("EXP_UMZ", 1154, 42, 42000, 42001) },
    };

    /// <summary>115's file button (46): asks for the file to read, or for an export the file to write, into member 47.</summary>
    private static void MassSelectionFile(Dialog dialog)
        => ChooseFile(dialog, 47, imexTags.TryGetValue(Tag(dialog), out var imex) && imex.Type.StartsWith("EXP"));

    /// <summary>
    /// An import or export of 115 by the format description chosen in list 12 (table 39000, the
    /// program's own layout): its fields in the order of their positions, each by its pattern
    /// ("aaa" text of that width, "nnn,nn" a number with the decimals after the comma,
    /// "TT.MM.JJJJ" a date, "L" J or N), separated by the description's separator or, without one,
    /// in their widths; a pattern "!value" gives an imported record that value ("!heute" today)
    /// and is not in the file. The file is member 47, else the description's own file name, in
    /// the data folder unless it names a folder. An export writes the selection's records
    /// (Selection), with a line of field names first when the description says so; an import
    /// stores each line as a record: orders under the next number, payees by alias and banks by
    /// bank code and BIC over the stored ones. False, after an error box, without a description
    /// or a file (to import, one that exists) or when the file cannot be read or written.
    /// </summary>
    private static bool ImportExport(Dialog dialog, (string Type, int Layout, int Table, int Account, int Date) imex)
    {
        string name = ReadMember(dialog, 12) ?? "";
        bool export = imex.Type.StartsWith("EXP");
        var description = Records(39).FirstOrDefault(d => Text(d, DES_TYP) == imex.Type && Text(d, DES_ALIAS) == name);
        string file = ReadMember(dialog, 47);
        if (string.IsNullOrWhiteSpace(file) && description != null)
        {
            file = Text(description, DES_FNAME);
        }
        file = string.IsNullOrWhiteSpace(file) ? "" : Path.Combine(DataFolder(), file.Trim());
        if (description == null || file == "" || (!export && !File.Exists(file)))
        {
            Message("XvtDmPostError", "Bitte eine Beschreibung und eine Datei wählen.");
            return false;
        }
        int fieldBase = ImexTable(imex.Layout) * 1000;
        var layout = Enumerable.Range(0, 86)
            .Select(k => (Position: Number(description, DES_POSFELD1 + 2 * k), Pattern: description.TryGetValue(DES_POSFELD1 + 2 * k + 1, out object p) ? Convert.ToString(p) : "", Field: fieldBase + k))
            .Where(f => f.Position > 0 && f.Pattern.Length > 0).OrderBy(f => f.Position).ToList();
        var inFile = layout.Where(f => f.Pattern[0] != '!').ToList();
        string separator = description.TryGetValue(DES_TRFELD, out object s) ? Convert.ToString(s) : "";
        bool quoted = description.TryGetValue(DES_MITHOCH, out object q) && q is bool b && b, named = description.TryGetValue(DES_MITNAME, out object n) && n is bool c && c;
        int count = 0;
        if (export)
        {
            var records = Records(imex.Table).Where(Selection(dialog, imex.Account, imex.Date)).ToList();
            var lines = named ? new List<string> { string.Join(separator, inFile.Select(f => imexFields[f.Field / 1000].Split(' ')[f.Field % 1000].Split(':')[0])) } : new List<string>();
            lines.AddRange(records.Select(r => string.Join(separator, inFile.Select(f => ImexText(r.TryGetValue(f.Field, out object v) ? v : null, f.Pattern, separator == "", quoted)))));
            if (!ImexFile(() => File.WriteAllLines(file, lines, Encodings.BackendEncoding)))
            {
                return false;
            }
            count = records.Count;
        }
        else
        {
            string[] read = null;
            if (!ImexFile(() => read = File.ReadAllLines(file, Encodings.BackendEncoding)))
            {
                return false;
            }
            foreach (string line in read.Skip(named ? 1 : 0).Where(l => l.Trim().Length > 0))
            {
                var cells = new List<string>();
                if (separator != "")
                {
                    cells.AddRange(line.Split(new[] { separator }, StringSplitOptions.None));
                }
                else
                {
                    string row = line.PadRight(inFile.Sum(f => f.Pattern.Length));
                    foreach (var f in inFile)
                    {
                        cells.Add(row.Substring(cells.Sum(c => c.Length), f.Pattern.Length));
                    }
                }
                var record = layout.Where(f => f.Pattern[0] == '!').ToDictionary(f => f.Field, f => f.Pattern == "!heute" ? (object)DateTime.Today : f.Pattern.Substring(1));
                for (int i = 0; i < inFile.Count && i < cells.Count; i++)
                {
                    object value = ImexValue(cells[i], inFile[i].Pattern);
                    if (value != null)
                    {
                        record[inFile[i].Field] = value;
                    }
                }
                StoreImported(imex.Table, record);
                count++;
            }
        }
        Message("Sysmeld", count + (export ? " Sätze exportiert nach " : " Sätze eingelesen aus ") + file);
        return true;
    }

    /// <summary>Reads or writes a file of an import or export (ImportExport); false, after an error box with the reason, when that failed (a folder that does not exist, a locked file, no access).</summary>
    private static bool ImexFile(Action access)
    {
        try
        {
            access();
            return true;
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            Message("XvtDmPostError", ex.Message);
            return false;
        }
    }

    /// <summary>A date pattern of a format description (TT, MM, JJJJ or JJ) as a date format.</summary>
    private static string DateFormat(string pattern) => pattern.Replace("TT", "dd").Replace("JJJJ", "yyyy").Replace("JJ", "yy");

    /// <summary>A value as the pattern lays it out (ImportExport): in a layout without a separator padded to its width, else text in quotes when the description says so.</summary>
    private static string ImexText(object value, string pattern, bool padded, bool quoted)
    {
        var culture = CultureInfo.GetCultureInfo("de-DE");
        if (pattern == "L")
        {
            return value is bool b && b ? "J" : "N";
        }
        if (pattern.Contains("TT"))
        {
            return value is DateTime d && d != DateTime.MinValue ? d.ToString(DateFormat(pattern), CultureInfo.InvariantCulture) : padded ? new string(' ', pattern.Length) : "";
        }
        if (pattern[0] == 'n')
        {
            int comma = pattern.IndexOf(',');
            string number = decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal amount)
                ? amount.ToString("F" + (comma < 0 ? 0 : pattern.Length - comma - 1), culture) : "";
            return padded ? number.PadLeft(pattern.Length) : number;
        }
        string text = Convert.ToString(value ?? "", CultureInfo.InvariantCulture);
        text = text.Length > pattern.Length ? text.Substring(0, pattern.Length) : padded ? text.PadRight(pattern.Length) : text;
        return quoted && !padded ? "\"" + text + "\"" : text;
    }

    /// <summary>A value read by the pattern (ImportExport): a flag, a date, a number (whole without decimals) or text; null when empty or unreadable.</summary>
    private static object ImexValue(string text, string pattern)
    {
        text = text.Trim();
        if (text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"')
        {
            text = text.Substring(1, text.Length - 2).Trim();
        }
        if (text.Length == 0)
        {
            return null;
        }
        if (pattern == "L")
        {
            return "J1T".Contains(char.ToUpperInvariant(text[0]));
        }
        if (pattern.Contains("TT"))
        {
            return DateTime.TryParseExact(text, new[] { DateFormat(pattern), "dd.MM.yyyy", "dd.MM.yy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day) ? day : null;
        }
        if (pattern[0] == 'n')
        {
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.GetCultureInfo("de-DE"), out decimal number) ? (pattern.Contains(",") ? number : (object)(long)number) : null;
        }
        return text;
    }

    /// <summary>Stores an imported record: an order (tables 19, 20) under the next number, a payee (10) by alias and a bank (15) by bank code and BIC over a stored one.</summary>
    private static void StoreImported(int table, Dictionary<int, object> record)
    {
        if (table == 19 || table == 20)
        {
            record[20000] = NextNumber(Records(table), 20000);
            AddRecord(table, record);
            return;
        }
        var keys = table == 10 ? new[] { 10000 } : new[] { 15000, 15004 };
        StoreRecord(table, r => keys.All(k => Text(r, k) == Text(record, k)), record);
    }

    /// <summary>
    /// Creating payment jobs (116, button 1): the dispatcher (201) opens with the dialog's mode,
    /// and its OK stores the jobs (StoreJobs); answers 2 (done) when it did, else 1, so the dialog
    /// stays open after the dispatcher was cancelled. In modes 2 to 4 the chosen file jobs are
    /// repeated, cancelled or deleted instead (FileJobs), which answers 2.
    /// </summary>
    private static int CreateJobs(Dialog dialog)
    {
        if (IsFileJobMode(dialog))
        {
            FileJobs(dialog);
            return 2;
        }
        Raise(dialog, "open_dlg_201", dialog.Param);
        lock (jobsMade)
        {
            return jobsMade.Contains(dialog) ? 2 : 1;
        }
    }

    /// <summary>The payment orders (table 20000) of the accounts chosen in job creation (116, list 6, the alias third).</summary>
    private static List<Dictionary<int, object>> ChosenOrders(Dialog dialog)
    {
        var aliases = Chosen(dialog, 6, 2);
        return Records(20).Where(o => aliases.Contains(Text(o, IZV_AALIAS))).ToList();
    }

    /// <summary>Stores a job (table 33000) due today for the account alias, of the kind and order type, with the sums of its transfers and debits.</summary>
    private static void AddJob(string alias, int kind, string type, decimal transfers, decimal debits) => AddRecord(33, new Dictionary<int, object>
    {
        { JOB_NR, (int)NextNumber(Records(33), JOB_NR) }, { JOB_ALIAS, alias }, { JOB_ART, kind }, { JOB_FAELLIG, DateTime.Today },
        { JOB_AUFTR_ART, type }, { JOB_SUM_UEB, transfers }, { JOB_SUM_LAST, debits },
    });

    /// <summary>
    /// SEPA file jobs (116 in mode 2, 3 or 4, button 1): the chosen file jobs (list 6, the number
    /// first) are repeated, that is made again and due today (2), or cancelled (3) or deleted (4),
    /// which removes them.
    /// </summary>
    private static void FileJobs(Dialog dialog)
    {
        var numbers = Chosen(dialog, 6, 0);
        Func<Dictionary<int, object>, bool> chosen = j => numbers.Contains(Text(j, JOB_NR));
        if (dialog.Param == "2")
        {
            UpdateWhere(33, chosen, new Dictionary<int, object> { { JOB_FAELLIG, DateTime.Today } });
        }
        else
        {
            DeleteWhere(33, chosen);
        }
    }

    /// <summary>The dialog that opened a dispatcher: for 201 the last open job creation (116), for 249 the last open DTAZV processing (216); null when it is closed.</summary>
    private static Dialog Creation(Dialog dispatcher) => LastOpen(dispatcher.Nr == 201 ? 116 : 216);

    /// <summary>
    /// The orders a dispatcher lists, in its order: 201 the payment orders of the accounts chosen
    /// in job creation, 249 the international orders chosen in DTAZV processing; with executed,
    /// only those whose row the user did not mark not to execute (Dialog.Marked).
    /// </summary>
    private static List<Dictionary<int, object>> DispatchedOrders(Dialog dispatcher, bool executed = false)
    {
        var creation = Creation(dispatcher);
        var orders = creation == null ? new List<Dictionary<int, object>>() : dispatcher.Nr == 201 ? ChosenOrders(creation) : ChosenForeignOrders(creation);
        return orders.Where((o, line) => !executed || !dispatcher.Marked.Contains(line)).ToList();
    }

    /// <summary>
    /// The rows of a dispatcher's table: 201 account, due date, payee, purpose, kind and amount,
    /// 249 number, payee, currency, amount and due date; a row marked not to execute has
    /// "******" for its first cell, as the view models read it.
    /// </summary>
    private static List<string> DispatcherRows(Dialog dispatcher) => DispatchedOrders(dispatcher).Select((o, line) =>
    {
        string row = dispatcher.Nr == 201
            ? string.Join("\t", Text(o, IZV_AALIAS), MemberText(Value(o, IZV_FAELLIG)), Text(o, IZV_EMPNAME), Text(o, IZV_ZWECK1), IsDebit(o) ? "Lastschrift" : "Überweisung", Amount(Number(o, IZV_BETRAG)))
            : string.Join("\t", Text(o, AUF_LFD), Text(o, AUF_EMPID), Text(o, AUF_WKZ), Amount(Number(o, AUF_BETRAG)), MemberText(Value(o, AUF_FAELLIG)));
        return dispatcher.Marked.Contains(line) ? "******" + row.Substring(row.IndexOf('\t')) : row;
    }).ToList();

    /// <summary>
    /// The payment job dispatcher (201) opened by job creation (116): its orders (table 4,
    /// DispatcherRows) and the number (11, 12) and sums (15, 16) of the transfers and the debits
    /// to execute.
    /// </summary>
    private static int CreatedDispatcher(Dialog dialog)
    {
        var orders = DispatchedOrders(dialog, true);
        FillTable(dialog, 4, "S|Konto\tD|Fällig\tS|Empfänger\tS|Verwendungszweck\tS|Art\tA|Betrag", DispatcherRows(dialog));
        WriteMember(dialog, 11, orders.Count(o => !IsDebit(o)).ToString(CultureInfo.InvariantCulture));
        WriteMember(dialog, 12, orders.Count(IsDebit).ToString(CultureInfo.InvariantCulture));
        WriteMember(dialog, 15, Amount(orders.Where(o => !IsDebit(o)).Sum(o => Number(o, IZV_BETRAG))));
        WriteMember(dialog, 16, Amount(orders.Where(IsDebit).Sum(o => Number(o, IZV_BETRAG))));
        return 1;
    }

    /// <summary>An amount as the program shows it (the current culture, two decimals).</summary>
    private static string Amount(decimal amount) => amount.ToString("N2", CultureInfo.CurrentCulture);

    /// <summary>The international orders (table 82000) chosen in DTAZV processing (216, list 4, the number first).</summary>
    private static List<Dictionary<int, object>> ChosenForeignOrders(Dialog dialog)
    {
        var numbers = Chosen(dialog, 4, 0);
        return Records(82).Where(o => numbers.Contains(Text(o, AUF_LFD))).ToList();
    }

    /// <summary>
    /// The DTAZV dispatcher (249) opened by DTAZV processing (216): its orders (table 18,
    /// DispatcherRows), the number of those to execute (5) and the sum of those in euro (9).
    /// </summary>
    private static int CreatedForeignDispatcher(Dialog dialog)
    {
        var orders = DispatchedOrders(dialog, true);
        FillTable(dialog, 18, "S|Nr\tS|Empfänger\tS|Währung\tA|Betrag\tD|Fällig", DispatcherRows(dialog));
        WriteMember(dialog, 5, orders.Count.ToString(CultureInfo.InvariantCulture));
        WriteMember(dialog, 9, Amount(orders.Where(o => Text(o, AUF_WKZ) == "" || Text(o, AUF_WKZ) == "EUR").Sum(o => Number(o, AUF_BETRAG))));
        return 1;
    }

    /// <summary>
    /// In a dispatcher, the rows chosen in its table (member id) are marked not to execute (201:
    /// "not execute", 8), or no longer (201: "assign", 6, which gives them back to their own
    /// account), or switch (249, 3); then the table and its sums show again.
    /// </summary>
    private static void MarkRows(Dialog dispatcher, int id, bool? mark)
    {
        var rows = DispatcherRows(dispatcher);
        foreach (int line in SelectedRows(dispatcher, id).Select(row => rows.IndexOf(row)).Where(line => line >= 0))
        {
            rows[line] = null;
            if (mark ?? !dispatcher.Marked.Contains(line))
            {
                dispatcher.Marked.Add(line);
            }
            else
            {
                dispatcher.Marked.Remove(line);
            }
        }
        if (dispatcher.Nr == 201)
        {
            CreatedDispatcher(dispatcher);
        }
        else
        {
            CreatedForeignDispatcher(dispatcher);
        }
    }

    /// <summary>
    /// OK of a dispatcher (201, 249): stores the jobs of the orders to execute (DispatchedOrders),
    /// a job due today per applicant account (AddJob): for 201 of the job creation's mode with
    /// the sums of its transfers and its debits; for 249, in the DTAZV processing modes that make
    /// something of the orders (1 a DTAZV file, 5 and 6 send jobs), of the mode's kind and the
    /// order type "AZV" with the sum of its orders. The creating dialog is then done (jobsMade).
    /// </summary>
    private static void StoreJobs(Dialog dispatcher)
    {
        var creation = Creation(dispatcher);
        if (creation == null)
        {
            return;
        }
        var orders = DispatchedOrders(dispatcher, true);
        if (dispatcher.Nr == 201)
        {
            int.TryParse(creation.Param, out int kind);
            foreach (var account in orders.GroupBy(o => Text(o, IZV_AALIAS)))
            {
                AddJob(account.Key, kind, "", account.Where(o => !IsDebit(o)).Sum(o => Number(o, IZV_BETRAG)), account.Where(IsDebit).Sum(o => Number(o, IZV_BETRAG)));
            }
        }
        else if (creation.Param == "1" || creation.Param == "5" || creation.Param == "6")
        {
            foreach (var account in orders.GroupBy(o => Text(o, AUF_ABSID)))
            {
                AddJob(account.Key, int.Parse(creation.Param), "AZV", account.Sum(o => Number(o, AUF_BETRAG)), 0);
            }
        }
        lock (jobsMade)
        {
            jobsMade.Add(creation);
        }
    }

    /// <summary>A payment order is a debit when its text key is below 60, as the order editor reads it.</summary>
    private static bool IsDebit(Dictionary<int, object> order) => int.TryParse(Text(order, IZV_TXTSCHL), out int key) && key < 60;

    /// <summary>
    /// What dlg_destroy answers for a dialog: 1032 (the job execution in send mode) for a job
    /// creation dialog in a send mode (116: 11, 12, 1160, 1135, 1301; 216: 5, 6) whose jobs were
    /// made, else 0; the dialog is forgotten.
    /// </summary>
    private static int DestroyAnswer(Dialog dialog)
    {
        lock (runsEnded)
        {
            runsEnded.Remove(dialog);
        }
        lock (jobsMade)
        {
            return jobsMade.Remove(dialog) && (dialog.Nr == 116 ? new[] { "11", "12", "1160", "1135", "1301" } : new[] { "5", "6" }).Contains(dialog.Param) ? 1032 : 0;
        }
    }

    /// <summary>
    /// A transfer started from dialog: its data transfer view ("open_datatransfer_viewmodel",
    /// dialog 171, which CreatedTransfer ends at once), then the start and end (Transfer).
    /// </summary>
    private static void Transfer(Dialog dialog)
    {
        Raise(dialog, "open_datatransfer_viewmodel", "");
        Transfer();
    }

    /// <summary>
    /// The data transfer dialog (171): there is nothing to transfer, so it reports the end at once
    /// (WM_HBCI_DONE posted to the window that "get_window_handle" answers), which closes its view.
    /// </summary>
    private static int CreatedTransfer(Dialog dialog)
    {
        string answer = Raise(dialog, "get_window_handle");
        if (answer != null && answer.StartsWith("0:") && long.TryParse(answer.Substring(2), out long hwnd) && hwnd != 0)
        {
            PostMessage(new IntPtr(hwnd), WM_HBCI_DONE, IntPtr.Zero, IntPtr.Zero);
        }
        return 1;
    }

    // ProfiCash.Helpers.WM.HBCI_DONE
    private const uint WM_HBCI_DONE = 0x0400 + 54;

    [DllImport("user32.dll")]
    private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// A file button (135: 7 into member 8, 134: 5 into 6, 115: 46 into 47): asks for the file
    /// to read (DmPostFileOpen), or with save the file to write (DmPostFileSave), into the file
    /// name member id.
    /// </summary>
    private static void ChooseFile(Dialog dialog, int id, bool save = false)
    {
        string current = ReadMember(dialog, id) ?? "";
        string folder = current.Length > 0 ? Path.GetDirectoryName(current) : "";
        string file = AskFile("Datei auswählen", "Alle Dateien (*.*)|*.*", string.IsNullOrEmpty(folder) ? DataFolder() : folder, Path.GetFileName(current), save ? "txt" : null);
        if (file != null)
        {
            WriteMember(dialog, id, file);
        }
    }

    /// <summary>The start and the end of a data transfer (CallCSharp), which the view models wait for.</summary>
    private static void Transfer()
    {
        Call("CallCSharp", typeof(CallCSharpCallback), DLGT_END_OF_DATA_TRANSFER, 0);
        Call("CallCSharp", typeof(CallCSharpCallback), DLGT_END_OF_DATA_TRANSFER, 1);
    }

    /// <summary>Job execution (124), edit (button 3): opens the editor (134) of the first chosen job (list 24, the number first).</summary>
    private static void EditJob(Dialog dialog)
    {
        string number = Chosen(dialog, 24, 0).FirstOrDefault();
        if (number != null)
        {
            Raise(dialog, "open_dlg_134", number);
        }
    }

    /// <summary>Job execution (124), delete (button 5): once confirmed, removes the chosen jobs (table 33000) and refills the list.</summary>
    private static void DeleteJobs(Dialog dialog)
    {
        var numbers = Chosen(dialog, 24, 0);
        if (numbers.Count > 0 && Ask("Sollen die markierten Jobs gelöscht werden?", "~Löschen", "~Abbrechen"))
        {
            DeleteWhere(33, j => numbers.Contains(Text(j, JOB_NR)));
        }
        CreatedJobExecution(dialog);
    }

    /// <summary>Job execution (124), mark as not OK (button 9): the chosen jobs get the mark (33025) and the list is refilled.</summary>
    private static void MarkJobs(Dialog dialog)
    {
        var numbers = Chosen(dialog, 24, 0);
        UpdateWhere(33, j => numbers.Contains(Text(j, JOB_NR)), new Dictionary<int, object> { { JOB_NICHTOK, 1 } });
        CreatedJobExecution(dialog);
    }

    // the job editor's (134) members with their job fields (table 33000)
    private static readonly MemberFields jobEditFields = new MemberFields
    {
        Texts =
        {
            { 6, 33019 }, { 10, 33050 }, { 13, JOB_FAELLIG }, { 18, 33002 }, { 20, 33006 }, { 21, 33007 }, { 24, 33003 }, { 31, 33015 }, { 32, JOB_SUM_LAST },
            { 33, JOB_AUFTR_ART }, { 34, JOB_SUM_UEB }, { 36, 33036 }, { 37, 33037 }, { 38, 33038 }, { 39, 33023 }, { 40, JOB_NICHTOK }, { 41, 33020 },
            { 42, JOB_ERRMELD }, { 57, 33059 },
        },
        Checks = { { 7, 33031 }, { 8, 33054 }, { 22, 33051 }, { 26, 33053 }, { 58, 33060 } },
    };

    /// <summary>Job editor (134, parameter: the job number): the job numbers (list 4), that job chosen, and its fields (ShowJob).</summary>
    private static int CreatedJobEdit(Dialog dialog)
    {
        var numbers = Records(33).OrderBy(j => Number(j, JOB_NR)).Select(j => Text(j, JOB_NR)).ToList();
        FillList(dialog, 4, numbers);
        string number = numbers.Contains(ParamField(dialog, 0)) ? ParamField(dialog, 0) : numbers.FirstOrDefault();
        if (number != null)
        {
            Select(dialog, 4, number);
        }
        ShowJob(dialog);
        return 1;
    }

    /// <summary>Job editor (134), job chosen (button 4, and on opening): its fields (jobEditFields) and its account's bank code (29) and number (30).</summary>
    private static void ShowJob(Dialog dialog)
    {
        string number = ReadMember(dialog, 4);
        var job = Records(33).FirstOrDefault(j => Text(j, JOB_NR) == number) ?? new Dictionary<int, object>();
        ShowRecord(dialog, jobEditFields, job);
        var account = Records(12).FirstOrDefault(a => Text(a, FKO_ALIAS) == Text(job, JOB_ALIAS));
        WriteMember(dialog, 29, account == null ? "" : Text(account, FKO_BLZ));
        WriteMember(dialog, 30, account == null ? "" : Text(account, FKO_KTONR));
    }

    /// <summary>Job editor (134), save (button 28): the members into the chosen job (table 33000), and the open job execution's list is refilled.</summary>
    private static void SaveJob(Dialog dialog)
    {
        string number = ReadMember(dialog, 4);
        if (!Records(33).Any(j => Text(j, JOB_NR) == number))
        {
            return;
        }
        StoreRecord(33, j => Text(j, JOB_NR) == number, ReadRecord(dialog, jobEditFields));
        var execution = LastOpen(124);
        if (execution != null)
        {
            CreatedJobExecution(execution);
        }
    }

    /// <summary>
    /// The unattended run (124 in mode 11029), at its first timer tick: sends the listed due jobs
    /// (a transfer) and ends the program (XvtAppDestroy).
    /// </summary>
    private static void RunUnattended(Dialog dialog)
    {
        lock (runsEnded)
        {
            if (dialog.Param != "11029" || !runsEnded.Add(dialog))
            {
                return;
            }
        }
        Transfer();
        Call("XvtAppDestroy", typeof(AppDestroyCallback));
    }

    /// <summary>The chosen account's bank code and account number into the given members.</summary>
    private static Dictionary<int, object> ShowAccount(Dialog dialog, int listId, int blzId, int ktonrId)
    {
        string alias = ReadMember(dialog, listId);
        var account = Records(12).FirstOrDefault(a => Text(a, FKO_ALIAS) == alias);
        if (account != null)
        {
            WriteMember(dialog, blzId, Text(account, FKO_BLZ));
            WriteMember(dialog, ktonrId, Text(account, FKO_KTONR));
        }
        return account;
    }

    /// <summary>Prepaid top-up (226), account chosen: its bank code and number, and the providers of its bank, the first one chosen.</summary>
    private static void PrepaidAccount(Dialog dialog)
    {
        var account = ShowAccount(dialog, 6, 22, 23);
        if (account != null)
        {
            FillAndChoose(dialog, 8, Providers(Text(account, FKO_BLZ)).Select(p => p[1]).ToList(), PrepaidProvider);
        }
    }

    /// <summary>
    /// Prepaid top-up (226), provider chosen: the range of a free amount ("min - max", member 18)
    /// and the fixed amounts as the labels of the four amount buttons (12 to 15).
    /// </summary>
    private static void PrepaidProvider(Dialog dialog)
    {
        string name = ReadMember(dialog, 8);
        var provider = Providers(ReadMember(dialog, 22)).FirstOrDefault(p => p[1] == name);
        if (provider == null)
        {
            return;
        }
        bool free = provider[3].ToUpperInvariant() == "J";
        WriteMember(dialog, 18, free ? provider[4] + " - " + provider[5] : "");
        string[] amounts = provider.Skip(free ? 6 : 4).Take(provider.Length - (free ? 7 : 5)).ToArray();
        for (int i = 0; i < 4; i++)
        {
            CallDialog(dialog.Dt, 12 + i, "tx", i < amounts.Length ? amounts[i] + " EUR" : "");
            CallDialog(dialog.Dt, 12 + i, "vi", i < amounts.Length ? "1" : "0");
        }
    }

    /// <summary>
    /// The prepaid providers in the bank's parameter file (data folder, "BLZ.hbp", the newest
    /// HIPPDS section): each MOBILFUNK_ key's value split at ';' (number, name, product, J/N,
    /// [min, max,] amounts).
    /// </summary>
    private static List<string[]> Providers(string blz)
    {
        string file = Path.Combine(DataFolder(), blz + ".hbp");
        if (blz.Length == 0 || !File.Exists(file))
        {
            return new List<string[]>();
        }
        var ini = new IniFileHelper(file);
        string section = ini.ReadSections().Where(s => s.ToUpperInvariant().StartsWith("HIPPDS"))
            .OrderBy(s => int.TryParse(s.Substring(6), out int v) ? v : int.TryParse(ini.IniReadValue(s, "V"), out v) ? v : 0)
            .LastOrDefault();
        return section == null ? new List<string[]>()
            : ini.ReadKeys(section).Where(k => k.ToUpperInvariant().StartsWith("MOBILFUNK_")).Select(k => ini.IniReadValue(section, k).Split(';')).Where(p => p.Length >= 4).ToList();
    }

    /// <summary>EBICS release (229), bank access chosen: its bank code (member 18).</summary>
    private static void ReleaseEbicsBank(Dialog dialog)
    {
        string user = ReadMember(dialog, 5);
        var access = Records(35).FirstOrDefault(b => Text(b, BPD_USER) == user);
        if (access != null && Text(access, BPD_BLZ).Length > 0)
        {
            WriteMember(dialog, 18, Text(access, BPD_BLZ));
        }
    }

    /// <summary>
    /// Rebooking advisor (251), group chosen: the disposition table (9) with three lines per
    /// account of the group: alias, base and maximum amount; bank code and account number; and
    /// "Zielkonto" for the group's target account.
    /// </summary>
    private static void RebookingGroup(Dialog dialog)
    {
        string group = ReadMember(dialog, 4);
        CallDialog(dialog.Dt, 9, "tr", "");
        int line = 0;
        foreach (var account in Records(12).Where(a => Text(a, FKO_CM_GRUPPE) == group))
        {
            bool target = account.TryGetValue(FKO_CM_ZIELKONTO, out object t) && t is bool b && b;
            CallDialog(dialog.Dt, 9, "td", line++ + ":0:" + Text(account, FKO_ALIAS) + "\t" + Text(account, FKO_CM_SOCKEL) + "\t" + Text(account, FKO_CM_SMAX) + "\t\t");
            CallDialog(dialog.Dt, 9, "td", line++ + ":0:" + Text(account, FKO_BLZ) + "\t" + Text(account, FKO_KTONR) + "\t\t\t");
            CallDialog(dialog.Dt, 9, "td", line++ + ":0:" + (target ? "Zielkonto" : "") + "\t\t\t\t");
        }
    }

    /// <summary>
    /// Cash management overview (252, button 30): a document (DOC, a bold title, then one line
    /// per account of a group: alias, group, base, maximum and credit amount) handed to the
    /// view model as "open_win_110" with its address. The preview reads it when the backend call
    /// has returned, so it stays allocated.
    /// </summary>
    private static void CashManagementOverview(Dialog dialog)
    {
        var lines = Records(12).Where(a => Text(a, FKO_CM_GRUPPE).Length > 0)
            .Select(a => string.Format("{0,-15} {1,-15} {2,15} {3,15} {4,15}", Text(a, FKO_ALIAS), Text(a, FKO_CM_GRUPPE), Text(a, FKO_CM_SOCKEL), Text(a, FKO_CM_SMAX), Text(a, FKO_CM_KREDIT)))
            .ToList();
        IntPtr first = IntPtr.Zero;
        for (int i = lines.Count - 1; i >= 0; i--)
        {
            first = Node(0x80, lines[i], first);
        }
        var doc = new ProfiCash.Common.Datatypes.DOC { titles = Node((byte)'F', "Übersicht Cash Management Parameter", IntPtr.Zero), ntitles = 1, lines = first, nlines = lines.Count, dlgbox_title = "Übersicht Cash Management Parameter" };
        IntPtr pDoc = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ProfiCash.Common.Datatypes.DOC)));
        Marshal.StructureToPtr(doc, pDoc, false);
        Raise(dialog, "open_win_110", pDoc.ToInt64().ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>A list node (LST_NODE: line, next) whose line is the kind byte (0x80 normal, 'F' bold), then the text in ANSI.</summary>
    private static IntPtr Node(byte kind, string text, IntPtr next)
    {
        byte[] line = new[] { kind }.Concat(Encodings.BackendEncoding.GetBytes(text)).Concat(new byte[] { 0 }).ToArray();
        IntPtr node = Marshal.AllocHGlobal(2 * IntPtr.Size), buffer = Marshal.AllocHGlobal(line.Length);
        Marshal.Copy(line, 0, buffer, line.Length);
        Marshal.WriteIntPtr(node, buffer);
        Marshal.WriteIntPtr(node, IntPtr.Size, next);
        return node;
    }

    // ---- file drops and imports ----

    /// <summary>
    /// Dropped files (';'-separated): payment files for HBCI (1160 SEPA, 1135 DTAZV) and EBICS
    /// (1301 SEPA) open the job creation (116), EBICS external files (1341) the external file job
    /// (135), each with the first file in its file name member; an import (0) or conversion (1362)
    /// of a direct debit file asks for its mandate data (126). Answers 1 when a dialog was opened.
    /// </summary>
    public static int drop_files(IntPtr win, int mode, int count, byte[] files)
    {
        Dialog dialog = Find((void*)win);
        if (dialog == null)
        {
            return 0;
        }
        string[] names = files.AsString().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        droppedFile = mode != 0 && mode != 1362 ? names.FirstOrDefault() : null;
        switch (mode)
        {
            case 1160:
            case 1135:
            case 1301:
                Raise(dialog, "open_dlg_116", mode.ToString(CultureInfo.InvariantCulture));
                return 1;
            case 1341:
                Raise(dialog, "open_dlg_135", "1341");
                return 1;
            default:
                int opened = 0;
                foreach (string file in names.Where(IsDirectDebitFile))
                {
                    Raise(dialog, "open_dlg_126", file);
                    opened = 1;
                }
                return opened;
        }
    }

    /// <summary>
    /// Reads a DTA or SEPA file: asks for it (DmPostFileOpen) when none is given; a direct debit
    /// file asks for its mandate data (126). Answers 1 when a dialog was opened.
    /// </summary>
    public static int dta_einlesen(IntPtr win, int tag, byte[] file)
    {
        Dialog dialog = Find((void*)win);
        string name = file.AsString();
        if (name.Length == 0)
        {
            name = AskFile("DTA/SEPA-Datei einlesen", "DTA/SEPA|*.*", DataFolder()) ?? "";
        }
        if (dialog == null || name.Length == 0 || !IsDirectDebitFile(name))
        {
            return 0;
        }
        Raise(dialog, "open_dlg_126", name);
        return 1;
    }

    /// <summary>A SEPA direct debit file (pain.008) or a DTA file of direct debits (header "0128ALK").</summary>
    private static bool IsDirectDebitFile(string file)
    {
        if (!File.Exists(file))
        {
            return false;
        }
        string head = Encoding.ASCII.GetString(File.ReadAllBytes(file).Take(4096).ToArray());
        return head.Contains("pain.008") || head.StartsWith("0128ALK");
    }

    // ---- records ----

    private static decimal Number(Dictionary<int, object> record, int field)
        => record.TryGetValue(field, out object value) && IsNumber(value) ? Convert.ToDecimal(value, CultureInfo.InvariantCulture) : 0;
}
