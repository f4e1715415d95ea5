// Stand-in for the native backend: the dialogs of the settings (HBCI accesses 119/190, EBICS BPD
// 224, applicant accounts 114, mass delete 154) and of the backstage (company 117 with its
// sub-dialogs 148, 178, 207 and its purpose keys 230, users 123, account profiles 120). They fill
// the lists and values the view models read from the records of the store or from plain values,
// raise the follow-up callbacks at the buttons that open them, show the stored record when a
// dialog opens or a user is chosen, and store, delete or rename what the user saved there: the
// applicant account (114), HBCI access (119), company (117, 148, 178, 207), purpose keys (230,
// the forbidden-purpose file), user or account profile (123) and a profile's allowed accounts
// (120, table 63000); the mass delete (154) deletes the chosen tab's records up to its date (see
// Module1.cs).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DOC_EINGABE = ProfiCash.Common.Datatypes.DOC_EINGABE;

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

    /// <summary>Text keys "key $ text", after "" (no text key): text block 10100 (order types), else the plain DTA keys.</summary>
    private static List<string> TextKeys()
    {
        var keys = TextBlock(10100).Where(t => t.Length > 3).Select(t => t.Substring(0, 3).Trim() + " $ " + t.Substring(3).Trim()).ToList();
        return new[] { "" }.Concat(keys.Count > 0 ? keys : new List<string> { "04 $ Lastschrift", "05 $ Lastschrift", "51 $ Überweisung", "53 $ Lohn/Gehalt", "54 $ Vermögenswirksame Leistung" }).ToList();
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
                FillList(dialog, 5, Column(60, HBCI_ID));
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
                string hbciId = Answer(Raise(dialog, "hbci_id"));
                DeleteWhere(60, r => hbciId != "" && Text(r, HBCI_ID) == hbciId);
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
        StoreRecord(60, r => Text(r, HBCI_ID) == fields[1], new Dictionary<int, object>
        {
            { 60000, loggedIn?[1] ?? "" }, { HBCI_ID, fields[1] }, { 60002, bank }, { 60003, fields[3] },
            { 60004, fields[4] }, { 60007, medium }, { 60009, fields[5] },
        });
    }

    /// <summary>A callback's answer without its "0:"; empty for any other answer.</summary>
    private static string Answer(string answer) => answer != null && answer.StartsWith("0:") ? answer.Substring(2) : "";

    /// <summary>HBCI access (190, parameter: the HBCI id): the access's fields from table 60000.</summary>
    private static void Created190(Dialog dialog)
    {
        var access = Records(60).FirstOrDefault(r => Text(r, HBCI_ID) == dialog.Param);
        if (access == null)
        {
            return;
        }
        FillList(dialog, 5, new[] { Text(access, HBCI_ID) });
        WriteMember(dialog, 5, Text(access, HBCI_ID));
        WriteMember(dialog, 16, Text(access, 60002));
        WriteMember(dialog, 20, Text(access, 60003));
        WriteMember(dialog, 22, Text(access, 60004));
        WriteMember(dialog, 27, Text(access, 60009));
    }

    /// <summary>
    /// Applicant account (114, parameter "114\talias"): the account types (texts 12001…, as
    /// TextService reads them) and, for an alias, the account's fields from table 12000. The
    /// cash management button (68) is hidden: cash management is not licensed.
    /// </summary>
    private static void Created114(Dialog dialog)
    {
        CallDialog(dialog.Dt, 68, "vi", "0");
        var types = Records(25).Where(r => int.TryParse(Text(r, 25000), out int nr) && nr > 12000 && nr < 12100)
            .OrderBy(r => Convert.ToInt32(r[25000])).Select(r => Text(r, 25001)).ToList();
        FillList(dialog, 7, types.Count > 0 ? types : new List<string> { "01" });
        FillList(dialog, 9, Column(12, 12033));
        string alias = ParamField(dialog, 1);
        var account = alias == "" ? null : Records(12).FirstOrDefault(r => Text(r, FKO_ALIAS) == alias);
        if (account == null)
        {
            return;
        }
        ShowRecord(dialog, AccountMembers114, account);
        string type = types.FirstOrDefault(t => t.StartsWith(Text(account, 12021)));
        if (type != null)
        {
            Select(dialog, 7, type);
        }
    }

    /// <summary>The members of 114 and the fields of table 12000 they show.</summary>
    private static readonly MemberFields AccountMembers114 = new MemberFields
    {
        Texts =
        {
            { 5, FKO_ALIAS }, { 15, FKO_INHABER }, { 17, 12005 }, { 19, 12026 }, { 21, 12027 }, { 24, FKO_KTONR }, { 26, FKO_BLZ },
            { 28, 12024 }, { 30, 12001 }, { 36, 12028 }, { 38, 12029 }, { 42, 12006 }, { 55, 12037 },
        },
        Checks = { { 10, 12023 }, { 11, 12031 }, { 12, 12032 }, { 39, 12034 }, { 40, 12036 }, { 70, 12049 }, { 71, 12050 }, { 72, 12051 } },
        Lists = { { 9, 12033 } },
    };

    /// <summary>Saving 114 (button 1) stores the account under its alias in table 12000, typed as ApplicantAccountService reads it.</summary>
    private static void Save114(Dialog dialog)
    {
        string alias = ReadMember(dialog, 5);
        if (string.IsNullOrEmpty(alias))
        {
            return;
        }
        var values = ReadRecord(dialog, AccountMembers114);
        values[12021] = LeadingNumber(ReadMember(dialog, 7));
        StoreRecord(12, r => Text(r, FKO_ALIAS) == alias, values);
    }

    /// <summary>Deleting in 114 (button 64) deletes the account of the dialog's alias from table 12000; answers 2 when there was one, else 1.</summary>
    private static int Delete114(Dialog dialog)
    {
        string alias = ParamField(dialog, 1);
        if (alias == "" || !Records(12).Any(r => Text(r, FKO_ALIAS) == alias))
        {
            return 1;
        }
        DeleteWhere(12, r => Text(r, FKO_ALIAS) == alias);
        return 2;
    }

    /// <summary>Mass delete (154, parameter: the tab): the applicant accounts to choose (7).</summary>
    private static void Created154(Dialog dialog) => FillList(dialog, 7, AccountAliases());

    /// <summary>The tables a tab of the mass delete (154) deletes from: table, its applicant alias field, its date field.</summary>
    private static readonly Dictionary<string, int[][]> MassDeleteTables154 = new Dictionary<string, int[][]>
    {
        { "1065", new[] { new[] { 21, 21001, 21010 } } },
        { "1390", new[] { new[] { 84, 84001, 84018 } } },
        { "1066", new[] { new[] { 42, 42000, 42001 }, new[] { 40, 40000, 40003 } } },
    };

    /// <summary>
    /// Mass delete (154), button 1: deletes up to the date (member 4) the chosen accounts' (7)
    /// records of the tab: history ("1065"), international history ("1390"), turnovers with their
    /// balances ("1066"); on the backup tab ("1080") the backups (*.sav) beside the data folder.
    /// Answers 2 when it deleted something, else 1.
    /// </summary>
    private static int MassDelete154(Dialog dialog)
    {
        if (!(MemberDate(ReadMember(dialog, 4)) is DateTime until))
        {
            return 1;
        }
        var accounts = ListEntries(dialog, 7).Where(e => e.Value).Select(e => e.Key).ToList();
        int deleted = 0;
        foreach (int[] table in MassDeleteTables154.TryGetValue(dialog.Param ?? "", out int[][] tables) ? tables : new int[0][])
        {
            Func<Dictionary<int, object>, bool> due = r => accounts.Contains(Text(r, table[1])) && r.TryGetValue(table[2], out object day) && day is DateTime date && date.Date <= until;
            deleted += Records(table[0]).Count(due);
            DeleteWhere(table[0], due);
        }
        if (dialog.Param == "1080" && DataFolder() != "")
        {
            foreach (string backup in Directory.GetFiles(BesideDataFolder(), "*.sav").Where(f => File.GetLastWriteTime(f).Date <= until))
            {
                File.Delete(backup);
                deleted++;
            }
        }
        return deleted > 0 ? 2 : 1;
    }

    // ---- backstage ----

    /// <summary>
    /// Company management (117): the preselection of payment orders (20, the values the order
    /// editor reads), the control list setting (24, KontrollListSetting), the text keys (26) and
    /// the company's record.
    /// </summary>
    private static void Created117(Dialog dialog)
    {
        FillList(dialog, 20, new[] { "0 $ Letzter Auftrag mit Betrag", "1 $ Letzter Auftrag ohne Betrag", "2 $ Keine Vorbelegung", "3 $ Letzter Auftrag mit Betrag und Textschlüssel", "4 $ Letzter Auftrag ohne Betrag, mit Textschlüssel" });
        FillList(dialog, 24, new[] { "0 $ Drucken", "1 $ Am Bildschirm anzeigen", "2 $ Nicht anzeigen" });
        FillList(dialog, 26, TextKeys());
        ShowCompany(dialog);
    }

    /// <summary>The members of the company dialogs (117 and its sub-dialogs 148 TORDEREL, 178 taxes, 207 mandate data) and the fields of table 30000 they show.</summary>
    private static readonly Dictionary<int, MemberFields> CompanyMembers = new Dictionary<int, MemberFields>
    {
        {
            117, new MemberFields
            {
                Texts = { { 4, 30000 }, { 6, 30001 }, { 10, 30007 }, { 12, 30052 }, { 18, 30055 }, { 28, 30042 }, { 30, 30043 }, { 32, 30044 }, { 34, 30046 }, { 37, 30071 }, { 39, 30049 } },
                Checks =
                {
                    { 15, 30012 }, { 35, 30054 }, { 42, 30013 }, { 43, 30036 }, { 44, 30037 }, { 45, 30038 }, { 46, 30048 }, { 47, 30040 }, { 48, 30062 }, { 49, 30014 },
                    { 50, 30053 }, { 51, 30011 }, { 53, 30060 }, { 54, 30070 }, { 55, 30056 }, { 56, 30047 }, { 57, 30039 }, { 59, 30063 }, { 75, 30076 }, { 76, 30083 },
                },
                Lists = { { 20, 30009 }, { 24, 30041 }, { 26, 30057 } },
                Radios = { { 30064, new[] { 61, 62, 63 } } },
            }
        },
        {
            148, new MemberFields
            {
                Texts = { { 6, 30069 }, { 10, 30017 }, { 15, 30016 }, { 17, 30059 }, { 23, 30078 }, { 24, 30079 } },
                Checks = { { 4, 30068 }, { 8, 30015 }, { 22, 30077 } },
                Radios = { { 30058, new[] { 12, 13 } } },
            }
        },
        {
            178, new MemberFields
            {
                Texts = { { 5, 30022 }, { 7, 30023 }, { 9, 30024 }, { 11, 30027 }, { 13, 30030 }, { 14, 30025 }, { 15, 30028 }, { 16, 30031 }, { 17, 30026 }, { 18, 30029 }, { 19, 30032 }, { 21, 30045 } },
                Checks = { { 3, 30021 } },
            }
        },
        { 207, new MemberFields { Texts = { { 6, 30051 }, { 8, 30033 } } } },
    };

    /// <summary>A company dialog (117, 148, 178, 207) shows the logged-in company's record of table 30000.</summary>
    private static void ShowCompany(Dialog dialog)
    {
        var company = Records(30).FirstOrDefault(r => Text(r, 30000) == CurrentCompany());
        if (company != null)
        {
            ShowRecord(dialog, CompanyMembers[dialog.Nr], company);
        }
    }

    /// <summary>Saving a company dialog (button 1 of 117, 148, 178, 207) stores its members in the company's record of table 30000.</summary>
    private static void SaveCompany(Dialog dialog)
    {
        string company = CurrentCompany();
        if (!int.TryParse(company, out int companyNr))
        {
            return;
        }
        var values = ReadRecord(dialog, CompanyMembers[dialog.Nr]);
        values[30000] = companyNr;
        StoreRecord(30, r => Text(r, 30000) == company, values);
    }

    /// <summary>Buttons of 117: 1 saves the company (SaveCompany); these open a sub-dialog: 64 mandate data (207), 52 taxes (178), 66 TORDEREL (148), 65 purpose keys (230).</summary>
    private static void Pressed117(Dialog dialog, int id)
    {
        switch (id)
        {
            case 1: SaveCompany(dialog); break;
            case 64: Raise(dialog, "open_dlg_207", "207"); break;
            case 52: Raise(dialog, "open_dlg_178", "178"); break;
            case 66: Raise(dialog, "open_dlg_148", "148"); break;
            case 65: Raise(dialog, "open_dlg_230", "230"); break;
        }
    }

    // the INI file that PurposeCodeService reads the forbidden purpose keys from (ConfigFile.ForbiddenPurpose)
    private const int ForbiddenPurposeIni = 5;

    /// <summary>
    /// Purpose keys (230): the purpose keys of text block 10200, allowed (4) unless the
    /// forbidden-purpose file holds a value for the key in [VWS], else forbidden (8).
    /// </summary>
    private static void Created230(Dialog dialog)
    {
        var keys = TextBlock(10200);
        FillList(dialog, 4, keys.Where(k => !ForbiddenPurpose(k)));
        FillList(dialog, 8, keys.Where(ForbiddenPurpose));
    }

    private static bool ForbiddenPurpose(string entry) => !string.IsNullOrEmpty(ReadIni(IniFile(ForbiddenPurposeIni), "VWS", PurposeKey(entry)));

    /// <summary>The key of a purpose key text: its first four characters, as PurposeCodeService reads them.</summary>
    private static string PurposeKey(string entry) => (entry.Length > 4 ? entry.Substring(0, 4) : entry).Trim();

    /// <summary>Saving 230 (button 1) writes each forbidden key (8) with 1 and each allowed one (4) empty to [VWS] of the forbidden-purpose file.</summary>
    private static void Save230(Dialog dialog)
    {
        foreach (int id in new[] { 4, 8 })
        {
            foreach (var entry in ListEntries(dialog, id))
            {
                WriteIni(IniFile(ForbiddenPurposeIni), "VWS", PurposeKey(entry.Key), id == 8 ? "1" : "");
            }
        }
    }

    /// <summary>User management (123, mode "1361": account profiles): kind of the records it edits: users (32039 "") or account profiles ("K").</summary>
    private static string Kind123(Dialog dialog) => dialog.Param == "1361" ? "K" : "";

    /// <summary>The names of the company's users (kind "") or profiles (kind "M", "K").</summary>
    private static List<string> Names(string kind) => CompanyUsers().Where(r => Text(r, 32039) == kind).Select(r => Text(r, 32001)).ToList();

    /// <summary>Whether record is the company's user (or profile) of the dialog's kind with the name.</summary>
    private static bool Is123(Dialog dialog, Dictionary<int, object> record, string name) =>
        Text(record, 32000) == CurrentCompany() && Text(record, 32039) == Kind123(dialog) && string.Equals(Text(record, 32001), name, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// User management (123): the function (M) and account (K) profiles and the text keys, each
    /// after "" (none), the company's users (8; account profiles in mode "1361"), the first of them
    /// chosen and shown.
    /// </summary>
    private static void Created123(Dialog dialog)
    {
        FillList(dialog, 11, new[] { "" }.Concat(Names("M")));
        FillList(dialog, 14, new[] { "" }.Concat(Names("K")));
        FillList(dialog, 25, TextKeys());
        var names = Names(Kind123(dialog));
        FillList(dialog, 8, names);
        if (names.Count > 0)
        {
            Select(dialog, 8, names[0]);
            Load123(dialog, names[0]);
        }
    }

    /// <summary>The members of 123 and the fields of table 32000 they show.</summary>
    private static readonly MemberFields UserMembers123 = new MemberFields
    {
        Texts = { { 18, 32025 }, { 22, 32035 } },
        Checks = { { 20, 32023 }, { 26, 32044 } },
        Lists = { { 11, 32040 }, { 14, 32041 }, { 25, 32037 } },
    };

    /// <summary>User management (123): the user chosen (member 8) shows his stored record; a name not stored shows empty.</summary>
    private static void Load123(Dialog dialog, string name) =>
        ShowRecord(dialog, UserMembers123, CompanyUsers().FirstOrDefault(r => Is123(dialog, r, name)) ?? new Dictionary<int, object>());

    /// <summary>
    /// Buttons of 123, on the user (or profile) named in member 8: 1 stores him with his members
    /// (a profile with its name only) in table 32000; 3 renames him to the name asked for (Ask128),
    /// with his account links; 4 empties the name for a new one; 5 deletes him and his account
    /// links once the question was answered yes; 12 opens his account profile (120); 16 resets his
    /// password (empties it and the failed logins); 20 and 26 switch the lock and the update check.
    /// </summary>
    private static void Pressed123(Dialog dialog, int id)
    {
        string name = ReadMember(dialog, 8) ?? "", kind = Kind123(dialog);
        bool stored = name != "" && CompanyUsers().Any(r => Is123(dialog, r, name));
        switch (id)
        {
            case 1:
                if (name != "" && int.TryParse(CurrentCompany(), out int companyNr))
                {
                    var values = kind == "" ? ReadRecord(dialog, UserMembers123) : new Dictionary<int, object>();
                    values[32000] = companyNr;
                    values[32001] = name;
                    values[32039] = kind;
                    StoreRecord(32, r => Is123(dialog, r, name), values);
                    FillList(dialog, 8, Names(kind));
                }
                break;
            case 3:
                var input = stored ? Ask128(new DOC_EINGABE { titel = "Umbenennen", f_text1 = "Neuer Name", eingabe1 = name, len1 = 30, f_text2 = "", eingabe2 = "", f_text3 = "", eingabe3 = "", f_text4 = "", eingabe4 = "", f_text_checkbox = "" }) : default(DOC_EINGABE);
                string renamed = (input.eingabe1 ?? "").Trim();
                if (input.ok == 1 && renamed != "" && !CompanyUsers().Any(r => Is123(dialog, r, renamed)))
                {
                    StoreRecord(32, r => Is123(dialog, r, name), new Dictionary<int, object> { { 32001, renamed } });
                    StoreLinks(renamed, Linked(name));
                    StoreLinks(name, new string[0]);
                    FillList(dialog, 8, Names(kind));
                    WriteMember(dialog, 8, renamed);
                }
                break;
            case 4:
                WriteMember(dialog, 8, "");
                break;
            case 5:
                if (stored && Ask(name + " löschen?", "~Löschen", "~Abbrechen"))
                {
                    DeleteWhere(32, r => Is123(dialog, r, name));
                    StoreLinks(name, new string[0]);
                    FillList(dialog, 8, Names(kind));
                    WriteMember(dialog, 8, "");
                }
                break;
            case 12:
                Raise(dialog, "open_dlg_120", "120\t" + name);
                break;
            case 16:
                if (stored)
                {
                    StoreRecord(32, r => Is123(dialog, r, name), new Dictionary<int, object> { { 32002, "" }, { 32024, 0 } });
                }
                break;
            case 20:
            case 26:
                WriteMember(dialog, id, ReadMember(dialog, id) == "1" ? "0" : "1");
                break;
        }
    }

    /// <summary>The aliases of the applicant accounts linked to the user or profile (table 63000).</summary>
    private static List<string> Linked(string profile) => Records(63).Where(r => Text(r, 63002) == profile).Select(r => Text(r, 63000)).ToList();

    /// <summary>Links the user or profile to exactly these applicant accounts (table 63000, as VkuService keeps them).</summary>
    private static void StoreLinks(string profile, IEnumerable<string> aliases)
    {
        DeleteWhere(63, r => Text(r, 63002) == profile);
        foreach (string alias in aliases)
        {
            AddRecord(63, new Dictionary<int, object> { { 63000, alias }, { 63001, alias + profile }, { 63002, profile }, { 63003, "" } });
        }
    }

    /// <summary>
    /// Account profile (120, parameter "120\tname" of a user or account profile): the users, the
    /// applicant accounts as rows "bank code, account, alias", allowed (7) when linked to the name
    /// (table 63000), else forbidden (11), and whether new accounts are added (5, field 32026).
    /// </summary>
    private static void Created120(Dialog dialog)
    {
        var names = Names("");
        FillList(dialog, 4, names);
        FillList(dialog, 13, names);
        string profile = ParamField(dialog, 1);
        var allowed = Linked(profile);
        var accounts = Records(12).Where(a => Text(a, FKO_ALIAS) != "").ToList();
        Func<Dictionary<int, object>, string> row = a => Text(a, FKO_BLZ) + "\t" + Text(a, FKO_KTONR) + "\t" + Text(a, FKO_ALIAS);
        FillList(dialog, 7, accounts.Where(a => allowed.Contains(Text(a, FKO_ALIAS))).Select(row));
        FillList(dialog, 11, accounts.Where(a => !allowed.Contains(Text(a, FKO_ALIAS))).Select(row));
        var record = CompanyUsers().FirstOrDefault(r => Text(r, 32001) == profile);
        WriteMember(dialog, 5, record != null && record.TryGetValue(32026, out object on) && on is bool b && b ? "1" : "0");
    }

    /// <summary>
    /// Buttons of 120: 8 and 9 move the chosen accounts between forbidden and allowed; 1 links the
    /// name to the allowed accounts and stores the new-accounts box in his record.
    /// </summary>
    private static void Pressed120(Dialog dialog, int id)
    {
        string profile = ParamField(dialog, 1);
        switch (id)
        {
            case 8: MoveSelected(dialog, 11, 7); break;
            case 9: MoveSelected(dialog, 7, 11); break;
            case 1 when profile != "":
                StoreLinks(profile, ListEntries(dialog, 7).Select(e => e.Key.Split('\t').Last().Trim()));
                if (CompanyUsers().Any(r => Text(r, 32001) == profile))
                {
                    StoreRecord(32, r => Text(r, 32000) == CurrentCompany() && Text(r, 32001) == profile, new Dictionary<int, object> { { 32026, ReadMember(dialog, 5) == "1" } });
                }
                break;
        }
    }
}
