namespace DatabaseCallbacks {
	/// <summary>
	/// Commands the native side sends through the CallCSharp callback (its first argument).
	/// </summary>
	public enum DelegateTypeEnum {
		DLGT_LOGIN_SUCCESS = 1,
		DLGT_LOGIN_PRE,
		DLGT_MIGRATE_MENUPERMISSIONS,
		DLGT_CheckPermission,
		DLGT_DeleteUserSettings,
		DLG_RenameUserSettings,
		DLG_UpdateDashboard,
		DLGT_ProcessRtpTurnover,
		DLGT_EndOfDataTransferAndNav,
		DLGT_CONTROLLIST_DIRECT_PRINT,
		DLGT_DB_BACKUP_ON_EXIT,
		DLGT_ForeignOrderDialog,
		DLGT_PRINT_COLLECTION,
		DLGT_RtpReceivementFinanceGroup,
		DLGT_SetCurrentUser,
		DLG_RtpHtmlReceivement,
		DLG_RtpReceivementAfterProcessing,
		DLG_RtpReceivementCouponDataNameCheckDisplay,
		DLG_RtpReceivementCreditorId,
		DLG_RtpReceivementProgress,
		DLG_RtpReceivementStatus
	}

	/// <summary>
	/// Native codes: print collection steps (second CallCSharp argument), document types (DOC.type),
	/// status dialog steps (DOC_INFO.art) and the foreign payment dialogs.
	/// </summary>
	public enum Defines {
		PC_START = 1,
		PC_SHOW,
		PC_START_STOP,
		PC_CHECK,
		DOC_HTML,
		DOC_XML,
		DOC_HTML_VM,
		DOC_TG_LST,
		DOC_AZV_SAL,
		DOC_AZV,
		DOC_AE2_IDX,
		DOC_OPEN,
		DOC_UPDATE,
		DOC_CLOSE,
		HBCI_ENGLISH_FOREIGN_PAYMENT,
		EBICS_ENGLISH_FOREIGN_PAYMENT
	}

	/// <summary>
	/// What the file and folder dialog callbacks (DmPostFileOpen, DmPostFileSave, XvtDmPostDirSel)
	/// answer the native side: a name was chosen, or the dialog was cancelled.
	/// </summary>
	public enum ErrorCodes {
		Ok = 0,
		Cancel = 2
	}

	/// <summary>
	/// What the question callbacks (XvtDmPostAsk, XvtDmPostMBox) answer the native side: the
	/// default button (YES), the second (NO) or the third (CANCEL).
	/// </summary>
	public enum DialogResult {
		YES = 0,
		NO,
		CANCEL
	}
}
