using System;
using DatabaseNative;
using DatabaseCallbacks;

namespace DatabaseNative {
	/// <summary>
	/// Thin instance wrapper over native database functions. Each method forwards to Module1 and
	/// returns the native result unchanged.
	/// </summary>
	public class CDatabaseNative	{
		public CDatabaseNative() {
		}

		/// <summary>
		/// KeepAlive holds this instance reachable until the native call has returned.
		/// </summary>
		public int ClosePrg(int code) { int retVal = Module1.ClosePrg(code); GC.KeepAlive(this); return retVal; }
		public int OpenDataBase(int nr) { int retVal = Module1.OpenDataBase(nr); GC.KeepAlive(this); return retVal; }
		public int CloseDataBase() { int retVal = Module1.CloseDataBase(); GC.KeepAlive(this); return retVal; }
		unsafe public void saveAuftragRecord(IntPtr pdbf) { Module1.saveAuftragRecord(pdbf.ToPointer()); }
		unsafe public void restoreAuftragRecord(IntPtr pdbf) { Module1.restoreAuftragRecord(pdbf.ToPointer()); }
		/// <summary>
		/// Copying the pointers back into pdbf and prec has no effect for the caller, because they
		/// are by-value parameters. The native call can change only the memory they point to.
		/// </summary>
		unsafe public int xdb_move(IntPtr pdbf, IntPtr prec, int key, int such) { void* __prdbf = pdbf.ToPointer();
void* __prrec = prec.ToPointer();

			int retVal = Module1.xdb_move((void*)__prdbf, (void*)__prrec, key, such);
 pdbf = new IntPtr((void*)__prdbf);
 prec = new IntPtr((void*)__prrec); return retVal; }
		unsafe public int xdb_move_on_table(IntPtr pdbf, IntPtr prec, int key, int such) { void* __prdbf = pdbf.ToPointer();
void* __prrec = prec.ToPointer();

			int retVal = Module1.xdb_move_on_table((void*)__prdbf, (void*)__prrec, key, such);
 pdbf = new IntPtr((void*)__prdbf);
 prec = new IntPtr((void*)__prrec); return retVal; }
		unsafe public int xdb_upd_meld(IntPtr pdbf, IntPtr prec, int key) { void* __prdbf = pdbf.ToPointer();
void* __prrec = prec.ToPointer();

			int retVal = Module1.xdb_upd_meld((void*)__prdbf, (void*)__prrec, key);
 pdbf = new IntPtr((void*)__prdbf);
 prec = new IntPtr((void*)__prrec); return retVal; }
		unsafe public int xdb_del_meld(IntPtr pdbf, IntPtr prec, int key) { void* __prdbf = pdbf.ToPointer();
void* __prrec = prec.ToPointer();

			int retVal = Module1.xdb_del_meld((void*)__prdbf, (void*)__prrec, key);
 pdbf = new IntPtr((void*)__prdbf);
 prec = new IntPtr((void*)__prrec); return retVal; }
		unsafe public int rec_clear(IntPtr prec) { void* __prrec = prec.ToPointer();
 int retVal = Module1.rec_clear((void*)__prrec);
 prec = new IntPtr((void*)__prrec); return retVal; }
		unsafe public int rec_recno(IntPtr prec) { void* __prrec = prec.ToPointer();
 int retVal = Module1.rec_recno((void*)__prrec);
 prec = new IntPtr((void*)__prrec); return retVal; }
		unsafe public int field_get_log(int col, IntPtr cont) { void* __prcont = cont.ToPointer();
int retVal = Module1.field_get_log(col, (void*)__prcont);
 cont = new IntPtr((void*)__prcont); return retVal; }
		/// <summary>
		/// The values are narrowed to the native types. msg and p1 keep only their low 16 bits; for
		/// example, 0x12345 becomes 0x2345.
		/// </summary>
		public void api_msg_fkt(int drawing_area, int msg, int p1, int p2) {
			Module1.api_msg_fkt((uint)drawing_area, (ushort)msg, (ushort)p1, (uint)p2);
			return;
		}
		/// <summary>
		/// The second native argument is always 0 here.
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
		/// The managed name differs from the native function it calls, blz_is_ok.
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
		public int show_file_ptk(int kontotyp, int pKontonummer, int pBlz, int display_mode) { int retVal = Module1.show_file_ptk(kontotyp, pKontonummer, pBlz, display_mode); GC.KeepAlive(this); return retVal; }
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
		/// pDlg and pService are passed through as raw pointers and must stay valid for the
		/// duration of the call.
		/// </summary>
		unsafe public int kto_vorbeleg(int kto_typ, int kto_nummer, IntPtr pDlg, IntPtr pService) { int retVal = Module1.kto_vorbeleg(kto_typ, kto_nummer, pDlg.ToPointer(), pService.ToPointer()); GC.KeepAlive(this); return retVal; }
		public int pc12_check_upd_mwst() { int retVal = Module1.pc12_check_upd_mwst(); GC.KeepAlive(this); return retVal; }
		public int dfue_aktiv(int aKonto, int aFlag) { int retVal = Module1.dfue_aktiv(aKonto, aFlag); GC.KeepAlive(this); return retVal; }
		/// <summary>
		/// Static buffer state shared by all instances.
		/// </summary>
		private static unsafe sbyte* rec;
		private static Int32 recSize;
	}
}
