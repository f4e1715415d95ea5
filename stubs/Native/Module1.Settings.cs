// Stand-in for the native backend: the dialogs of the settings (HBCI accesses 119/190, EBICS BPD
// 224, applicant accounts 114) and of the backstage (company 117 and its purpose keys 230, users
// 123, account profiles 120). They fill the lists and values the view models read from the
// records of the store or from plain values, raise the follow-up callbacks at the buttons that
// open them, and store a saved applicant account (114), HBCI access (119), company name (117)
// and user (123) (see Module1.cs).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public static unsafe partial class Module1
{
    /// <summary>
    /// Writes the values to the first record of table tableNr that matches, or to a new record;
    /// fields not in values keep what the record had.
    /// </summary>
    private static void StoreRecord(int tableNr, Func<Dictionary<int, object>, bool> matches, Dictionary<int, object> values)
    {
        IntPtr pdbf = IntPtr.Zero, prec = IntPtr.Zero;
        xdb_open(tableNr, ref pdbf, ref prec);
        try
        {
            bool found = false;
            for (int ok = xdb_move((void*)pdbf, (void*)prec, 0, MOVE_FIRST); ok != 0 && !found; ok = found ? 0 : xdb_move((void*)pdbf, (void*)prec, 0, MOVE_NEXT))
            {
                lock (store)
                {
                    found = matches(buffers[prec].Values);
                }
            }
            if (!found)
            {
                rec_clear((void*)prec);
            }
            foreach (var value in values)
            {
                field_put(value.Key, (void*)prec, value.Value);
            }
            xdb_upd_meld((void*)pdbf, (void*)prec, 0);
        }
        finally
        {
            xdb_close((void*)pdbf, (void*)prec);
        }
    }

    /// <summary>Text keys "key $ text": text block 10100 (order types), else the plain DTA keys.</summary>
    private static List<string> TextKeys()
    {
        var keys = TextBlock(10100).Where(t => t.Length > 3).Select(t => t.Substring(0, 3).Trim() + " $ " + t.Substring(3).Trim()).ToList();
        return keys.Count > 0 ? keys : new List<string> { "04 $ Lastschrift", "05 $ Lastschrift", "51 $ Überweisung", "53 $ Lohn/Gehalt", "54 $ Vermögenswirksame Leistung" };
    }

    /// <summary>The company the login chose (before any login: the first company that has a user).</summary>
    private static string CurrentCompany() => (loggedIn ?? FindUser(null, null))?[0] ?? "";

    private static List<Dictionary<int, object>> CompanyUsers() => Records(32).Where(r => Text(r, 32000) == CurrentCompany()).ToList();

    // ---- settings ----

    /// <summary>
    /// HBCI administration (119), button 6 does what member 6 names: "liste" fills the accesses
    /// (table 60000), "anzeigen" and "neuanlage" open the access (190), "einreichungsfristen" the
    /// submission deadlines (245); "aendern", "speichern" and "neuanlage_epilog" store the access
    /// the view model hands over, "loeschen" deletes the access the view model names ("hbci_id"), and each of these
    /// ends with "BearbeitungBeendet".
    /// </summary>
    private static void Pressed119(Dialog dialog, int id)
    {
        if (id != 6)
        {
            return;
        }
        switch (ReadMember(dialog, 6))
        {
            case "liste":
                FillList(dialog, 5, Column(60, 60001));
                break;
            case "anzeigen":
                WriteMember(dialog, 47, "");
                Raise(dialog, "open_dlg_190", ReadMember(dialog, 5));
                break;
            case "neuanlage":
                Raise(dialog, "open_dlg_190", "");
                break;
            case "einreichungsfristen":
                Raise(dialog, "open_dlg_245", "");
                break;
            case "aendern":
            case "speichern":
            case "neuanlage_epilog":
                SaveAccess119(Answer(Raise(dialog, "hbci_parameter_speichern")));
                Raise(dialog, "BearbeitungBeendet");
                break;
            case "loeschen":
                DeleteAccess119(Answer(Raise(dialog, "hbci_id")));
                Raise(dialog, "BearbeitungBeendet");
                break;
        }
    }

    /// <summary>
    /// Stores the access the view model hands over ("medium;HBCI id;bank code;user id;customer
    /// id;address;PIN") under its HBCI id in table 60000, for the logged-in user.
    /// </summary>
    private static void SaveAccess119(string access)
    {
        string[] fields = access.Split(';');
        if (fields.Length < 6 || fields[1] == "")
        {
            return;
        }
        int.TryParse(fields[0], out int medium);
        int.TryParse(fields[2], out int bank);
        StoreRecord(60, r => Text(r, 60001) == fields[1], new Dictionary<int, object>
        {
            { 60000, loggedIn?[1] ?? "" }, { 60001, fields[1] }, { 60002, bank }, { 60003, fields[3] },
            { 60004, fields[4] }, { 60007, medium }, { 60009, fields[5] },
        });
    }

    /// <summary>A callback's answer without its "0:"; empty for any other answer.</summary>
    private static string Answer(string answer) => answer != null && answer.StartsWith("0:") ? answer.Substring(2) : "";

    /// <summary>Deletes the access with HBCI id id from table 60000.</summary>
    private static void DeleteAccess119(string id)
    {
        IntPtr pdbf = IntPtr.Zero, prec = IntPtr.Zero;
        xdb_open(60, ref pdbf, ref prec);
        try
        {
            for (int ok = xdb_move((void*)pdbf, (void*)prec, 0, MOVE_FIRST); ok != 0; ok = xdb_move((void*)pdbf, (void*)prec, 0, MOVE_NEXT))
            {
                if (id != "" && Convert.ToString(field_get(60001, (void*)prec)) == id)
                {
                    xdb_del_meld((void*)pdbf, (void*)prec, 0);
                }
            }
        }
        finally
        {
            xdb_close((void*)pdbf, (void*)prec);
        }
    }

    /// <summary>HBCI access (190, parameter: the HBCI id): the access's fields from table 60000.</summary>
    private static void Created190(Dialog dialog)
    {
        var access = Records(60).FirstOrDefault(r => Text(r, 60001) == dialog.Param);
        if (access == null)
        {
            return;
        }
        FillList(dialog, 5, new[] { Text(access, 60001) });
        WriteMember(dialog, 5, Text(access, 60001));
        WriteMember(dialog, 16, Text(access, 60002));
        WriteMember(dialog, 20, Text(access, 60003));
        WriteMember(dialog, 22, Text(access, 60004));
        WriteMember(dialog, 27, Text(access, 60009));
    }

    /// <summary>
    /// Applicant account (114, parameter "114\talias"): the account types (texts 12001…, as
    /// TextService reads them) and, for an alias, the account's fields from table 12000.
    /// </summary>
    private static void Created114(Dialog dialog)
    {
        var types = Records(25).Where(r => int.TryParse(Text(r, 25000), out int nr) && nr > 12000 && nr < 12100)
            .OrderBy(r => Convert.ToInt32(r[25000])).Select(r => Text(r, 25001)).ToList();
        FillList(dialog, 7, types.Count > 0 ? types : new List<string> { "01" });
        FillList(dialog, 9, Column(12, 12033));
        string alias = ParamField(dialog, 1);
        var account = alias == "" ? null : Records(12).FirstOrDefault(r => Text(r, 12000) == alias);
        if (account == null)
        {
            return;
        }
        foreach (var field in AccountFields114)
        {
            WriteMember(dialog, field.Key, Text(account, field.Value));
        }
        foreach (var field in AccountChecks114)
        {
            WriteMember(dialog, field.Key, account.TryGetValue(field.Value, out object check) && check is bool on && on ? "1" : "0");
        }
        Select(dialog, 9, Text(account, 12033));
        string type = types.FirstOrDefault(t => t.StartsWith(Text(account, 12021)));
        if (type != null)
        {
            Select(dialog, 7, type);
        }
    }

    /// <summary>Members of 114 (key) and the text fields of table 12000 (value) they show.</summary>
    private static readonly Dictionary<int, int> AccountFields114 = new Dictionary<int, int>
    {
        { 5, 12000 }, { 15, 12004 }, { 17, 12005 }, { 19, 12026 }, { 21, 12027 }, { 24, 12003 }, { 26, 12002 },
        { 28, 12024 }, { 30, 12001 }, { 36, 12028 }, { 38, 12029 }, { 42, 12006 }, { 55, 12037 },
    };

    /// <summary>Check boxes of 114 (key) and the logical fields of table 12000 (value).</summary>
    private static readonly Dictionary<int, int> AccountChecks114 = new Dictionary<int, int>
    {
        { 10, 12023 }, { 11, 12031 }, { 12, 12032 }, { 39, 12034 }, { 40, 12036 }, { 70, 12049 }, { 71, 12050 }, { 72, 12051 },
    };

    /// <summary>Saving 114 (button 1) stores the account under its alias in table 12000, typed as ApplicantAccountService reads it.</summary>
    private static void Save114(Dialog dialog)
    {
        string alias = ReadMember(dialog, 5);
        if (string.IsNullOrEmpty(alias))
        {
            return;
        }
        var values = new Dictionary<int, object>();
        foreach (var field in AccountFields114)
        {
            string text = ReadMember(dialog, field.Key) ?? "";
            switch (field.Value)
            {
                case 12001:
                case 12002:
                    values[field.Value] = int.TryParse(text, out int i) ? i : 0;
                    break;
                case 12003:
                case 12037:
                    values[field.Value] = long.TryParse(text, out long l) ? l : 0L;
                    break;
                default:
                    values[field.Value] = text;
                    break;
            }
        }
        foreach (var field in AccountChecks114)
        {
            values[field.Value] = ReadMember(dialog, field.Key) == "1";
        }
        values[12021] = LeadingNumber(ReadMember(dialog, 7));
        values[12033] = ReadMember(dialog, 9) ?? "";
        StoreRecord(12, r => Text(r, 12000) == alias, values);
    }

    // ---- backstage ----

    /// <summary>Company management (117): the text keys and the company's name (member 6, field 30001).</summary>
    private static void Created117(Dialog dialog)
    {
        FillList(dialog, 26, TextKeys());
        var company = Records(30).FirstOrDefault(r => Text(r, 30000) == CurrentCompany());
        if (company != null)
        {
            WriteMember(dialog, 6, Text(company, 30001));
        }
    }

    /// <summary>Saving 117 (button 1) stores the company's name (member 6) in its record of table 30000.</summary>
    private static void Save117(Dialog dialog)
    {
        string name = ReadMember(dialog, 6), company = CurrentCompany();
        if (name != null && int.TryParse(company, out int companyNr))
        {
            StoreRecord(30, r => Text(r, 30000) == company, new Dictionary<int, object> { { 30000, companyNr }, { 30001, name } });
        }
    }

    /// <summary>Buttons of 117: 1 saves the name (Save117); these open a sub-dialog: 64 mandate data (207), 52 taxes (178), 66 TORDEREL (148), 65 purpose keys (230).</summary>
    private static void Pressed117(Dialog dialog, int id)
    {
        switch (id)
        {
            case 1: Save117(dialog); break;
            case 64: Raise(dialog, "open_dlg_207", "207"); break;
            case 52: Raise(dialog, "open_dlg_178", "178"); break;
            case 66: Raise(dialog, "open_dlg_148", "148"); break;
            case 65: Raise(dialog, "open_dlg_230", "230"); break;
        }
    }

    /// <summary>Purpose keys (230): every text key allowed (4), none forbidden (8).</summary>
    private static void Created230(Dialog dialog)
    {
        FillList(dialog, 4, TextKeys());
        FillList(dialog, 8, new string[0]);
    }

    /// <summary>User management (123): the company's users, the function (M) and account (K) profiles, the text keys.</summary>
    private static void Created123(Dialog dialog)
    {
        var users = CompanyUsers();
        var names = users.Where(r => Text(r, 32039) == "").Select(r => Text(r, 32001)).ToList();
        FillList(dialog, 8, names);
        FillList(dialog, 11, users.Where(r => Text(r, 32039) == "M").Select(r => Text(r, 32001)).ToList());
        FillList(dialog, 14, users.Where(r => Text(r, 32039) == "K").Select(r => Text(r, 32001)).ToList());
        FillList(dialog, 25, TextKeys());
        if (names.Count > 0)
        {
            Select(dialog, 8, names[0]);
        }
    }

    /// <summary>Saving 123 (button 1) stores the user with his profiles and text key under the company (table 32000).</summary>
    private static void Save123(Dialog dialog)
    {
        string name = ReadMember(dialog, 8), company = CurrentCompany();
        if (string.IsNullOrEmpty(name) || !int.TryParse(company, out int companyNr))
        {
            return;
        }
        int.TryParse(ReadMember(dialog, 22), out int days);
        StoreRecord(32, r => Text(r, 32000) == company && string.Equals(Text(r, 32001), name, StringComparison.OrdinalIgnoreCase), new Dictionary<int, object>
        {
            { 32000, companyNr }, { 32001, name }, { 32039, "" },
            { 32040, ReadMember(dialog, 11) ?? "" }, { 32041, ReadMember(dialog, 14) ?? "" },
            { 32037, (ReadMember(dialog, 25) ?? "").Split('$')[0].Trim() },
            { 32023, ReadMember(dialog, 20) == "1" }, { 32035, days },
        });
    }

    /// <summary>Account profile (120): the users, every applicant account allowed (7), none forbidden (11).</summary>
    private static void Created120(Dialog dialog)
    {
        var names = CompanyUsers().Where(r => Text(r, 32039) == "").Select(r => Text(r, 32001)).ToList();
        FillList(dialog, 4, names);
        FillList(dialog, 13, names);
        FillList(dialog, 7, AccountAliases());
        FillList(dialog, 11, new string[0]);
    }
}
