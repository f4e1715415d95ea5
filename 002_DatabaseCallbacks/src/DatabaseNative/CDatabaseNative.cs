/*
 * Exposes native database, dialog, INI-file and banking routines to managed callers as instance
 * methods. Each method forwards its arguments to the Module1 routine of the same name; blz_ok is
 * the one exception and calls blz_is_ok. On the way, IntPtr handles become raw pointers through
 * ToPointer, while byte arrays, ref ints and ref IntPtrs go through as they are. Results come back
 * unchanged as the native int or object. The class has no instance fields, so any two instances
 * behave the same. Table handles and record buffers from xdb_open or getTableInfo are what
 * xdb_seek, field_get, field_put and xdb_close take back.
 */
using System;
using DatabaseNative;
using DatabaseCallbacks;

namespace DatabaseNative {
	public class CDatabaseNative	{
		public CDatabaseNative() {
		}

		/// <summary>
		/// The native result is kept in retVal, then GC.KeepAlive(this) keeps the wrapper reachable
		/// until the native routine has returned, and only then is the value returned. Most methods
		/// below follow this same shape.
		/// </summary>
		public int ClosePrg(int code) { int retVal = Module1.ClosePrg(code); GC.KeepAlive(this); return retVal; }
		public int OpenDataBase(int nr) { int retVal = Module1.OpenDataBase(nr); GC.KeepAlive(this); return retVal; }
		public int CloseDataBase() { int retVal = Module1.CloseDataBase(); GC.KeepAlive(this); return retVal; }
		unsafe public void saveAuftragRecord(IntPtr pdbf) { Module1.saveAuftragRecord(pdbf.ToPointer()); }
		unsafe public void restoreAuftragRecord(IntPtr pdbf) { Module1.restoreAuftragRecord(pdbf.ToPointer()); }
		/// <summary>
		/// Both IntPtr arguments become void* locals for the call. key and such pass through as
		/// ints, and the native int status is returned as is. xdb_move_on_table, xdb_upd_meld,
		/// xdb_del_meld, rec_clear, rec_recno and field_get_log use the same conversion, and none
		/// of them calls GC.KeepAlive.
		/// </summary>
		unsafe public int xdb_move(IntPtr pdbf, IntPtr prec, int key, int such) { void* __prdbf = pdbf.ToPointer();
void* __prrec = prec.ToPointer();

			int retVal = Module1.xdb_move(__prdbf, __prrec, key, such);
 pdbf = new IntPtr(__prdbf);
 prec = new IntPtr(__prrec); return retVal; }
		unsafe public int xdb_move_on_table(IntPtr pdbf, IntPtr prec, int key, int such) { void* __prdbf = pdbf.ToPointer();
void* __prrec = prec.ToPointer();

			int retVal = Module1.xdb_move_on_table(__prdbf, __prrec, key, such);
 pdbf = new IntPtr(__prdbf);
 prec = new IntPtr(__prrec); return retVal; }
		unsafe public int xdb_upd_meld(IntPtr pdbf, IntPtr prec, int key) { void* __prdbf = pdbf.ToPointer();
void* __prrec = prec.ToPointer();

			int retVal = Module1.xdb_upd_meld(__prdbf, __prrec, key);
 pdbf = new IntPtr(__prdbf);
 prec = new IntPtr(__prrec); return retVal; }
		unsafe public int xdb_del_meld(IntPtr pdbf, IntPtr prec, int key) { void* __prdbf = pdbf.ToPointer();
void* __prrec = prec.ToPointer();

			int retVal = Module1.xdb_del_meld(__prdbf, __prrec, key);
 pdbf = new IntPtr(__prdbf);
 prec = new IntPtr(__prrec); return retVal; }
		unsafe public int rec_clear(IntPtr prec) { void* __prrec = prec.ToPointer();
 int retVal = Module1.rec_clear(__prrec);
 prec = new IntPtr(__prrec); return retVal; }
		unsafe public int rec_recno(IntPtr prec) { void* __prrec = prec.ToPointer();
 int retVal = Module1.rec_recno(__prrec);
 prec = new IntPtr(__prrec); return retVal; }
		unsafe public int field_get_log(int col, IntPtr cont) { void* __prcont = cont.ToPointer();
int retVal = Module1.field_get_log(col, __prcont);
 cont = new IntPtr(__prcont); return retVal; }
		/// <summary>
		/// Each value is narrowed or reinterpreted to the native parameter type. msg and p1 become
		/// ushort and keep only their low 16 bits, so p1 = 70000 arrives as 70000 - 65536 = 4464.
		/// drawing_area and p2 become uint, so -1 arrives as 4294967295.
		/// </summary>
		public void api_msg_fkt(int drawing_area, int msg, int p1, int p2) {
			Module1.api_msg_fkt((uint)drawing_area, (ushort)msg, (ushort)p1, (uint)p2);
			return;
		}
		/// <summary>
		/// The second native argument is always 0 from here, so callers of dlg_destroy cannot
		/// choose it.
		/// </summary>
		unsafe public int dlg_destroy(IntPtr dlg) { int retVal = Module1.dlg_destroy(dlg.ToPointer(), 0); GC.KeepAlive(this); return retVal; }
		unsafe public int dlg_button(IntPtr dlgwindow, int i_id) { int retVal = Module1.dlg_button(dlgwindow.ToPointer(), i_id); GC.KeepAlive(this); return retVal; }
		unsafe public int dlg_char(IntPtr dlg, int c) { int retVal = Module1.dlg_char(dlg.ToPointer(), c); GC.KeepAlive(this); return retVal; }
		unsafe public int dlg_pruef_(IntPtr dlg) { int retVal = Module1.dlg_pruef_(dlg.ToPointer()); GC.KeepAlive(this); return retVal; }
		unsafe public int dlg_focus_on(IntPtr dlg, int __id) { int retVal = Module1.dlg_focus_on(dlg.ToPointer(), __id); GC.KeepAlive(this); return retVal; }
		unsafe public int dlg_focus_off(IntPtr dlg, int __id) { int retVal = Module1.dlg_focus_off(dlg.ToPointer(), __id); GC.KeepAlive(this); return retVal; }
		unsafe public int dlg_alive(IntPtr pDoc) { int retVal = Module1.dlg_alive(pDoc.ToPointer()); GC.KeepAlive(this); return retVal; }
		unsafe public int xtb_user(IntPtr pTb, int a, int b, int c) { int retVal = Module1.xtb_user(pTb.ToPointer(), a, b, c); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// The managed name differs from the native one: blz_ok calls Module1.blz_is_ok with the
		/// same int.
		/// </summary>
		public int blz_ok(int nr) { int retVal = Module1.blz_is_ok(nr); GC.KeepAlive(this); return retVal; }
		public int is_zv_job(uint nArt) { int retVal = Module1.is_zv_job(nArt); GC.KeepAlive(this); return retVal; }
		public int gad_version_check(uint cVersion) { int retVal = Module1.gad_version_check(cVersion); GC.KeepAlive(this); return retVal; }
		public int mit_assistent() { int retVal = Module1.mit_assistent(); GC.KeepAlive(this); return retVal; }
		public int frm_loeschen() { int retVal = Module1.frm_loeschen(); GC.KeepAlive(this); return retVal; }
		public void frm_reorg() {
			Module1.frm_reorg();
			return;
		}
		public int daten_sichern(int flag) { int retVal = Module1.daten_sichern(flag); GC.KeepAlive(this); return retVal; }
		public void gad_start_OnlineSupport() {
			Module1.gad_start_OnlineSupport();
			return;
		}
		/// <summary>
		/// With only two arguments, pBlz and display_mode both go to native code as 0.
		/// </summary>
		public int show_file_ptk(int kontotyp, int pKontonummer, int pBlz = 0, int display_mode = 0) { int retVal = Module1.show_file_ptk(kontotyp, pKontonummer, pBlz, display_mode); GC.KeepAlive(this); return retVal; }
		public int ptk_select() { int retVal = Module1.ptk_select(); GC.KeepAlive(this); return retVal; }
		public int add_IBAN_BIC(int kontotyp, int pKontoummer, int pIban) { int retVal = Module1.add_IBAN_BIC(kontotyp, pKontoummer, pIban); GC.KeepAlive(this); return retVal; }
		public void export_dbase_dateien() {
			Module1.export_dbase_dateien();
			return;
		}
		unsafe public void datenuebernahme_aus_AZV(IntPtr pDBf) {
			Module1.datenuebernahme_aus_AZV(pDBf.ToPointer());
			return;
		}
		public int his_2_izv(int konto_typ, int aud_id) { int retVal = Module1.his_2_izv(konto_typ, aud_id); GC.KeepAlive(this); return retVal; }
		public int his_2_azv(int konto_typ, int aud_id) { int retVal = Module1.his_2_azv(konto_typ, aud_id); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// Both IntPtr arguments are converted with ToPointer, so passing IntPtr.Zero for pDlg or
		/// pService reaches native code as a null pointer.
		/// </summary>
		unsafe public int kto_vorbeleg(int kto_typ, int kto_nummer, IntPtr pDlg, IntPtr pService) { int retVal = Module1.kto_vorbeleg(kto_typ, kto_nummer, pDlg.ToPointer(), pService.ToPointer()); GC.KeepAlive(this); return retVal; }
		public int pc12_check_upd_mwst() { int retVal = Module1.pc12_check_upd_mwst(); GC.KeepAlive(this); return retVal; }
		public int dfue_aktiv(int aKonto, int aFlag) { int retVal = Module1.dfue_aktiv(aKonto, aFlag); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// Record primitives: open and close a table (by number, ident / 1000) with its own table
		/// handle and record buffer, seek an index by its key fields and values (mode 0 equal,
		/// 1 greater or equal), and get or put one field of a record buffer.
		/// </summary>
		public int xdb_open(int tableNr, ref IntPtr pdbf, ref IntPtr prec) { int retVal = Module1.xdb_open(tableNr, ref pdbf, ref prec); GC.KeepAlive(this); return retVal; }
		unsafe public int xdb_close(IntPtr pdbf, IntPtr prec) { int retVal = Module1.xdb_close(pdbf.ToPointer(), prec.ToPointer()); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// fields and values are passed as the caller's managed arrays, not as pointers. Since
		/// values is object[], value-type entries such as an int key are boxed.
		/// </summary>
		unsafe public int xdb_seek(IntPtr pdbf, IntPtr prec, int key, int[] fields, object[] values, int mode) { int retVal = Module1.xdb_seek(pdbf.ToPointer(), prec.ToPointer(), key, fields, values, mode); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// The column value comes back typed as object, so the caller has to cast or unbox it to
		/// the field's actual type.
		/// </summary>
		unsafe public object field_get(int col, IntPtr cont) { object retVal = Module1.field_get(col, cont.ToPointer()); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// value is taken as object, so a value-type argument such as an int is boxed before
		/// Module1.field_put receives it.
		/// </summary>
		unsafe public void field_put(int col, IntPtr cont, object value) { Module1.field_put(col, cont.ToPointer(), value); GC.KeepAlive(this); }
		/// <summary>
		/// pcode and pcodeDef are passed by ref, so Module1 can store pointers straight into the
		/// caller's variables.
		/// </summary>
		public int InitDatabase(ref IntPtr pcode, ref IntPtr pcodeDef) { int retVal = Module1.InitDatabase(ref pcode, ref pcodeDef); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// The table handle and record buffer that dialog window keeps for table number tableNr.
		/// </summary>
		public int getTableInfo(IntPtr window, int tableNr, ref IntPtr pdbf, ref IntPtr prec) { int retVal = Module1.getTableInfo(window, tableNr, ref pdbf, ref prec); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// From here on, text goes to native code as byte arrays rather than strings. The caller
		/// therefore picks the encoding and any terminator, and native code sees exactly the
		/// array's bytes.
		/// </summary>
		public int InitPrg(byte[] appVersion, byte[] appVersionAndTitle, byte[] copyright) { int retVal = Module1.InitPrg(appVersion, appVersionAndTitle, copyright); GC.KeepAlive(this); return retVal; }
		public int Logon(byte[] companyNr, byte[] userName) { int retVal = Module1.Logon(companyNr, userName); GC.KeepAlive(this); return retVal; }
		public int logon(IntPtr win, byte[] company, byte[] user) { int retVal = Module1.logon(win, company, user); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// result is a buffer the caller allocates for native code to fill, and size is passed next
		/// to it as a separate int rather than taken from the array.
		/// </summary>
		public int ReadStringFromINI(int file, byte[] section, byte[] key, byte[] result, int size) { int retVal = Module1.ReadStringFromINI(file, section, key, result, size); GC.KeepAlive(this); return retVal; }
		public int WriteStringToINI(int file, byte[] section, byte[] key, byte[] value) { int retVal = Module1.WriteStringToINI(file, section, key, value); GC.KeepAlive(this); return retVal; }
		public int get_int_from_einstell_ini(byte[] section, byte[] entry, int defaultValue) { int retVal = Module1.get_int_from_einstell_ini(section, entry, defaultValue); GC.KeepAlive(this); return retVal; }
		public int put_int_to_einstell_ini(byte[] section, byte[] entry, int value) { int retVal = Module1.put_int_to_einstell_ini(section, entry, value); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// With no optional arguments, dataTransfer goes across as IntPtr.Zero and param as null.
		/// The new window value is written back through the ref parameter. A CDataTransfer pointer
		/// from GetDataTransfer has the type this parameter takes.
		/// </summary>
		public int dlg_create(ref IntPtr window, int dlgNr, IntPtr dataTransfer = default(IntPtr), string param = null) { int retVal = Module1.dlg_create(ref window, dlgNr, dataTransfer, param); GC.KeepAlive(this); return retVal; }
		public int dlg_init(IntPtr dlg) { int retVal = Module1.dlg_init(dlg); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// count travels as its own int next to the files byte array, so native code gets both
		/// values separately.
		/// </summary>
		public int drop_files(IntPtr win, int mode, int count, byte[] files) { int retVal = Module1.drop_files(win, mode, count, files); GC.KeepAlive(this); return retVal; }
		public int dta_einlesen(IntPtr win, int tag, byte[] file) { int retVal = Module1.dta_einlesen(win, tag, file); GC.KeepAlive(this); return retVal; }
		public int sta_einlesen(byte[] file) { int retVal = Module1.sta_einlesen(file); GC.KeepAlive(this); return retVal; }
		public int get_bankname_bic(byte[] bic, int blz, byte[] kto, byte[] name, byte[] bicOut) { int retVal = Module1.get_bankname_bic(bic, blz, kto, name, bicOut); GC.KeepAlive(this); return retVal; }
		public int get_blz(byte[] bankId) { int retVal = Module1.get_blz(bankId); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// blz and kto travel as doubles. A double holds every integer up to 2^53 (about 9.007e15)
		/// exactly, so a ten-digit account number such as 1234567890 crosses without rounding.
		/// </summary>
		public int berechne_iban_DE(byte[] iban, double blz, double kto) { int retVal = Module1.berechne_iban_DE(iban, blz, kto); GC.KeepAlive(this); return retVal; }
		public int dta_checksum(byte[] file) { int retVal = Module1.dta_checksum(file); GC.KeepAlive(this); return retVal; }
		public int gad_getOnlineSupportUrl(byte[] url, byte[] phone) { int retVal = Module1.gad_getOnlineSupportUrl(url, phone); GC.KeepAlive(this); return retVal; }
		public int del_ptk_bis_pc12(IntPtr win, byte[] file) { int retVal = Module1.del_ptk_bis_pc12(win, file); GC.KeepAlive(this); return retVal; }
		public int genolite_vrnws_2_wpc(int mode, byte[] password, byte[] dbName, byte[] user, byte[] serverPassword, byte[] url, int port) { int retVal = Module1.genolite_vrnws_2_wpc(mode, password, dbName, user, serverPassword, url, port); GC.KeepAlive(this); return retVal; }
		public int get_file_name_dtazv(int mode, byte[] filename) { int retVal = Module1.get_file_name_dtazv(mode, filename); GC.KeepAlive(this); return retVal; }
		public int master_passwort_antrag(int modus, byte[] firma, byte[] antrag, byte[] code) { int retVal = Module1.master_passwort_antrag(modus, firma, antrag, code); GC.KeepAlive(this); return retVal; }
		public int validateNewMediaPin(byte[] pin) { int retVal = Module1.validateNewMediaPin(pin); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// The first four arguments are ref ints that native code can overwrite in the caller's
		/// variables. vorzeichen is an sbyte, so only values from -128 to 127 can be passed.
		/// </summary>
		public int berechne_SEPA_LS_vorlauf(ref int versandShrt, ref int versandLang, ref int hh, ref int mm, int isDomTep, int modus, int aufgabedatum, sbyte vorzeichen, byte[] blz, byte[] bevorzug, int domFinTep) { int retVal = Module1.berechne_SEPA_LS_vorlauf(ref versandShrt, ref versandLang, ref hh, ref mm, isDomTep, modus, aufgabedatum, vorzeichen, blz, bevorzug, domFinTep); GC.KeepAlive(this); return retVal; }
		public int change_alias(byte[] oldAlias, byte[] newAlias) { int retVal = Module1.change_alias(oldAlias, newAlias); GC.KeepAlive(this); return retVal; }
		public int change_kategorien(IntPtr win, byte[] oldKat, byte[] oldUkat, byte[] newKat, byte[] newUkat) { int retVal = Module1.change_kategorien(win, oldKat, oldUkat, newKat, newUkat); GC.KeepAlive(this); return retVal; }
		public int create_liste(byte[] output, int saldoType, int listType, byte[] extra) { int retVal = Module1.create_liste(output, saldoType, listType, extra); GC.KeepAlive(this); return retVal; }
		public int daten_ruecksichern(int flag, byte[] filename) { int retVal = Module1.daten_ruecksichern(flag, filename); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// fldLen and fldDec are ref, so native code can write values back into them. fieldName and
		/// fieldDescr are caller-allocated byte buffers.
		/// </summary>
		public int get_db_fld_descr(int fldDescrDb, int index, byte[] fieldName, byte[] fieldDescr, ref int fldLen, ref int fldDec) { int retVal = Module1.get_db_fld_descr(fldDescrDb, index, fieldName, fieldDescr, ref fldLen, ref fldDec); GC.KeepAlive(this); return retVal; }
		public int get_imex_tab_info(int descriptionType, int index, ref int mandatory, ref int dbIndex) { int retVal = Module1.get_imex_tab_info(descriptionType, index, ref mandatory, ref dbIndex); GC.KeepAlive(this); return retVal; }
		public int is_HBCI_EBICS_Konto(byte[] alias) { int retVal = Module1.is_HBCI_EBICS_Konto(alias); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// The users buffer is allocated by the caller, and size travels alongside it as a separate
		/// int.
		/// </summary>
		public int show_angemeldete_user_12(byte[] users, int size) { int retVal = Module1.show_angemeldete_user_12(users, size); GC.KeepAlive(this); return retVal; }
		private static unsafe sbyte* rec;
		private static Int32 recSize;
	}
}
