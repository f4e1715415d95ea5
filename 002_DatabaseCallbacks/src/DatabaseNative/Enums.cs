namespace DatabaseNative {
	/// <summary>
	/// Control ids of the mandate dialog (131) that its view model passes to dlg_button; they are
	/// the ids of the view model's members of the same names.
	/// </summary>
	public enum DLG_131 {
		DLG_131_PUSHBUTTON_SPEI = 1,
		DLG_CANCEL = 2,
		DLG_131_LISTBUTTON_GID_ALIAS = 8,
		DLG_131_PUSHBUTTON_GID_VERWALTUNG = 9,
		DLG_131_PUSHBUTTON_DRUCK = 28,
		DLG_131_PUSHBUTTON_AENDERUNGEN = 29
	}

	/// <summary>
	/// Sequence of a SEPA direct debit mandate, as a mandate record keeps it (14008): 0 recurring,
	/// 1 one-off.
	/// </summary>
	public enum SEPA {
		SEQ_RECURRING = 0,
		SEQ_ONEOFF = 1
	}
}
