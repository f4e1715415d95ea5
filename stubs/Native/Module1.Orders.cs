// Stand-in for the native backend: the dialogs of international payments (248 and its sub-dialogs
// 211, 212, 214, 247; 216), of payment orders (198 with 156, 192, 200, 220, 221, 326 with
// 318) and of payees (102 with 144, 112, 131, 136). They fill the lists and values the view models
// read from the records of the store or from plain values, and raise the follow-up callbacks at the
// buttons that open them; 248 stores the international order it saves and deletes the one it
// deletes (table 82000), 212 and 214 the payee and his accounts (80000, 81000); 102, 112 and 131
// show and store the payee, his accounts and mandates (10000, 11000, 14000), 144 renames the payee,
// 200 deletes a mandate; 136 and 318 show, store and delete the creditor identifiers (18000) and
// the reporting data (70000), 198 and 156 the manual entries (42000); 192 shows, stores and deletes
// cheques (48000) (see Module1.cs).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public static unsafe partial class Module1
{
    // ---- helpers shared by the dialogs of Module1.Orders.cs, Module1.Settings.cs and Module1.Transfer.cs ----

    /// <summary>Writes entry as the value of list member id and tells the member its selection is new ("ns").</summary>
    private static void Select(Dialog dialog, int id, string entry)
    {
        WriteMember(dialog, id, entry);
        CallDialog(dialog.Dt, id, "ns", "");
    }

    /// <summary>Fills table member id: empties it ("tr"), sets the headings ("th") and appends the rows ("td" line:0:text).</summary>
    private static void FillTable(Dialog dialog, int id, string headings, IEnumerable<string> rows)
    {
        CallDialog(dialog.Dt, id, "tr", "");
        CallDialog(dialog.Dt, id, "th", headings);
        int line = 0;
        foreach (string row in rows)
        {
            CallDialog(dialog.Dt, id, "td", line++ + ":0:" + row);
        }
    }

    /// <summary>The first selected row of table member id ("ti" f), or null.</summary>
    private static string SelectedRow(Dialog dialog, int id) => SelectedRows(dialog, id).FirstOrDefault();

    /// <summary>The selected rows of table member id, walked with "ti" f and then n until it answers no row.</summary>
    private static List<string> SelectedRows(Dialog dialog, int id)
    {
        var rows = new List<string>();
        for (string answer = CallDialog(dialog.Dt, id, "ti", "f"); answer != null && answer.Length > 2 && answer.StartsWith("0:"); answer = CallDialog(dialog.Dt, id, "ti", "n"))
        {
            rows.Add(answer.Substring(2));
        }
        return rows;
    }

    /// <summary>The keys of list member id's native list with their selection flags.</summary>
    private static List<KeyValuePair<string, bool>> ListEntries(Dialog dialog, int id)
    {
        var entries = new List<KeyValuePair<string, bool>>();
        var list = ListOf(dialog, id);
        for (s_slist_elt* elt = list == null ? null : list->head; elt != null; elt = elt->next)
        {
            entries.Add(new KeyValuePair<string, bool>(new string(elt->key), elt->selected != 0));
        }
        return entries;
    }

    /// <summary>Moves the selected entries of list member from to list member to.</summary>
    private static void MoveSelected(Dialog dialog, int from, int to)
    {
        var source = ListEntries(dialog, from);
        var moved = source.Where(e => e.Value).Select(e => e.Key).ToList();
        if (moved.Count == 0)
        {
            return;
        }
        FillList(dialog, to, ListEntries(dialog, to).Select(e => e.Key).Concat(moved).ToList());
        FillList(dialog, from, source.Where(e => !e.Value).Select(e => e.Key).ToList());
    }

    /// <summary>Field of a dialog's parameter, split at tabs; "" when it has none.</summary>
    private static string ParamField(Dialog dialog, int index)
    {
        string[] fields = (dialog.Param ?? "").Split('\t');
        return index < fields.Length ? fields[index].Trim() : "";
    }

    /// <summary>The number after the highest whole number in field of the records, 1 when there is none.</summary>
    private static long NextNumber(IEnumerable<Dictionary<int, object>> records, int field) =>
        records.Select(r => long.TryParse(Text(r, field), out long n) ? n : 0).DefaultIfEmpty(0).Max() + 1;

    /// <summary>A record's field as trimmed invariant text; "" when it has none.</summary>
    private static string Text(Dictionary<int, object> record, int field) =>
        record.TryGetValue(field, out object value) && value != null ? Convert.ToString(value, CultureInfo.InvariantCulture).Trim() : "";

    private static List<string> Column(int tableNr, int field) =>
        Records(tableNr).Select(r => Text(r, field)).Where(v => v != "").Distinct().ToList();

    /// <summary>The first record of table tableNr whose field holds value; an empty record when there is none.</summary>
    private static Dictionary<int, object> Record(int tableNr, int field, string value) =>
        Records(tableNr).FirstOrDefault(r => Text(r, field) == value) ?? new Dictionary<int, object>();

    /// <summary>A record's field; null when the record or the field is missing.</summary>
    private static object Value(Dictionary<int, object> record, int field) =>
        record != null && record.TryGetValue(field, out object value) ? value : null;

    /// <summary>A record's date field as "dd.MM.yyyy"; "" when it has none.</summary>
    private static string DateText(Dictionary<int, object> record, int field) =>
        Value(record, field) is DateTime day ? day.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture) : "";

    /// <summary>A value as a member shows it: a date "dd.MM.yy" ("" for none), an amount in the current culture, else invariant text.</summary>
    private static string MemberText(object value)
    {
        switch (value)
        {
            case DateTime day: return day == DateTime.MinValue ? "" : day.ToString("dd.MM.yy", CultureInfo.InvariantCulture);
            case decimal amount: return amount.ToString(CultureInfo.CurrentCulture);
            default: return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
        }
    }

    /// <summary>A member's date ("dd.MM.yy" or "dd.MM.yyyy"); null when it holds none.</summary>
    private static DateTime? MemberDate(string text) =>
        DateTime.TryParseExact(text, new[] { "dd.MM.yy", "dd.MM.yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day) ? day : null;

    // the fields that the member-field maps (MemberFields) show and store that hold neither text nor a check
    private static readonly Dictionary<int, TypeCode> fieldTypes = new Dictionary<int, TypeCode>
    {
        { 10009, TypeCode.Decimal }, { 10014, TypeCode.Int32 }, { 10017, TypeCode.Int32 },
        { 11001, TypeCode.Int32 }, { 11002, TypeCode.Int64 }, { 11003, TypeCode.Int32 },
        { 12001, TypeCode.Int32 }, { FKO_BLZ, TypeCode.Int32 }, { FKO_KTONR, TypeCode.Int64 }, { 12037, TypeCode.Int64 },
        { FKO_CM_SOCKEL, TypeCode.Decimal }, { FKO_CM_SMAX, TypeCode.Decimal }, { FKO_CM_KREDIT, TypeCode.Decimal },
        { 14001, TypeCode.Int32 }, { 14002, TypeCode.Int64 }, { 14005, TypeCode.DateTime }, { 14006, TypeCode.Int32 }, { 14008, TypeCode.Int32 },
        { 14009, TypeCode.Int32 }, { 14010, TypeCode.DateTime },
        { 30000, TypeCode.Int32 }, { 30009, TypeCode.Int32 }, { 30024, TypeCode.Decimal }, { 30025, TypeCode.Decimal }, { 30026, TypeCode.Decimal },
        { 30033, TypeCode.Int64 }, { 30041, TypeCode.Int32 }, { 30042, TypeCode.Int32 }, { 30043, TypeCode.Int32 }, { 30044, TypeCode.Int32 },
        { 30045, TypeCode.Int32 }, { 30046, TypeCode.Int32 }, { 30049, TypeCode.Int32 }, { 30071, TypeCode.Int32 }, { 32025, TypeCode.Int32 },
        { 32035, TypeCode.Int32 },
        { 33002, TypeCode.DateTime }, { 33003, TypeCode.DateTime }, { 33006, TypeCode.Int32 }, { 33007, TypeCode.Int32 }, { JOB_SUM_LAST, TypeCode.Decimal },
        { JOB_SUM_UEB, TypeCode.Decimal }, { JOB_FAELLIG, TypeCode.DateTime }, { 33015, TypeCode.Int32 }, { 33020, TypeCode.Int32 }, { 33023, TypeCode.DateTime },
        { JOB_NICHTOK, TypeCode.Int32 }, { 33050, TypeCode.DateTime },
        { 48006, TypeCode.Decimal }, { 48009, TypeCode.Int64 }, { 70000, TypeCode.Int64 }, { 70001, TypeCode.Int64 },
    };

    /// <summary>
    /// A member's text as the value of field, typed as fieldTypes says (text by default): a whole
    /// number may hold the current culture's thousands separators, a long number counts its
    /// digits only, a date that is none is DateTime.MinValue, any other number that is none 0.
    /// </summary>
    private static object FieldValue(int field, string text)
    {
        text = (text ?? "").Trim();
        switch (fieldTypes.TryGetValue(field, out TypeCode type) ? type : TypeCode.String)
        {
            case TypeCode.Int32: return int.TryParse(text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out int number) ? number : 0;
            case TypeCode.Int64: return long.TryParse(new string(text.Where(char.IsDigit).ToArray()), out long digits) ? digits : 0L;
            case TypeCode.Decimal: return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal amount) ? amount : 0m;
            case TypeCode.DateTime: return MemberDate(text) ?? default(DateTime);
            default: return text;
        }
    }

    /// <summary>
    /// How a dialog's members show the fields of a record (a member-field map): text members (key:
    /// member, value: field), check boxes, list members that keep the key of the chosen entry
    /// (before its "$"), and radio buttons (key: field, value: the members) that keep the checked
    /// one's number.
    /// </summary>
    private class MemberFields
    {
        public readonly Dictionary<int, int> Texts = new Dictionary<int, int>(), Checks = new Dictionary<int, int>(), Lists = new Dictionary<int, int>();
        public readonly Dictionary<int, int[]> Radios = new Dictionary<int, int[]>();
    }

    /// <summary>Writes the record's fields into the dialog's members (MemberText); a missing record or field shows empty.</summary>
    private static void ShowRecord(Dialog dialog, MemberFields members, Dictionary<int, object> record)
    {
        foreach (var member in members.Texts)
        {
            WriteMember(dialog, member.Key, MemberText(Value(record, member.Value)));
        }
        foreach (var member in members.Checks)
        {
            WriteMember(dialog, member.Key, Value(record, member.Value) is bool on && on ? "1" : "0");
        }
        foreach (var member in members.Lists)
        {
            string key = MemberText(Value(record, member.Value)).Trim();
            Select(dialog, member.Key, ListEntries(dialog, member.Key).Select(e => e.Key).FirstOrDefault(e => ListKey(e) == key) ?? "");
        }
        foreach (var radio in members.Radios)
        {
            for (int i = 0; i < radio.Value.Length; i++)
            {
                WriteMember(dialog, radio.Value[i], MemberText(Value(record, radio.Key)) == i.ToString(CultureInfo.InvariantCulture) ? "1" : "0");
            }
        }
    }

    /// <summary>The dialog's members as the record's fields, typed by FieldValue (a radio group none of whose buttons is checked is left out).</summary>
    private static Dictionary<int, object> ReadRecord(Dialog dialog, MemberFields members)
    {
        var values = new Dictionary<int, object>();
        foreach (var member in members.Texts)
        {
            values[member.Value] = FieldValue(member.Value, ReadMember(dialog, member.Key));
        }
        foreach (var member in members.Checks)
        {
            values[member.Value] = ReadMember(dialog, member.Key) == "1";
        }
        foreach (var member in members.Lists)
        {
            values[member.Value] = FieldValue(member.Value, ListKey(ReadMember(dialog, member.Key) ?? ""));
        }
        foreach (var radio in members.Radios)
        {
            int checkedOne = Array.FindIndex(radio.Value, id => ReadMember(dialog, id) == "1");
            if (checkedOne >= 0)
            {
                values[radio.Key] = checkedOne;
            }
        }
        return values;
    }

    /// <summary>The key of a list entry "key $ text" (an entry without "$" is its own key).</summary>
    private static string ListKey(string entry) => entry.Split('$')[0].Trim();

    /// <summary>The entries of text block number (table 25000): the header's text counts the texts that follow it.</summary>
    private static List<string> TextBlock(int number)
    {
        var texts = new Dictionary<int, string>();
        foreach (var r in Records(25))
        {
            if (int.TryParse(Text(r, 25000), out int nr))
            {
                texts[nr] = Text(r, 25001);
            }
        }
        int.TryParse(texts.TryGetValue(number, out string header) ? header.Trim() : "", out int count);
        return Enumerable.Range(number + 1, Math.Max(count, 0)).Where(texts.ContainsKey).Select(n => texts[n]).ToList();
    }

    /// <summary>Applicant account aliases (table 12000).</summary>
    private static List<string> AccountAliases() => Column(12, FKO_ALIAS);

    // ---- international payments ----

    /// <summary>International payment order (248): applicant accounts, payees, charges, currencies, types and groups.</summary>
    private static void Created248(Dialog dialog)
    {
        var aliases = AccountAliases();
        FillList(dialog, 4, aliases);
        FillAndChoose(dialog, 10, Column(80, 80000), d => PayeeChosen(d, ReadMember(d, 10)));
        FillList(dialog, 24, TextBlock(19030).DefaultIfEmpty("SHA").ToList());
        FillList(dialog, 28, Column(74, 74000).DefaultIfEmpty("EUR").ToList());
        FillList(dialog, 47, TextBlock(19000));
        FillList(dialog, 54, Column(85, 85001));
        var order = ParamField(dialog, 1) == "1055"
            ? Records(82).FirstOrDefault(r => Text(r, AUF_LFD) == ParamField(dialog, 2)) : null;
        if (order != null)
        {
            Select(dialog, 4, Text(order, AUF_ABSID));
            Select(dialog, 10, Text(order, AUF_EMPID));
            PayeeChosen(dialog, Text(order, AUF_EMPID));
            Select(dialog, 16, (Text(order, 82034) + " " + Text(order, 82004)).Trim());
            Select(dialog, 28, Text(order, AUF_WKZ));
            WriteMember(dialog, 30, MemberText(Value(order, AUF_BETRAG)));
            WriteMember(dialog, 49, MemberText(Value(order, AUF_FAELLIG)));
            for (int i = 0; i < 4; i++)
            {
                WriteMember(dialog, 34 + i, Text(order, 82012 + i));
            }
            WriteMember(dialog, 56, Text(order, 82049));
        }
        else if (aliases.Count > 0)
        {
            Select(dialog, 4, aliases[0]);
        }
    }

    /// <summary>A chosen payee (248/10): his name and his accounts ("lfdnr IBAN").</summary>
    private static void PayeeChosen(Dialog dialog, string payee)
    {
        var customer = Records(80).FirstOrDefault(r => Text(r, 80000) == payee);
        WriteMember(dialog, 12, customer == null ? "" : Text(customer, 80001));
        FillList(dialog, 16, Records(81).Where(r => Text(r, 81000) == payee)
            .Select(r => (Text(r, 81001) + " " + (Text(r, 81013) != "" ? Text(r, 81013) : Text(r, 81002))).Trim()).ToList());
    }

    /// <summary>
    /// Buttons of 248 that open a sub-dialog: 14 the payee (212), 16 an account that the payee
    /// does not have yet (214), 40 the charges account (185), 52 the reporting data (319), 58
    /// the instruction keys (211).
    /// </summary>
    private static void Pressed248(Dialog dialog, int id)
    {
        switch (id)
        {
            case 14:
                Raise(dialog, "open_dlg_212", "212\t" + ReadMember(dialog, 10));
                break;
            case 16:
                string payee = ReadMember(dialog, 10);
                if (!string.IsNullOrEmpty(payee) && !Records(81).Any(r => Text(r, 81000) == payee && Text(r, 81001) == LeadingNumber(ReadMember(dialog, 16))))
                {
                    Raise(dialog, "open_dlg_214", "214\t" + payee + "\t0\t ");
                }
                break;
            case 40:
                Raise(dialog, "open_dlg_185", "185\t" + ReadMember(dialog, 4));
                break;
            case 52:
                Raise(dialog, "open_dlg_319", "319");
                break;
            case 58:
                Raise(dialog, "open_dlg_211", "211");
                break;
            case 1 when ParamField(dialog, 1) == "1053":
            case 75 when ParamField(dialog, 1) == "1055":
                Save248(dialog);
                break;
            case 73 when ParamField(dialog, 1) == "1055":
                DeleteRecords(82, AUF_LFD, int.Parse(ParamField(dialog, 2)));
                break;
        }
    }

    /// <summary>
    /// Stores the order of 248 (table 82000): a new one (1053) under the next number, an edited
    /// one (1055) under its own; account, payee and his account ("lfdnr IBAN"), amount, currency,
    /// due date, type, charges, purpose lines, group and voucher number.
    /// </summary>
    private static void Save248(Dialog dialog)
    {
        long number = ParamField(dialog, 1) == "1055" ? long.Parse(ParamField(dialog, 2))
            : NextNumber(Records(82), AUF_LFD);
        string account = ReadMember(dialog, 16) ?? "", group = ReadMember(dialog, 54);
        DateTime due = MemberDate(ReadMember(dialog, 49)) ?? default(DateTime);
        decimal.TryParse(ReadMember(dialog, 30), NumberStyles.Number, CultureInfo.CurrentCulture, out decimal amount);
        int.TryParse(LeadingNumber(account), out int accountNr);
        var groupRecord = Records(85).FirstOrDefault(r => Text(r, 85001) == group);
        var values = new Dictionary<int, object>
        {
            { AUF_LFD, number }, { AUF_ABSID, ReadMember(dialog, 4) ?? "" }, { AUF_EMPID, ReadMember(dialog, 10) ?? "" },
            { 82003, ReadMember(dialog, 18) ?? "" }, { 82004, account.Substring(LeadingNumber(account).Length).Trim() },
            { AUF_FAELLIG, due }, { 82041, due }, { 82040, due }, { AUF_BETRAG, amount }, { AUF_WKZ, ReadMember(dialog, 28) ?? "" },
            { 82006, LeadingNumber(ReadMember(dialog, 47)) == "" ? "00" : LeadingNumber(ReadMember(dialog, 47)) },
            { 82026, ReadMember(dialog, 24) ?? "" }, { 82034, accountNr }, { 82049, ReadMember(dialog, 56) ?? "" },
            { 82036, groupRecord == null ? 0 : (int)Number(groupRecord, 85000) },
        };
        for (int i = 0; i < 4; i++)
        {
            values[82012 + i] = ReadMember(dialog, 34 + i) ?? "";
        }
        StoreRecord(82, r => Text(r, AUF_LFD) == number.ToString(CultureInfo.InvariantCulture), values);
    }

    private static string LeadingNumber(string text) => new string((text ?? "").TakeWhile(char.IsDigit).ToArray());

    /// <summary>Instruction keys (211): the four keys 0, the execution list; its key buttons open the key list (247).</summary>
    private static void Created211(Dialog dialog)
    {
        foreach (int id in new[] { 9, 11, 13, 15 })
        {
            WriteMember(dialog, id, "0");
        }
        FillList(dialog, 18, new[] { "einmalig", "laufend" });
    }

    /// <summary>The instruction key list (247): "key/text", from text block 22000 or the keys the program knows.</summary>
    private static void Created247(Dialog dialog)
    {
        var keys = TextBlock(22000).Select(t => LeadingNumber(t.Trim()) + "/" + t).Where(t => !t.StartsWith("/")).ToList();
        if (keys.Count == 0)
        {
            keys = new[] { 0, 2, 4, 6, 7, 9, 10, 11, 12, 91 }.Select(k => k.ToString("00") + "/").ToList();
        }
        FillList(dialog, 3, keys.GroupBy(k => int.Parse(k.Substring(0, k.IndexOf('/')))).Select(g => g.First()).ToList());
    }

    /// <summary>Payee (212, parameter "212\tid or name"): the payee's fields and country code; 0 for a new payee.</summary>
    private static void Created212(Dialog dialog)
    {
        string key = ParamField(dialog, 1);
        var customer = key == "" ? null : Records(80).FirstOrDefault(r => Text(r, 80000) == key || Text(r, 80001) == key);
        if (customer == null)
        {
            WriteMember(dialog, 7, "0");
            return;
        }
        WriteMember(dialog, 5, Text(customer, 80000));
        WriteMember(dialog, 12, Text(customer, 80001));
        WriteMember(dialog, 16, Text(customer, 80003));
        WriteMember(dialog, 18, Text(customer, 80004));
        WriteMember(dialog, 7, Text(customer, 80005) == "" ? "0" : Text(customer, 80005));
        WriteMember(dialog, 9, Text(customer, 80009));
    }

    /// <summary>
    /// Buttons of the payee (212) and their answers: 1 stores the payee (table 80000) under his
    /// id and answers 0 (1 without an id), 21 deletes him with his accounts and answers 0, 29
    /// deletes his account whose number member 26 holds and answers 2; other buttons 1.
    /// </summary>
    private static int Pressed212(Dialog dialog, int id)
    {
        string payee = ReadMember(dialog, 5) ?? "";
        if (payee == "")
        {
            payee = ParamField(dialog, 1);
        }
        switch (id)
        {
            case 1:
                if (payee == "")
                {
                    return 1;
                }
                int.TryParse(ReadMember(dialog, 7), out int code);
                StoreRecord(80, r => Text(r, 80000) == payee, new Dictionary<int, object>
                {
                    { 80000, payee }, { 80001, ReadMember(dialog, 12) ?? "" }, { 80002, ReadMember(dialog, 14) ?? "" },
                    { 80003, ReadMember(dialog, 16) ?? "" }, { 80004, ReadMember(dialog, 18) ?? "" }, { 80005, code },
                    { 80009, ReadMember(dialog, 9) ?? "" },
                });
                return 0;
            case 21:
                DeleteWhere(81, r => Text(r, 81000) == payee);
                DeleteWhere(80, r => Text(r, 80000) == payee);
                return 0;
            case 29:
                string number = LeadingNumber(ReadMember(dialog, 26));
                DeleteWhere(81, r => Text(r, 81000) == payee && Text(r, 81001) == number);
                return 2;
            default:
                return 1;
        }
    }

    // members of the international payee account (214) and the fields of table 81000 they show
    private static readonly MemberFields foreignAccountFields = new MemberFields
    {
        Texts = { { 42, 81002 }, { 38, 81003 }, { 44, 81013 }, { 33, 81005 }, { 34, 81006 }, { 35, 81007 }, { 36, 81008 }, { 16, 81012 }, { 13, 81021 } },
        Lists = { { 10, 81010 } },
    };

    /// <summary>
    /// Saving a payee account (214, button 1): stores it (table 81000) under the payee and number
    /// of the parameter, a new one (number 0 or none) under the payee's next number.
    /// </summary>
    private static void Save214(Dialog dialog)
    {
        string payee = ParamField(dialog, 1);
        int.TryParse(LeadingNumber(ParamField(dialog, 2)), out int number);
        if (number == 0)
        {
            number = (int)NextNumber(Records(81).Where(r => Text(r, 81000) == payee), 81001);
        }
        int.TryParse(ReadMember(dialog, 5), out int code);
        var values = ReadRecord(dialog, foreignAccountFields);
        values[81000] = payee;
        values[81001] = number;
        values[81009] = code;
        StoreRecord(81, r => Text(r, 81000) == payee && (int)Number(r, 81001) == number, values);
    }

    /// <summary>Deletes the records of table tableNr that match.</summary>
    private static void DeleteWhere(int tableNr, Func<Dictionary<int, object>, bool> matches) =>
        EachRecord(tableNr, matches, (pdbf, prec) => xdb_del_meld((void*)pdbf, (void*)prec, 0));

    /// <summary>Writes the values to every record of table tableNr that matches.</summary>
    private static void UpdateWhere(int tableNr, Func<Dictionary<int, object>, bool> matches, Dictionary<int, object> values) =>
        EachRecord(tableNr, matches, (pdbf, prec) =>
        {
            foreach (var value in values)
            {
                field_put(value.Key, (void*)prec, value.Value);
            }
            xdb_upd_meld((void*)pdbf, (void*)prec, 0);
        });

    /// <summary>Runs change (with the table handle and record buffer) on each record of table tableNr that matches, in record order.</summary>
    private static void EachRecord(int tableNr, Func<Dictionary<int, object>, bool> matches, Action<IntPtr, IntPtr> change)
    {
        IntPtr pdbf = IntPtr.Zero, prec = IntPtr.Zero;
        xdb_open(tableNr, ref pdbf, ref prec);
        try
        {
            // index -1 is none: the records in record order, which no change moves
            for (int ok = xdb_move((void*)pdbf, (void*)prec, -1, MOVE_FIRST); ok != 0; ok = xdb_move((void*)pdbf, (void*)prec, -1, MOVE_NEXT))
            {
                bool found;
                lock (store)
                {
                    found = matches(buffers[prec].Values);
                }
                if (found)
                {
                    change(pdbf, prec);
                }
            }
        }
        finally
        {
            xdb_close((void*)pdbf, (void*)prec);
        }
    }

    /// <summary>
    /// Payee account (214, parameter "214\tpayee\tnumber\tcountry code"): the currencies and the
    /// account's fields; the country code of the account, else of the parameter or the payee, else 0.
    /// </summary>
    private static void Created214(Dialog dialog)
    {
        string payee = ParamField(dialog, 1), number = LeadingNumber(ParamField(dialog, 2));
        var account = Records(81).FirstOrDefault(r => Text(r, 81000) == payee && Text(r, 81001) == number);
        var customer = Records(80).FirstOrDefault(r => Text(r, 80000) == payee);
        FillList(dialog, 10, Column(74, 74000).DefaultIfEmpty("EUR").ToList());
        string code = account != null ? Text(account, 81009) : LeadingNumber(ParamField(dialog, 3));
        if (code == "" && customer != null)
        {
            code = Text(customer, 80005);
        }
        WriteMember(dialog, 5, code == "" ? "0" : code);
        if (account != null)
        {
            ShowRecord(dialog, foreignAccountFields, account);
        }
    }

    /// <summary>DTAZV processing (216): the international orders ("number, payee, amount, currency, due date").</summary>
    private static void Created216(Dialog dialog)
    {
        FillList(dialog, 4, Records(82).Select(r => string.Join("\t", Text(r, AUF_LFD), Text(r, AUF_EMPID), Text(r, AUF_BETRAG), Text(r, AUF_WKZ), DateText(r, AUF_FAELLIG))).ToList());
    }

    // ---- payees, their accounts and mandates, creditor identifiers, reporting data ----

    // members of the payee (102) and the fields of table 10000 they show
    private static readonly MemberFields payeeFields = new MemberFields
    {
        Texts =
        {
            { 4, 10000 }, { 6, 10001 }, { 8, 10002 }, { 10, 10003 }, { 11, 10004 }, { 13, 10005 }, { 17, 10006 },
            { 19, 10014 }, { 21, 10009 }, { 23, 10017 }, { 25, 10018 }, { 27, 10010 }, { 28, 10011 }, { 29, 10012 }, { 30, 10013 }, { 32, 10015 }, { 33, 10016 },
        },
        Checks = { { 14, 10007 }, { 15, 10008 } },
    };

    /// <summary>Payee (102, parameter "102\talias", a new one "102\t"): the order groups (19, 0 for none) and the stored payee (table 10000).</summary>
    private static void Created102(Dialog dialog)
    {
        var payee = Record(10, 10000, ParamField(dialog, 1));
        FillList(dialog, 19, new[] { "0" }.Concat(Column(22, 22000)).Distinct().ToList());
        if (payee.Count > 0)
        {
            ShowRecord(dialog, payeeFields, payee);
        }
        Select(dialog, 19, payee.Count > 0 ? Text(payee, 10014) : "0");
    }

    /// <summary>
    /// Buttons of the payee (102): 48 opens his ID (144); 1 stores him under his alias (member 4)
    /// in table 10000 and answers 2, or answers 1 without an alias; other buttons answer 1.
    /// </summary>
    private static int Pressed102(Dialog dialog, int id)
    {
        string alias = (ReadMember(dialog, 4) ?? "").Trim();
        if (id == 48)
        {
            Raise(dialog, "open_dlg_144", "144\t" + alias);
        }
        if (id != 1 || alias == "")
        {
            return 1;
        }
        StoreRecord(10, r => Text(r, 10000) == alias, ReadRecord(dialog, payeeFields));
        return 2;
    }

    /// <summary>The payee's ID (144, parameter "144\talias"): the old ID.</summary>
    private static void Created144(Dialog dialog) => WriteMember(dialog, 4, ParamField(dialog, 1));

    // the fields that hold a payee's ID (alias): payees, their accounts and mandates, imputed and payment orders
    private static readonly int[,] payeeIds = { { 10, 10000 }, { 11, 11000 }, { 14, 14000 }, { 19, 20004 }, { 20, 20004 } };

    /// <summary>
    /// Buttons of the payee's ID (144): 7 proposes the payee's name as the new ID (member 6); 1
    /// gives the payee the new ID in the fields that hold it and in the open payee dialog (102) and
    /// answers 2, or answers 1 when either ID is empty or the new one another payee's; other
    /// buttons answer 1.
    /// </summary>
    private static int Pressed144(Dialog dialog, int id)
    {
        string old = ParamField(dialog, 1), renamed = (ReadMember(dialog, 6) ?? "").Trim();
        if (id == 7)
        {
            WriteMember(dialog, 6, Text(Record(10, 10000, old), 10001));
        }
        if (id != 1 || old == "" || renamed == "" || Record(10, 10000, renamed).Count > 0)
        {
            return 1;
        }
        for (int i = 0; i < payeeIds.GetLength(0); i++)
        {
            int field = payeeIds[i, 1];
            UpdateWhere(payeeIds[i, 0], r => Text(r, field) == old, new Dictionary<int, object> { { field, renamed } });
        }
        Dialog payee = LastOpen(102);
        if (payee != null)
        {
            WriteMember(payee, 4, renamed);
        }
        return 2;
    }

    // members of the payee account (112) and the fields of table 11000 they show
    private static readonly MemberFields payeeAccountFields = new MemberFields
    {
        Texts = { { 6, 11003 }, { 12, 11002 }, { 14, 11001 }, { 21, 11006 }, { 23, 11008 }, { 25, 11005 } },
        Checks = { { 26, 11004 } },
    };

    /// <summary>Whether account record r (table 11000) has the payee, bank code, account number and IBAN of key.</summary>
    private static bool IsAccount(Dictionary<int, object> r, Dictionary<int, object> key) =>
        new[] { 11000, 11001, 11002, 11006 }.All(field => Text(r, field) == Text(key, field));

    /// <summary>The account that 112's parameter "112\talias\tBLZ\taccount\tIBAN" names (empty for a new one).</summary>
    private static Dictionary<int, object> Account112(Dialog dialog) => new Dictionary<int, object>
    {
        { 11000, ParamField(dialog, 1) }, { 11001, ParamField(dialog, 2) }, { 11002, ParamField(dialog, 3) }, { 11006, ParamField(dialog, 4) },
    };

    /// <summary>Payee account (112): the payee's ID and name and the stored account (table 11000) with the references of its mandates (28, table 14000).</summary>
    private static void Created112(Dialog dialog)
    {
        WriteMember(dialog, 4, ParamField(dialog, 1));
        WriteMember(dialog, 8, Text(Record(10, 10000, ParamField(dialog, 1)), 10001));
        var account = Records(11).FirstOrDefault(r => IsAccount(r, Account112(dialog)));
        if (account != null)
        {
            ShowRecord(dialog, payeeAccountFields, account);
            FillList(dialog, 28, Records(14).Where(r => Text(r, 14000) == Text(account, 11000) && Text(r, 14003) == Text(account, 11006)).Select(r => Text(r, 14004)));
        }
    }

    /// <summary>Saving the payee account (112/1) stores it in table 11000, over the account of the parameter, a new one over one with its own key.</summary>
    private static void Save112(Dialog dialog)
    {
        var values = ReadRecord(dialog, payeeAccountFields);
        values[11000] = ParamField(dialog, 1);
        var key = ParamField(dialog, 3) + ParamField(dialog, 4) != "" ? Account112(dialog) : values;
        StoreRecord(11, r => IsAccount(r, key), values);
    }

    // members of the mandate (131) and the fields of table 14000 they show; 24 (one-off) is the
    // sequence, 27 (firm direct debit) the direct debit type, their other radio buttons 23 and 26
    private static readonly MemberFields mandateFields = new MemberFields
    {
        Texts = { { 4, 14019 }, { 6, 14006 }, { 11, 14004 }, { 13, 14005 }, { 16, 14010 }, { 19, 14007 }, { 21, 14012 }, { 24, 14008 }, { 27, 14009 }, { 38, 14011 } },
    };

    /// <summary>Whether mandate record r (table 14000) is the one of payee alias, IBAN iban and reference.</summary>
    private static bool IsMandate(Dictionary<int, object> r, string alias, string iban, string reference) =>
        Text(r, 14000) == alias && Text(r, 14003) == iban && Text(r, 14004) == reference;

    /// <summary>
    /// Mandate (131, parameter "131\t0\talias\tBLZ\taccount\tIBAN\treference\tyyyyMMdd", a new
    /// one without reference): the payee's ID, name and IBAN, the creditor identifiers (8, the
    /// first chosen with its ID in 38, as button 8 takes it) and the stored mandate (table 14000)
    /// with its creditor identifier chosen.
    /// </summary>
    private static void Created131(Dialog dialog)
    {
        string alias = ParamField(dialog, 2), iban = ParamField(dialog, 5), reference = ParamField(dialog, 6);
        WriteMember(dialog, 31, alias);
        WriteMember(dialog, 32, Text(Record(10, 10000, alias), 10001));
        WriteMember(dialog, 34, iban);
        FillAndChoose(dialog, 8, Column(18, 18001), d => Pressed131(d, 8));
        var mandate = Records(14).FirstOrDefault(r => reference != "" && IsMandate(r, alias, iban, reference));
        if (mandate == null)
        {
            return;
        }
        ShowRecord(dialog, mandateFields, mandate);
        WriteMember(dialog, 23, Text(mandate, 14008) == "1" ? "0" : "1");
        WriteMember(dialog, 26, Text(mandate, 14009) == "1" ? "0" : "1");
        var identifier = Record(18, 18000, Text(mandate, 14011));
        if (identifier.Count > 0)
        {
            Select(dialog, 8, Text(identifier, 18001));
        }
    }

    /// <summary>
    /// Buttons of the mandate (131): 1 stores it (table 14000) over the one of the parameter's
    /// reference, a new one over one with its own, and answers 1, or answers 0 without a reference;
    /// 8 takes the chosen creditor identifier's ID (38); 9 opens the creditor identifiers (136) and
    /// lists them again; other buttons answer 1.
    /// </summary>
    private static int Pressed131(Dialog dialog, int id)
    {
        string alias = ParamField(dialog, 2), iban = ParamField(dialog, 5);
        switch (id)
        {
            case 1:
                var values = ReadRecord(dialog, mandateFields);
                string reference = Text(values, 14004), kept = ParamField(dialog, 6) == "" ? reference : ParamField(dialog, 6);
                if (reference == "")
                {
                    return 0;
                }
                values[14000] = alias;
                values[14001] = FieldValue(14001, ParamField(dialog, 3));
                values[14002] = FieldValue(14002, ParamField(dialog, 4));
                values[14003] = iban;
                StoreRecord(14, r => IsMandate(r, alias, iban, kept), values);
                return 1;
            case 8:
                WriteMember(dialog, 38, Text(Record(18, 18001, ReadMember(dialog, 8)), 18000));
                return 1;
            case 9:
                Raise(dialog, "open_dlg_136", ReadMember(dialog, 38));
                FillList(dialog, 8, Column(18, 18001));
                return 1;
            default:
                return 1;
        }
    }

    // the dialogs that keep the records of a table by a key: their key member, the list of the
    // stored keys, whose field is the key, and their member-field maps: creditor identifiers (136,
    // table 18000) and reporting data (318, table 70000)
    private static readonly Dictionary<int, (int Key, MemberFields Members)> keyedFields = new Dictionary<int, (int, MemberFields)>
    {
        { 136, (4, new MemberFields { Texts = { { 4, 18000 }, { 6, 18001 }, { 8, 18002 }, { 10, 18003 }, { 12, 18004 } } }) },
        {
            318, (5, new MemberFields
            {
                Texts =
                {
                    { 5, 70000 }, { 9, 70002 }, { 18, 70003 }, { 19, 70004 }, { 20, 70005 }, { 21, 70006 }, { 22, 70007 },
                    { 23, 70008 }, { 24, 70009 }, { 25, 70010 }, { 26, 70011 }, { 27, 70012 }, { 28, 70013 },
                },
                Lists = { { 7, 70001 } },
            })
        },
    };

    /// <summary>
    /// A keyed dialog (136, 318) opens with the stored keys listed, each of its list members
    /// listing the values stored in its field, and the record of the parameter's key, else the
    /// first one, shown.
    /// </summary>
    private static void CreatedKeyed(Dialog dialog)
    {
        var (key, members) = keyedFields[dialog.Nr];
        var keys = Column(members.Texts[key] / 1000, members.Texts[key]);
        FillList(dialog, key, keys);
        foreach (var list in members.Lists)
        {
            FillList(dialog, list.Key, Column(list.Value / 1000, list.Value));
        }
        ShowKeyed(dialog, key, keys.Contains((dialog.Param ?? "").Trim()) ? dialog.Param.Trim() : keys.FirstOrDefault());
    }

    /// <summary>A keyed dialog's key member id changed: shows the record of the key it holds (key, when given), if one is stored.</summary>
    private static void ShowKeyed(Dialog dialog, int id, string key = null)
    {
        var (keyId, members) = keyedFields[dialog.Nr];
        var record = id == keyId ? Record(members.Texts[keyId] / 1000, members.Texts[keyId], key ?? ReadMember(dialog, id)) : null;
        if (record?.Count > 0)
        {
            ShowRecord(dialog, members, record);
        }
    }

    /// <summary>
    /// Buttons of a keyed dialog (136, 318): 1 stores the record under its key and answers 2 (1
    /// without a key); 14 deletes the record of the key, 15 empties the members; each of them
    /// lists the stored keys again. Other buttons answer 1.
    /// </summary>
    private static int PressedKeyed(Dialog dialog, int id)
    {
        var (keyId, members) = keyedFields[dialog.Nr];
        int field = members.Texts[keyId], table = field / 1000;
        string key = (ReadMember(dialog, keyId) ?? "").Trim();
        switch (id)
        {
            case 1 when key != "":
                StoreRecord(table, r => Text(r, field) == key, ReadRecord(dialog, members));
                break;
            case 14:
                DeleteWhere(table, r => Text(r, field) == key);
                ShowRecord(dialog, members, null);
                break;
            case 15:
                ShowRecord(dialog, members, null);
                break;
            default:
                return 1;
        }
        FillList(dialog, keyId, Column(table, field));
        return id == 1 ? 2 : 1;
    }

    // ---- payment orders ----

    /// <summary>Fills list member id with the applicant accounts and chooses the first; answers it (null when there is none).</summary>
    private static string FirstAccount(Dialog dialog, int id)
    {
        var aliases = AccountAliases();
        FillAndChoose(dialog, id, aliases);
        return aliases.FirstOrDefault();
    }

    /// <summary>Manual account entries (198): the applicant accounts and the entries of the first one.</summary>
    private static void Created198(Dialog dialog) => Entries198(dialog, FirstAccount(dialog, 4));

    /// <summary>The turnovers of the account (table 42000) that 198 lists, in its order.</summary>
    private static IEnumerable<Dictionary<int, object>> Entries(string alias) => Records(42).Where(r => Text(r, 42000) == alias);

    /// <summary>Table 5 of 198: the turnovers of the account; no row is chosen.</summary>
    private static void Entries198(Dialog dialog, string alias)
    {
        dialog.Row = -1;
        FillTable(dialog, 5, "D|Datum\tBuchungstext\tA|Betrag", Entries(alias)
            .Select(r => string.Join("\t", DateText(r, 42001), Text(r, 42010), (Text(r, 42006) == "S" ? "-" : "") + MemberText(Value(r, 42005)))));
    }

    /// <summary>
    /// Buttons of 198: 13 opens a new entry of the account (156, "156\talias"), 1 the entry of the
    /// chosen row ("156\talias\t1\tlfdnr"), 14 deletes that entry and refills the entries.
    /// </summary>
    private static void Pressed198(Dialog dialog, int id)
    {
        string alias = ReadMember(dialog, 4);
        string lfdnr = Text(Entries(alias).ElementAtOrDefault(dialog.Row) ?? new Dictionary<int, object>(), 42004);
        switch (id)
        {
            case 13:
                Raise(dialog, "open_dlg_156", "156\t" + alias);
                break;
            case 1:
                Raise(dialog, "open_dlg_156", "156\t" + alias + "\t1\t" + lfdnr);
                break;
            case 14 when lfdnr != "":
                DeleteWhere(42, r => Text(r, 42000) == alias && Text(r, 42004) == lfdnr);
                Entries198(dialog, alias);
                break;
        }
    }

    // members of 156 and the fields of its turnover (table 42000); member 9 holds the sign
    private static readonly MemberFields entryFields = new MemberFields { Texts = { { 4, 42001 }, { 6, 42007 }, { 8, 42005 }, { 11, 42010 }, { 13, 42037 }, { 15, 42038 } } };

    /// <summary>A manual entry (156): the account's currency; an edited one ("156\talias\t1\tlfdnr") shows its turnover.</summary>
    private static void Created156(Dialog dialog)
    {
        var entry = Entries(ParamField(dialog, 1)).FirstOrDefault(r => ParamField(dialog, 3) != "" && Text(r, 42004) == ParamField(dialog, 3));
        if (entry == null)
        {
            WriteMember(dialog, 6, Currency(ParamField(dialog, 1)));
            return;
        }
        ShowRecord(dialog, entryFields, entry);
        WriteMember(dialog, 9, Text(entry, 42006) == "H" ? "+" : "-");
    }

    /// <summary>The currency of applicant account alias (table 12000); EUR when it names none.</summary>
    private static string Currency(string alias)
    {
        string currency = Text(Record(12, FKO_ALIAS, alias), 12024);
        return currency == "" ? "EUR" : currency;
    }

    /// <summary>
    /// Save (156/1) of a manual entry of 198's account (parameter "156\talias", an edited one
    /// "156\talias\t1\tlfdnr"): stores it as a turnover (table 42000), an edited one over its
    /// own, and refills the entries of the open dialog 198.
    /// </summary>
    private static void Save156(Dialog dialog)
    {
        string alias = ParamField(dialog, 1);
        if (alias == "" || !(MemberDate(ReadMember(dialog, 4)?.Trim()) is DateTime day)
            || !decimal.TryParse(ReadMember(dialog, 8), NumberStyles.Number, CultureInfo.CurrentCulture, out decimal amount))
        {
            return;
        }
        int lfdnr = int.TryParse(ParamField(dialog, 3), out int edited) ? edited : (int)NextNumber(Entries(alias), 42004);
        StoreRecord(42, r => Text(r, 42000) == alias && Text(r, 42004) == lfdnr.ToString(CultureInfo.InvariantCulture), new Dictionary<int, object>
        {
            { 42000, alias }, { 42001, day }, { 42002, day }, { 42004, lfdnr }, { 42005, Math.Abs(amount) },
            { 42006, ReadMember(dialog, 9) == "+" ? "H" : "S" }, { 42007, string.IsNullOrWhiteSpace(ReadMember(dialog, 6)) ? "EUR" : ReadMember(dialog, 6).Trim() }, { 42010, ReadMember(dialog, 11) ?? "" },
            { 42037, ReadMember(dialog, 13) ?? "" }, { 42038, ReadMember(dialog, 15) ?? "" },
        });
        Dialog entries = LastOpen(198);
        if (entries != null)
        {
            Entries198(entries, ReadMember(entries, 4));
        }
    }

    private const string NewCheques = "000  neue Schecks erfassen";

    /// <summary>
    /// Cheques (192): the applicant accounts (4) with the first chosen, the runs (24: new cheques,
    /// then the job numbers of the stored cheques) with new cheques chosen, and their cheques (5).
    /// </summary>
    private static void Created192(Dialog dialog)
    {
        FirstAccount(dialog, 4);
        FillList(dialog, 24, new[] { NewCheques }.Concat(Records(48).Select(r => Number(r, 48000)).Where(n => n != 0).Distinct().Select(n => n.ToString("000"))).ToList());
        Select(dialog, 24, NewCheques);
        Cheques192(dialog);
    }

    /// <summary>The job number of 192's chosen run (0 for new cheques).</summary>
    private static int Run192(Dialog dialog) => int.TryParse(LeadingNumber(ReadMember(dialog, 24)), out int run) ? run : 0;

    /// <summary>The cheques (table 48000) of 192's chosen run and account, in the order of list 5.</summary>
    private static List<Dictionary<int, object>> Cheques(Dialog dialog)
    {
        string alias = ReadMember(dialog, 4);
        int run = Run192(dialog);
        return Records(48).Where(r => Number(r, 48000) == run && Text(r, 48002) == alias).ToList();
    }

    /// <summary>List 5 of 192: the cheques, "number IBAN amount currency"; the view splits a row at spaces, so the IBAN shows without its own.</summary>
    private static void Cheques192(Dialog dialog) => FillList(dialog, 5, Cheques(dialog)
        .Select(r => string.Join("  ", Text(r, 48009), Text(r, 48012).Replace(" ", ""), MemberText(Value(r, 48006)), Text(r, 48005))).ToList());

    /// <summary>The cheques chosen in list 5 of 192.</summary>
    private static List<Dictionary<int, object>> ChosenCheques(Dialog dialog)
    {
        var entries = ListEntries(dialog, 5);
        return Cheques(dialog).Where((r, i) => i < entries.Count && entries[i].Value).ToList();
    }

    /// <summary>Whether cheque record r is one of the cheques (the same run and running number).</summary>
    private static bool IsCheque(Dictionary<int, object> r, IEnumerable<Dictionary<int, object>> cheques) =>
        cheques.Any(c => Text(r, 48000) == Text(c, 48000) && Text(r, 48001) == Text(c, 48001));

    // members of a cheque (192) and the fields of table 48000 they show
    private static readonly MemberFields chequeFields = new MemberFields { Texts = { { 7, 48009 }, { 9, 48012 }, { 11, 48006 }, { 13, 48013 }, { 15, 48014 }, { 17, 48015 } } };

    /// <summary>
    /// Buttons of 192: 1 stores the cheque (number, IBAN, amount, info and categories) under the
    /// next number of the chosen run for the chosen account (table 48000); choosing a cheque in
    /// list 5 shows the first chosen one, change (19) stores the members over it and delete (20)
    /// deletes the chosen cheques; these and the account (4) and run (24) lists refill the
    /// cheques.
    /// </summary>
    private static void Pressed192(Dialog dialog, int id)
    {
        var chosen = ChosenCheques(dialog);
        switch (id)
        {
            case 1:
                int run = Run192(dialog);
                string alias = ReadMember(dialog, 4) ?? "";
                var values = ReadRecord(dialog, chequeFields);
                values[48000] = run;
                values[48001] = (int)NextNumber(Records(48).Where(r => Number(r, 48000) == run), 48001);
                values[48002] = alias;
                values[48003] = DateTime.Today;
                values[48005] = Currency(alias);
                AddRecord(48, values);
                break;
            case 5 when chosen.Count > 0:
                ShowRecord(dialog, chequeFields, chosen[0]);
                return;
            case 19 when chosen.Count > 0:
                StoreRecord(48, r => IsCheque(r, chosen.Take(1)), ReadRecord(dialog, chequeFields));
                break;
            case 20:
                DeleteWhere(48, r => IsCheque(r, chosen));
                break;
        }
        if (id == 1 || id == 4 || id == 19 || id == 20 || id == 24)
        {
            Cheques192(dialog);
        }
    }

    /// <summary>SEPA mandates (200, context 14000): the positions (table 14000); mass orders (200 without context): the payees (table 10000).</summary>
    private static void Created200(Dialog dialog)
    {
        if (dialog.Param != "14000")
        {
            FillTable(dialog, 14, "ID\tName\tZusatz\tGruppe", Records(10).Select(r => string.Join("\t", Text(r, 10000), Text(r, 10001), Text(r, 10002), Text(r, 10014))));
            return;
        }
        FillTable(dialog, 14, "Alias\tName\tIBAN\tReferenz\tBLZ\tKonto", Records(14).Select(r => string.Join("\t",
            Text(r, 14000), Text(r, 14007), Text(r, 14003), Text(r, 14004), Text(r, 14001), Text(r, 14002))));
    }

    /// <summary>Edit (200/11): opens the mandate (131) of the selected position, "131\t0\talias\tBLZ\taccount\tIBAN\treference\t".</summary>
    private static void Raise200Mandate(Dialog dialog)
    {
        string[] cells = SelectedPosition(dialog);
        if (cells != null)
        {
            Raise(dialog, "open_dlg_131", string.Join("\t", "131", "0", cells[0], cells[4], cells[5], cells[2], cells[3], ""));
        }
    }

    /// <summary>Delete (200/10, context 14000): deletes the mandate of the selected position (table 14000) and lists the positions again.</summary>
    private static void Delete200Mandate(Dialog dialog)
    {
        string[] cells = SelectedPosition(dialog);
        if (cells != null)
        {
            DeleteWhere(14, r => IsMandate(r, cells[0], cells[2], cells[3]));
            Created200(dialog);
        }
    }

    /// <summary>The cells of the selected position of 200 (alias, name, IBAN, reference, BLZ, account), or null.</summary>
    private static string[] SelectedPosition(Dialog dialog)
    {
        string[] cells = (SelectedRow(dialog, 14) ?? "").Split('\t').Select(c => c.Trim()).ToArray();
        return cells.Length >= 6 ? cells : null;
    }

    /// <summary>Standing and scheduled orders (220): the applicant accounts and the orders of the chosen one.</summary>
    private static void Created220(Dialog dialog) => Orders220(dialog, FirstAccount(dialog, 13));

    /// <summary>Table 14 of 220: the payment orders (table 20000) of the account.</summary>
    private static void Orders220(Dialog dialog, string alias)
    {
        CallDialog(dialog.Dt, 14, "tr", "");
        int line = 0;
        foreach (var r in Records(20).Where(r => Text(r, IZV_AALIAS) == alias))
        {
            CallDialog(dialog.Dt, 14, "td", line++ + ":0:" + string.Join("\t", Text(r, 20000), "", Text(r, IZV_AALIAS), "", "", Text(r, IZV_BETRAG), "", Text(r, 20004), "", Text(r, 20007)));
        }
    }

    /// <summary>The order editor's context (221, parameter: the order number) holds that order in its table 20 buffer.</summary>
    private static void Created221(Dialog dialog)
    {
        if (!long.TryParse(dialog.Param, out long number))
        {
            return;
        }
        IntPtr pdbf = IntPtr.Zero, prec = IntPtr.Zero;
        getTableInfo(dialog.Window, 20, ref pdbf, ref prec);
        xdb_seek((void*)pdbf, (void*)prec, 1, new[] { 20000 }, new object[] { number }, SEEK_EQUAL);
    }

    /// <summary>International registration (326): months and years from five years back to this year, this month chosen.</summary>
    private static void Created326(Dialog dialog)
    {
        var months = Enumerable.Range(1, 12).Select(m => m.ToString("00")).ToList();
        var years = Enumerable.Range(DateTime.Today.Year - 5, 6).Select(y => y.ToString("0000")).ToList();
        foreach (int id in new[] { 4, 8 })
        {
            FillList(dialog, id, months);
            Select(dialog, id, DateTime.Today.Month.ToString("00"));
        }
        foreach (int id in new[] { 5, 7 })
        {
            FillList(dialog, id, years);
            Select(dialog, id, DateTime.Today.Year.ToString("0000"));
        }
        Reports326(dialog);
    }

    /// <summary>
    /// Table 13 of 326 (at the start and "show", 9): the stored report rows (table 71000) booked
    /// from the first of the from-month (4, 5) to the end of the to-month (8, 7).
    /// </summary>
    private static void Reports326(Dialog dialog)
    {
        DateTime.TryParseExact(ReadMember(dialog, 4) + "." + ReadMember(dialog, 5), "MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime from);
        DateTime.TryParseExact(ReadMember(dialog, 8) + "." + ReadMember(dialog, 7), "MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime to);
        FillTable(dialog, 13, "Nr\tD|Buchungsdatum\tFormular\tKonto\tBetrag\tWkz\tLand\tZweck", Records(71)
            .Where(r => Value(r, 71003) is DateTime day && day >= from && day < to.AddMonths(1))
            .Select(r => string.Join("\t", Text(r, 71000), DateText(r, 71003), Text(r, 71004), Text(r, 71023), Text(r, 71008), Text(r, 71009), Text(r, 71011), Text(r, 71014))));
    }

    /// <summary>The first cell of the first selected row of table member id, or "".</summary>
    private static string FirstCell(Dialog dialog, int id) => (SelectedRow(dialog, id) ?? "").Split('\t')[0].Trim();
}
