// Stand-in for the native backend: banking helpers, print, batch and maintenance functions (see
// Module1.cs). What they ask or show goes through the callbacks of Module1.Callbacks.cs.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using ProfiCash.Common;
using ProfiCash.Common.Extensions;
using DOC_EINGABE = ProfiCash.Common.Datatypes.DOC_EINGABE;

public static unsafe partial class Module1
{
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
    /// BIC bic when blz is 0. When several bank records have the bank code, the pick list asks
    /// which one is meant. Answers 0 and leaves the buffers as they are when there is none (or
    /// none was picked).
    /// </summary>
    public static int get_bankname_bic(byte[] bic, int blz, byte[] kto, byte[] name, byte[] bicOut)
    {
        string wanted = bic.AsString().Trim();
        var found = Records(15).Where(bank => blz != 0 ? Convert.ToInt32(bank.TryGetValue(15000, out object nr) ? nr : 0) == blz
            : wanted.Length > 0 && string.Equals(Text(bank, 15004).Trim(), wanted, StringComparison.OrdinalIgnoreCase)).ToList();
        int? picked = found.Count > 1 ? PickList("Bankauswahl", 3, found.Select(bank => blz + "\t" + Text(bank, 15001) + "\t" + Text(bank, 15004)).ToList()) : 0;
        if (found.Count == 0 || picked < 0)
        {
            return 0;
        }
        var chosen = found[picked ?? 0];
        if (name != null)
        {
            PutString(name, Text(chosen, 15001), name.Length);
        }
        if (bicOut != null)
        {
            PutString(bicOut, Text(chosen, 15004), bicOut.Length);
        }
        return 1;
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

    /// <summary>
    /// Fills the IBAN and BIC that the stored applicant accounts (table 12000) and payee accounts
    /// (11000) lack: the German IBAN from bank code and account number (berechne_iban_DE), the BIC
    /// from the bank table (15004). The caller asks for both with (1, 1, 1). Answers how many
    /// accounts it filled.
    /// </summary>
    public static int add_IBAN_BIC(int kontotyp, int pKontonummer, int pIban)
    {
        var bics = Records(15).Where(bank => Text(bank, 15004) != "").GroupBy(bank => Text(bank, 15000)).ToDictionary(g => g.Key, g => Text(g.First(), 15004));
        int filled = 0;
        // table, key fields, bank code, account number, IBAN, BIC
        foreach (int[] f in new[] { new[] { 12, 12000, 12000, 12002, 12003, 12028, 12029 }, new[] { 11, 11000, 11003, 11001, 11002, 11006, 11008 } })
        {
            foreach (var account in Records(f[0]))
            {
                var values = new Dictionary<int, object>();
                long.TryParse(Text(account, f[3]), out long blz);
                long.TryParse(Text(account, f[4]), out long kto);
                byte[] iban = new byte[35];
                if (Text(account, f[5]) == "" && blz_is_ok((int)blz) == 1 && kto > 0 && berechne_iban_DE(iban, blz, kto) == 1 && iban.AsString() != "")
                {
                    values[f[5]] = iban.AsString();
                }
                if (Text(account, f[6]) == "" && bics.TryGetValue(Text(account, f[3]), out string bic))
                {
                    values[f[6]] = bic;
                }
                if (values.Count > 0)
                {
                    StoreRecord(f[0], r => Text(r, f[1]) == Text(account, f[1]) && Text(r, f[2]) == Text(account, f[2]), values);
                    filled++;
                }
            }
        }
        Message("Sysmeld", "IBAN und BIC bei " + filled + " Konten ergänzt");
        return filled;
    }

    // ---- banking helpers, print, batch and maintenance: nothing done ----

    public static int is_zv_job(uint nArt) => 1;
    public static int mit_assistent() => 0;
    public static void gad_start_OnlineSupport() { }
    public static int del_ptk_bis_pc12(IntPtr win, byte[] file) => 0;
    public static void export_dbase_dateien() { }
    public static int kto_vorbeleg(int kto_typ, int kto_nummer, void* pDlg, void* pService) => 0;
    public static int dfue_aktiv(int aKonto, int aFlag) => 0;
    public static int get_blz(byte[] bankId) => 0;
    public static int berechne_SEPA_LS_vorlauf(ref int versandShrt, ref int versandLang, ref int hh, ref int mm, int isDomTep, int modus, int aufgabedatum, sbyte vorzeichen, byte[] blz, byte[] bevorzug, int domFinTep) => 0;
    public static int is_HBCI_EBICS_Konto(byte[] alias) => 0;
    public static int validateNewMediaPin(byte[] pin) => 1;
    public static int change_alias(byte[] oldAlias, byte[] newAlias) => -1;
    public static int master_passwort_antrag(int modus, byte[] firma, byte[] antrag, byte[] code) => 0;

    /// <summary>Data takeover from the international program: asks for its data folder (Ask128); takes over nothing.</summary>
    public static void datenuebernahme_aus_AZV(void* pDBf)
    {
        Ask128(new DOC_EINGABE { titel = "Datenübernahme aus PC International", f_text1 = "Datenverzeichnis", eingabe1 = "", len1 = 80, f_text2 = "", eingabe2 = "", f_text3 = "", eingabe3 = "", f_text4 = "", eingabe4 = "", f_text_checkbox = "" });
    }

    // the tables that hold a category and subcategory pair, with the pair's first field (the
    // subcategory is the next): payees, imputed and payment orders, history, order groups,
    // categories, turnovers, split entries, cheques, securities
    private static readonly int[,] categoryFields =
    {
        { 10, 10015 }, { 19, 20039 }, { 20, 20039 }, { 21, 21039 }, { 22, 22029 }, { 23, 23000 }, { 42, 42037 }, { 43, 43012 }, { 48, 48014 }, { 62, 62044 },
    };

    /// <summary>
    /// Mass change of a category: renames the pair oldKat/oldUkat to newKat/newUkat in the
    /// tables that hold it and in the logged-in company's assignment criteria
    /// (&lt;company&gt;_KRI.TXT in the data folder, each line ending in :"category","subcategory","info"). Answers 1;
    /// without an old category it renames nothing and answers 0.
    /// </summary>
    public static int change_kategorien(IntPtr win, byte[] oldKat, byte[] oldUkat, byte[] newKat, byte[] newUkat)
    {
        string category = oldKat.AsString().Trim(), subcategory = oldUkat.AsString().Trim(), newCategory = newKat.AsString(), newSubcategory = newUkat.AsString();
        if (category == "")
        {
            return 0;
        }
        for (int i = 0; i < categoryFields.GetLength(0); i++)
        {
            int field = categoryFields[i, 1];
            UpdateWhere(categoryFields[i, 0], r => Text(r, field) == category && Text(r, field + 1) == subcategory,
                new Dictionary<int, object> { { field, newCategory }, { field + 1, newSubcategory } });
        }
        string criteria = Path.Combine(DataFolder(), (int.TryParse(CurrentCompany(), out int company) ? company : 0).ToString("D4") + "_KRI.TXT");
        if (DataFolder() != "" && File.Exists(criteria))
        {
            string pair = ":\"" + category + "\",\"" + subcategory + "\",";
            File.WriteAllLines(criteria, File.ReadAllLines(criteria, Encoding.Default).Select(line =>
            {
                int at = line.LastIndexOf("\":\"", StringComparison.Ordinal) + 1;
                return at > 0 && string.CompareOrdinal(line, at, pair, 0, pair.Length) == 0
                    ? line.Substring(0, at) + ":\"" + newCategory + "\",\"" + newSubcategory + "\"," + line.Substring(at + pair.Length) : line;
            }).ToArray(), Encoding.Default);
        }
        return 1;
    }

    /// <summary>The mass change of payment orders may start: 0.</summary>
    public static int pc12_check_upd_mwst() => 0;

    /// <summary>The data takeover from the other program's database is not done: 1 (0 would be success).</summary>
    public static int genolite_vrnws_2_wpc(int mode, byte[] password, byte[] dbName, byte[] user, byte[] serverPassword, byte[] url, int port) => 1;

    /// <summary>Remote support is offered (1), without an address or phone number of its own.</summary>
    public static int gad_getOnlineSupportUrl(byte[] url, byte[] phone)
    {
        PutString(url, "", url.Length);
        PutString(phone, "", phone.Length);
        return 1;
    }

    // ---- reuse of history orders ----

    private static int reused;

    // history field (table 21) -> payment order field (table 20)
    private static readonly int[,] historyToOrder =
    {
        { 21001, 20001 }, { 21002, 20002 }, { 21003, 20003 }, { 21004, 20037 }, { 21005, 20005 }, { 21006, 20006 }, { 21051, 20007 },
        { 21050, 20008 }, { 21009, 20009 }, { 21010, 20010 }, { 21010, 20011 }, { 21011, 20013 }, { 21012, 20014 }, { 21013, 20015 },
        { 21014, 20016 }, { 21015, 20017 }, { 21016, 20018 }, { 21017, 20019 }, { 21007, 20020 }, { 21008, 20021 }, { 21018, 20022 },
        { 21019, 20023 }, { 21020, 20024 }, { 21021, 20025 }, { 21022, 20026 }, { 21023, 20027 }, { 21024, 20028 }, { 21025, 20029 },
        { 21026, 20030 }, { 21027, 20031 }, { 21028, 20032 }, { 21029, 20033 }, { 21030, 20034 }, { 21031, 20035 }, { 21034, 20038 },
        { 21039, 20039 }, { 21040, 20040 }, { 21041, 20041 }, { 21042, 20042 }, { 21043, 20043 }, { 21053, 20044 }, { 21056, 20045 },
        { 21057, 20046 }, { 21058, 20047 }, { 21059, 20048 }, { 21060, 20049 }, { 21061, 20050 }, { 21062, 20051 },
    };

    /// <summary>
    /// Reuse of history orders (table 21) as payment orders (table 20), in three calls. Mode 0
    /// opens and answers 1. Mode 1 adds history record recno as a new order with its dates and
    /// the next order number and answers 0 (1 when there is no such record). Mode 2 ends: the
    /// dashboard is updated when orders were added; answers 0.
    /// </summary>
    public static int his_2_izv(int recno, int mode)
    {
        switch (mode)
        {
            case 0:
                reused = 0;
                return 1;
            case 1:
                var order = OrderFromHistory(21, recno, historyToOrder, 20, 20000);
                if (order == null)
                {
                    return 1;
                }
                AddRecord(20, order);
                reused++;
                return 0;
            default:
                if (reused > 0)
                {
                    Call("CallCSharp", typeof(CallCSharpCallback), DLG_UpdateDashboard, 0);
                }
                reused = 0;
                return 0;
        }
    }

    // international history field (table 84) -> international order field (table 82), by their names
    private static readonly int[,] foreignHistoryToOrder =
    {
        { 84001, 82001 }, { 84010, 82002 }, { 84013, 82003 }, { 84014, 82004 }, { 84018, 82005 }, { 84019, 82006 }, { 84020, 82007 },
        { 84021, 82008 }, { 84022, 82009 }, { 84023, 82010 }, { 84024, 82011 }, { 84025, 82012 }, { 84026, 82013 }, { 84027, 82014 },
        { 84028, 82015 }, { 84029, 82016 }, { 84030, 82017 }, { 84031, 82018 }, { 84032, 82019 }, { 84033, 82020 }, { 84034, 82021 },
        { 84035, 82022 }, { 84036, 82023 }, { 84037, 82024 }, { 84038, 82025 }, { 84039, 82026 }, { 84041, 82027 }, { 84042, 82028 },
        { 84043, 82029 }, { 84044, 82030 }, { 84045, 82031 }, { 84046, 82032 }, { 84047, 82033 }, { 84048, 82034 }, { 84049, 82036 },
        { 84050, 82037 }, { 84051, 82038 }, { 84052, 82039 }, { 84053, 82040 }, { 84054, 82042 }, { 84055, 82043 }, { 84056, 82044 },
        { 84057, 82045 }, { 84058, 82046 }, { 84059, 82047 }, { 84060, 82035 }, { 84062, 82049 }, { 84063, 82050 }, { 84064, 82051 },
        { 84065, 82052 }, { 84066, 82053 }, { 84067, 82054 }, { 84068, 82055 }, { 84069, 82056 }, { 84070, 82057 }, { 84071, 82058 },
        { 84072, 82059 }, { 84073, 82060 },
    };

    /// <summary>
    /// Reuse of international history orders (table 84) as international orders (table 82), in
    /// three calls: the opening call (0, 0) answers 1; each record call adds history record recno
    /// as a new order with the next order number and answers 0 (1 when there is no such record);
    /// the closing call answers 0.
    /// </summary>
    public static int his_2_azv(int recno, int mode)
    {
        if (mode != 1)
        {
            return mode == 0 ? 1 : 0;
        }
        var order = OrderFromHistory(84, recno, foreignHistoryToOrder, 82, AUF_LFD);
        if (order == null)
        {
            return 1;
        }
        AddRecord(82, order);
        return 0;
    }

    /// <summary>
    /// A new order of table orderTable from history record recno of table historyTable: the
    /// fields as mapped (history field, order field), the next order number in numberField; null
    /// when there is no such record.
    /// </summary>
    private static Dictionary<int, object> OrderFromHistory(int historyTable, int recno, int[,] fields, int orderTable, int numberField)
    {
        Dictionary<int, object> history;
        lock (store)
        {
            if (!OpenTable(historyTable).Rows.TryGetValue(recno, out history))
            {
                return null;
            }
            history = new Dictionary<int, object>(history);
        }
        var order = new Dictionary<int, object>();
        for (int i = 0; i < fields.GetLength(0); i++)
        {
            if (history.TryGetValue(fields[i, 0], out object value))
            {
                order[fields[i, 1]] = value;
            }
        }
        order[numberField] = NextNumber(Records(orderTable), numberField);
        return order;
    }

    // ---- company, backup, protocols ----

    /// <summary>
    /// Deletes the logged-in user's company (table 30) and its users (table 32) once the question
    /// was answered yes; answers 1 then, else 0.
    /// </summary>
    public static int frm_loeschen()
    {
        string[] user = loggedIn;
        if (user == null || !Ask("Soll die Firma " + user[0] + " mit ihren Benutzern gelöscht werden?", "~Löschen", "~Abbrechen"))
        {
            return 0;
        }
        int company = int.Parse(user[0]);
        DeleteRecords(32, 32000, company);
        DeleteRecords(30, 30000, company);
        loggedIn = null;
        Message("PC12Log", "Firma " + company + " gelöscht");
        return 1;
    }

    /// <summary>Deletes the records of table tableNr whose field holds value.</summary>
    private static void DeleteRecords(int tableNr, int field, int value) =>
        DeleteWhere(tableNr, r => r.TryGetValue(field, out object found) && found != null && Convert.ToInt32(found) == value);

    /// <summary>Reorganisation: goes through the tables of the data folder, reporting each with its record count; changes nothing.</summary>
    public static void frm_reorg()
    {
        Status(DOC_OPEN, "Reorganisation", "");
        foreach (string file in DataFolder() == "" ? new string[0] : Directory.GetFiles(DataFolder(), "*.records"))
        {
            if (int.TryParse(Path.GetFileNameWithoutExtension(file), out int ident))
            {
                Status(DOC_UPDATE, "Reorganisation", "Tabelle " + ident, Records(ident / 1000).Count + " Sätze");
            }
        }
        Status(DOC_CLOSE, "Reorganisation");
        Message("Sysmeld", "Reorganisation beendet");
    }

    /// <summary>
    /// Backup: asks for the backup file (proposed beside the data folder) and writes the data
    /// folder's record files into it, each after a line "F", tab, its name. Answers 2 (log in
    /// again), or 0 when there is no data folder or the request was cancelled.
    /// </summary>
    public static int daten_sichern(int flag)
    {
        string folder = DataFolder();
        string file = folder == "" ? null : AskFile("Datensicherung", "Datensicherung (*.sav)|*.sav", BesideDataFolder(), "Sicherung " + DateTime.Today.ToString("yyyyMMdd") + ".sav", "sav");
        if (file == null)
        {
            return 0;
        }
        Status(DOC_OPEN, "Datensicherung", file);
        var lines = new List<string>();
        foreach (string records in Directory.GetFiles(folder, "*.records"))
        {
            Status(DOC_UPDATE, "Datensicherung", file, Path.GetFileName(records));
            lines.Add("F\t" + Path.GetFileName(records));
            lock (store)
            {
                lines.AddRange(File.ReadAllLines(records, Encoding.UTF8));
            }
        }
        File.WriteAllLines(file, lines, Encoding.UTF8);
        Status(DOC_CLOSE, "Datensicherung");
        Message("PC12Log", "Datensicherung nach " + file);
        Message("Sysmeld", "Datensicherung beendet");
        return 2;
    }

    /// <summary>The folder that holds the data folder, where backups are proposed.</summary>
    private static string BesideDataFolder() => Path.GetDirectoryName(Path.GetFullPath(DataFolder()).TrimEnd('\\', '/')) ?? DataFolder();

    /// <summary>
    /// Restore: asks for the backup file when none is given, and whether the data may be
    /// replaced; then the data folder's record files are those of the backup. Answers 1 (log in
    /// again), else 0.
    /// </summary>
    public static int daten_ruecksichern(int flag, byte[] filename)
    {
        string folder = DataFolder(), file = filename.AsString();
        if (folder == "")
        {
            return 0;
        }
        if (file == "")
        {
            file = AskFile("Datenrücksicherung", "Datensicherung (*.sav)|*.sav", BesideDataFolder());
        }
        if (file == null || !File.Exists(file) || !Ask("Die Daten werden durch die Sicherung " + file + " ersetzt. Fortfahren?", "~Ja", "~Nein"))
        {
            return 0;
        }
        string[] backup = File.ReadAllLines(file, Encoding.UTF8);
        if (backup.Length == 0 || !backup[0].StartsWith("F\t"))
        {
            Message("XvtDmPostError", file + " ist keine Datensicherung.");
            return 0;
        }
        Status(DOC_OPEN, "Datenrücksicherung", file);
        lock (store)
        {
            foreach (string records in Directory.GetFiles(folder, "*.records"))
            {
                File.Delete(records);
            }
            string target = null;
            var lines = new List<string>();
            foreach (string line in backup.Concat(new[] { "F\t" }))
            {
                if (line.StartsWith("F\t"))
                {
                    if (target != null)
                    {
                        File.WriteAllLines(Path.Combine(folder, Path.GetFileName(target)), lines, Encoding.UTF8);
                    }
                    target = line.Substring(2);
                    lines.Clear();
                }
                else
                {
                    lines.Add(line);
                }
            }
            ResetStore();
        }
        Status(DOC_CLOSE, "Datenrücksicherung");
        Message("PC12Log", "Datenrücksicherung aus " + file);
        Message("Sysmeld", "Datenrücksicherung beendet");
        return 1;
    }

    /// <summary>The logged-in user's line "company;user;computer;login time in seconds since 1970;mode"; empty before a login.</summary>
    public static int show_angemeldete_user_12(byte[] users, int size)
    {
        string[] user = loggedIn;
        PutString(users, user == null ? "" : user[0] + ";" + user[1] + ";" + Environment.MachineName + ";" + user[2] + ";0", size);
        return user == null ? 0 : 1;
    }

    /// <summary>
    /// Shows the logged-in company's protocol file (logbook, HBCI 1298, EBICS 1047) in the
    /// data folder in the log viewer.
    /// </summary>
    public static int show_file_ptk(int kontotyp, int pKontonummer, int pBlz, int display_mode)
    {
        string name = int.Parse(loggedIn?[0] ?? "0").ToString("0000") + (pKontonummer == 1298 ? "HBCI" : pKontonummer == 1047 ? "DFUE" : "") + ".ptk";
        ShowDocument("ShowLog", name, FileLines(Path.Combine(DataFolder(), name)));
        return 1;
    }

    /// <summary>Repeated print: asks for a protocol or list file and hands it to the print preview.</summary>
    public static int ptk_select()
    {
        string file = AskFile("Druck wiederholen", "Protokolle (*.ptk)|*.ptk|Alle Dateien (*.*)|*.*", DataFolder());
        if (file == null || !File.Exists(file))
        {
            return 0;
        }
        ShowDocument("PrintPreview", Path.GetFileName(file), FileLines(file));
        return 1;
    }

    private static IEnumerable<string> FileLines(string file) => File.Exists(file) ? File.ReadAllLines(file, Encodings.BackendEncoding) : new string[0];

    // ---- imports and lists ----

    /// <summary>CAMT/STA import: asks for the file when none is given; imports nothing. Answers 1 when there is a file.</summary>
    public static int sta_einlesen(byte[] file)
    {
        string name = file.AsString();
        if (name == "")
        {
            name = AskFile("CAMT/STA-Datei einlesen", "CAMT/STA-Dateien (*.xml;*.sta)|*.xml;*.sta|Alle Dateien (*.*)|*.*", DataFolder());
        }
        return name != null && File.Exists(name) ? 1 : 0;
    }

    /// <summary>
    /// A DTAZV file (asked for when none is given): mode 1 shows it in the print preview, mode 2
    /// reads it (nothing is taken over). Answers 1 when there is a file.
    /// </summary>
    public static int get_file_name_dtazv(int mode, byte[] filename)
    {
        string name = filename.AsString();
        if (name == "")
        {
            name = AskFile("DTAZV-Datei", "DTAZV-Dateien (*.*)|*.*", DataFolder());
        }
        if (name == null || !File.Exists(name))
        {
            return 0;
        }
        if (mode == 1)
        {
            ShowDocument("PrintPreview", Path.GetFileName(name), FileLines(name));
        }
        return 1;
    }

    /// <summary>
    /// A list from output "from;to;interval;accounts;" (dates yyyyMMdd, one account a line): the
    /// period, then the accounts, handed to the print preview.
    /// </summary>
    public static int create_liste(byte[] output, int saldoType, int listType, byte[] extra)
    {
        string[] parts = output.AsString().Split(';');
        var lines = new List<string> { "F:Zeitraum " + Day(parts.ElementAtOrDefault(0)) + " - " + Day(parts.ElementAtOrDefault(1)) };
        lines.AddRange((parts.ElementAtOrDefault(3) ?? "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        ShowDocument("PrintPreview", "Liste", lines);
        return 1;
    }

    private static string Day(string yyyyMMdd) => DateTime.TryParseExact(yyyyMMdd, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day) ? day.ToString("dd.MM.yyyy") : yyyyMMdd;

    // ---- import/export descriptions ----

    /// <summary>The table whose fields an import/export description type (ImportExportDescriptionType) lays out.</summary>
    private static int ImexTable(int descriptionType)
    {
        switch (descriptionType)
        {
            case 1093: case 1098: return 10;
            case 1095: case 1099: return 15;
            case 1096: case 1256: case 1100: return 20;
            case 1101: return 21;
            case 1155: return 40;
            case 1154: return 42;
            default: return 0;
        }
    }

    // per table, its fields in id order: name, ':', type letter (C text, N number, D date,
    // L logical), length and ",decimals"
    private static readonly Dictionary<int, string> imexFields = new Dictionary<int, string>
    {
            { 10, "KndAlias:C35 KndName:C35 KndZusatz:C35 KndAddr1:C35 KndAddr2:C35 KndKndnr:C35 KndFibu:C35 KndStknd:L1 KndLs:L1 KndSkonto:N12,2 KndZweck:C35 KndZweck2:C35 KndZweck3:C35 KndZweck4:C35 KndGrp:N10 KndKat:C35 KndUkat:C35 KndZahlungsziel:N10 KndReferenz:C35" },
            { 15, "BnkBlz:N10 BnkName:C35 BnkOrt:C35 BnkPzv:C35 BnkBic:C35" },
            { 20, "IzvLfdnr:N12 IzvAalias:C35 IzvAblz:N10 IzvAktonr:N12 IzvEalias:C35 IzvEblz:N10 IzvEktonr:N12 IzvEiban:C35 IzvWkz:C35 IzvBetrag:N12,2 IzvFaellig:D10 IzvBeginn:D10 IzvEnde:D10 IzvTurnus:C35 IzvGrp:N10 IzvTxtschl:C35 IzvJahr:C35 IzvBrutto:N12,2 IzvSkontopro:N12,2 IzvSkontoabs:N12,2 IzvZweck1:C35 IzvZweck2:C35 IzvZweck3:C35 IzvZweck4:C35 IzvZweck5:C35 IzvZweck6:C35 IzvZweck7:C35 IzvZweck8:C35 IzvZweck9:C35 IzvZweck10:C35 IzvZweck11:C35 IzvZweck12:C35 IzvZweck13:C35 IzvZweck14:C35 IzvAbsname2:C35 IzvEmpname2:C35 IzvAbsname1:C35 IzvEmpname1:C35 IzvBelegnr:C35 IzvKat:C35 IzvUkat:C35 IzvFibu:C35 IzvMwstpro:N12,2 IzvMwstabs:N12,2 IzvBankVw:L1 IzvRefAuftr:C35 IzvRefMandat:C35 IzvDatMandat:D10 IzvLsArt:N10 IzvPurpcode:C35 IzvUltimateAg:C35 IzvUltimateKnd:C35 IzvX:C35" },
            { 21, "HisLfdnr:N12 HisAalias:C35 HisAblz:N10 HisAktonr:N12 HisEname:C35 HisEblz:N10 HisEktonr:N12 HisZweck1:C35 HisZweck2:C35 HisBetrag:N12,2 HisFaellig:D10 HisTurnus:C35 HisGruppe:N10 HisTxtschl:C35 HisJahr:C35 HisBrutto:N12,2 HisSkontopro:N12,2 HisSkontoabs:N12,2 HisZweck3:C35 HisZweck4:C35 HisZweck5:C35 HisZweck6:C35 HisZweck7:C35 HisZweck8:C35 HisZweck9:C35 HisZweck10:C35 HisZweck11:C35 HisZweck12:C35 HisZweck13:C35 HisZweck14:C35 HisAbsname2:C35 HisEmpname2:C35 HisJobnr:N10 HisSumme:N12,2 HisBelegnr:C35 HisUmsbudat:D10 HisUmszeit:N10 HisUmslfdnr:N12 HisSpllfdnr:N10 HisKat:C35 HisUkat:C35 HisFibu:C35 HisMwstpro:N12,2 HisMwstabs:N12,2 HisNetto:N12,2 HisEfibu:C35 HisAfibu:C35 HisStfibu:C35 HisSkfibu:C35 HisLfdnrizv:N12 HisWkz:C35 HisEiban:C35 HisEswift:C35 HisBankVw:L1 HisAiban:C35 HisAbic:C35 HisRefAuftr:C35 HisRefMandat:C35 HisDatMandat:D10 HisLsArt:N10 HisPurpcode:C35 HisUltimateAg:C35 HisUltimateKnd:C35" },
            { 40, "SslAlias:C35 SslSort:C35 SslAuszugsnr:N10 SslDatum:D10 SslSumhaben:N12,2 SslSumsoll:N12,2 SslStartsld:N12,2 SslStartsh:C35 SslEndsld:N12,2 SslEndsh:C35 SslTyp:N10 SslWkz:C35 SslAblz:N10 SslAktonr:N12" },
            { 42, "UmsAlias:C35 UmsBudat:D10 UmsValdat:D10 UmsZeit:N10 UmsLfdnr:N12 UmsBetrag:N12,2 UmsSh:C35 UmsWkz:C35 UmsBuschl:C35 UmsRef:C35 UmsButext:C35 UmsPrinota:C35 UmsGvcode:C35 UmsAblz:C35 UmsAktoIban:C35 UmsTschlerg:C35 UmsGrbunr:C35 UmsAnzpos:C35 UmsBtxtan:C35 UmsBnkref:C35 UmsName:C35 UmsZusatz:C35 UmsZweck1:C35 UmsZweck2:C35 UmsInfo:C35 UmsZweck3:C35 UmsZweck4:C35 UmsZweck5:C35 UmsZweck6:C35 UmsZweck7:C35 UmsZweck8:C35 UmsZweck9:C35 UmsZweck10:C35 UmsZweck11:C35 UmsZweck12:C35 UmsZweck13:C35 UmsZweck14:C35 UmsKategorie:C35 UmsUkategorie:C35 UmsFeld28:C35 UmsWeitereRef:C35 UmsArt:C35 UmsBetragVz:N12,2 UmsHs:C35 UmsBetragDesc:C35 UmsBetragAsc:C35 UmsCamt:N10 UmsUName:C35 UmsName2:C35 UmsUName2:C35 UmsIban2:C35 UmsGidCred:C35 UmsRefE2e:C35 UmsRefMandat:C35 UmsPurpcode:C35 UmsCheqnr:C35 UmsRetCode:C35 UmsRetInf:C35 UmsRefC54:C35 UmsPayinfId:C35 UmsBicCred:C35 UmsBicDebt:C35 UmsBanktxcode:C35 UmsCrdeswap:L1" },
    };

    /// <summary>
    /// Field index of the type's table: answers 1 with the field's id in dbIndex (not
    /// mandatory), -1 past the last field.
    /// </summary>
    public static int get_imex_tab_info(int descriptionType, int index, ref int mandatory, ref int dbIndex)
    {
        int table = ImexTable(descriptionType);
        if (!imexFields.TryGetValue(table, out string fields) || index >= fields.Split(' ').Length)
        {
            return -1;
        }
        mandatory = 0;
        dbIndex = table * 1000 + index;
        return 1;
    }

    /// <summary>Name, type letter, length and decimals of field fldDescrDb (a field id); answers 0 for an unknown field (text).</summary>
    public static int get_db_fld_descr(int fldDescrDb, int index, byte[] fieldName, byte[] fieldDescr, ref int fldLen, ref int fldDec)
    {
        string[] field = imexFields.TryGetValue(fldDescrDb / 1000, out string fields) ? fields.Split(' ').ElementAtOrDefault(fldDescrDb % 1000)?.Split(':') : null;
        if (field == null)
        {
            PutString(fieldDescr, "C", fieldDescr.Length);
            return 0;
        }
        string[] size = field[1].Substring(1).Split(',');
        PutString(fieldName, field[0], fieldName.Length);
        PutString(fieldDescr, field[1].Substring(0, 1), fieldDescr.Length);
        fldLen = int.Parse(size[0]);
        fldDec = size.Length > 1 ? int.Parse(size[1]) : 0;
        return 1;
    }
}
