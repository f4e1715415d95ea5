// Stand-in for the native backend: banking helpers, print, batch and maintenance functions (see Module1.cs).

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ProfiCash.Common;
using ProfiCash.Common.Extensions;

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
