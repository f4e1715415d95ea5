namespace ProfiCash.Common.Resources {
    public partial class Captions {
        
        public static string Por_TermInfo {
            get {
                return ResourceManager.GetString("Por_TermInfo", resourceCulture);
            }
        }
        
        public static string Por_TermTurn {
            get {
                return ResourceManager.GetString("Por_TermTurn", resourceCulture);
            }
        }
        
        public static string Por_TTAuftraggeber {
            get {
                return ResourceManager.GetString("Por_TTAuftraggeber", resourceCulture);
            }
        }
        
        public static string Por_TTBrutto {
            get {
                return ResourceManager.GetString("Por_TTBrutto", resourceCulture);
            }
        }
        
        public static string Por_UKat {
            get {
                return ResourceManager.GetString("Por_UKat", resourceCulture);
            }
        }
        
        public static string Por_UMBUCHWarning {
            get {
                return ResourceManager.GetString("Por_UMBUCHWarning", resourceCulture);
            }
        }
        
        public static string Por_Vor {
            get {
                return ResourceManager.GetString("Por_Vor", resourceCulture);
            }
        }
        
        public static string Por_VSchl {
            get {
                return ResourceManager.GetString("Por_VSchl", resourceCulture);
            }
        }
        
        public static string Por_VSchl_NT {
            get {
                return ResourceManager.GetString("Por_VSchl_NT", resourceCulture);
            }
        }
        
        public static string Por_VZweck {
            get {
                return ResourceManager.GetString("Por_VZweck", resourceCulture);
            }
        }
        
        public static string Por_ZahlAdresse {
            get {
                return ResourceManager.GetString("Por_ZahlAdresse", resourceCulture);
            }
        }
        
        public static string Por_ZahlAuf {
            get {
                return ResourceManager.GetString("Por_ZahlAuf", resourceCulture);
            }
        }
        
        public static string Por_ZahlBtrg {
            get {
                return ResourceManager.GetString("Por_ZahlBtrg", resourceCulture);
            }
        }
        
        public static string Por_ZahlEmpf {
            get {
                return ResourceManager.GetString("Por_ZahlEmpf", resourceCulture);
            }
        }
        
        public static string Por_ZahlEmpfAccessKey {
            get {
                return ResourceManager.GetString("Por_ZahlEmpfAccessKey", resourceCulture);
            }
        }
        
        public static string Por_ZahlIBAN {
            get {
                return ResourceManager.GetString("Por_ZahlIBAN", resourceCulture);
            }
        }
        
        public static string Por_ZahlKndNr {
            get {
                return ResourceManager.GetString("Por_ZahlKndNr", resourceCulture);
            }
        }
        
        public static string Por_ZahlKto {
            get {
                return ResourceManager.GetString("Por_ZahlKto", resourceCulture);
            }
        }
        
        public static string Por_ZahlPfl {
            get {
                return ResourceManager.GetString("Por_ZahlPfl", resourceCulture);
            }
        }
        
        public static string Por_ZahlPflAccessKey {
            get {
                return ResourceManager.GetString("Por_ZahlPflAccessKey", resourceCulture);
            }
        }
        
        public static string Por_ZahlZusatz {
            get {
                return ResourceManager.GetString("Por_ZahlZusatz", resourceCulture);
            }
        }
        
        public static string Por_ZPflIBAN {
            get {
                return ResourceManager.GetString("Por_ZPflIBAN", resourceCulture);
            }
        }
        
        public static string Por_ZPflKto {
            get {
                return ResourceManager.GetString("Por_ZPflKto", resourceCulture);
            }
        }
        
        public static string Por_Zurueck {
            get {
                return ResourceManager.GetString("Por_Zurueck", resourceCulture);
            }
        }
        
        public static string Pos_Bez {
            get {
                return ResourceManager.GetString("Pos_Bez", resourceCulture);
            }
        }
        
        public static string Pos_Bez_Glaeub {
            get {
                return ResourceManager.GetString("Pos_Bez_Glaeub", resourceCulture);
            }
        }
        
        public static string Pos_BIC {
            get {
                return ResourceManager.GetString("Pos_BIC", resourceCulture);
            }
        }
        
        public static string Pos_Glaeub_Id {
            get {
                return ResourceManager.GetString("Pos_Glaeub_Id", resourceCulture);
            }
        }
        
        public static string Pos_IBAN {
            get {
                return ResourceManager.GetString("Pos_IBAN", resourceCulture);
            }
        }
        
        public static string Pos_Id_Zahl {
            get {
                return ResourceManager.GetString("Pos_Id_Zahl", resourceCulture);
            }
        }
        
        public static string Pos_IdZPfl {
            get {
                return ResourceManager.GetString("Pos_IdZPfl", resourceCulture);
            }
        }
        
        public static string Pos_Last_Art {
            get {
                return ResourceManager.GetString("Pos_Last_Art", resourceCulture);
            }
        }
        
        public static string Pos_Last_Basis {
            get {
                return ResourceManager.GetString("Pos_Last_Basis", resourceCulture);
            }
        }
        
        public static string Pos_Last_einm {
            get {
                return ResourceManager.GetString("Pos_Last_einm", resourceCulture);
            }
        }
        
        public static string Pos_Last_Firm {
            get {
                return ResourceManager.GetString("Pos_Last_Firm", resourceCulture);
            }
        }
        
        public static string Pos_Last_Seq {
            get {
                return ResourceManager.GetString("Pos_Last_Seq", resourceCulture);
            }
        }
        
        public static string Pos_Last_wieder {
            get {
                return ResourceManager.GetString("Pos_Last_wieder", resourceCulture);
            }
        }
        
        public static string Pos_Letzte_Nutzg {
            get {
                return ResourceManager.GetString("Pos_Letzte_Nutzg", resourceCulture);
            }
        }
        
        public static string Pos_Mand_Dat {
            get {
                return ResourceManager.GetString("Pos_Mand_Dat", resourceCulture);
            }
        }
        
        public static string Pos_Mand_druck {
            get {
                return ResourceManager.GetString("Pos_Mand_druck", resourceCulture);
            }
        }
        
        public static string Pos_Mand_Ref {
            get {
                return ResourceManager.GetString("Pos_Mand_Ref", resourceCulture);
            }
        }
        
        public static string Pos_Name {
            get {
                return ResourceManager.GetString("Pos_Name", resourceCulture);
            }
        }
        
        public static string Pos_Name_Zahl {
            get {
                return ResourceManager.GetString("Pos_Name_Zahl", resourceCulture);
            }
        }
        
        public static string Pos_Rang {
            get {
                return ResourceManager.GetString("Pos_Rang", resourceCulture);
            }
        }
        
        public static string Pos_Referenz {
            get {
                return ResourceManager.GetString("Pos_Referenz", resourceCulture);
            }
        }
        
        public static string Pos_SEPA_LS_ID {
            get {
                return ResourceManager.GetString("Pos_SEPA_LS_ID", resourceCulture);
            }
        }
        
        public static string Pos_Typ {
            get {
                return ResourceManager.GetString("Pos_Typ", resourceCulture);
            }
        }
        
        public static string Pos_unvoll {
            get {
                return ResourceManager.GetString("Pos_unvoll", resourceCulture);
            }
        }
        
        public static string Pos_Zuord {
            get {
                return ResourceManager.GetString("Pos_Zuord", resourceCulture);
            }
        }
        
        public static string Position_Caption {
            get {
                return ResourceManager.GetString("Position_Caption", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string Print_Depotpositionen {
            get {
                return ResourceManager.GetString("Print_Depotpositionen", resourceCulture);
            }
        }
        
        public static string Print_ExportError {
            get {
                return ResourceManager.GetString("Print_ExportError", resourceCulture);
            }
        }
        
        public static string Print_ExportErrorTitle {
            get {
                return ResourceManager.GetString("Print_ExportErrorTitle", resourceCulture);
            }
        }
        
        public static string Print_Ums_SplitTitle {
            get {
                return ResourceManager.GetString("Print_Ums_SplitTitle", resourceCulture);
            }
        }
        
        public static string Print_Ums_Title {
            get {
                return ResourceManager.GetString("Print_Ums_Title", resourceCulture);
            }
        }
        
        public static string PrintCaption {
            get {
                return ResourceManager.GetString("PrintCaption", resourceCulture);
            }
        }
        
        public static string PrintDocumentSelection_Title {
            get {
                return ResourceManager.GetString("PrintDocumentSelection_Title", resourceCulture);
            }
        }
        
        public static string PrinterErrorException {
            get {
                return ResourceManager.GetString("PrinterErrorException", resourceCulture);
            }
        }
        
        public static string PrinterSettings_NoPrinter {
            get {
                return ResourceManager.GetString("PrinterSettings_NoPrinter", resourceCulture);
            }
        }
        
        public static string PrinterSettings_NoPrinterChoice {
            get {
                return ResourceManager.GetString("PrinterSettings_NoPrinterChoice", resourceCulture);
            }
        }
        
        public static string PrinterSettings_NoPrinterSelected {
            get {
                return ResourceManager.GetString("PrinterSettings_NoPrinterSelected", resourceCulture);
            }
        }
        
        public static string PrinterSettings_PrinterName {
            get {
                return ResourceManager.GetString("PrinterSettings_PrinterName", resourceCulture);
            }
        }
        
        public static string PrintExport {
            get {
                return ResourceManager.GetString("PrintExport", resourceCulture);
            }
        }
        
        public static string PrintExport_Close {
            get {
                return ResourceManager.GetString("PrintExport_Close", resourceCulture);
            }
        }
        
        public static string PrintExport_PrintCancel {
            get {
                return ResourceManager.GetString("PrintExport_PrintCancel", resourceCulture);
            }
        }
        
        public static string PrintExport_PrintDirect {
            get {
                return ResourceManager.GetString("PrintExport_PrintDirect", resourceCulture);
            }
        }
        
        public static string PrintGridSelectedDialogCaption {
            get {
                return ResourceManager.GetString("PrintGridSelectedDialogCaption", resourceCulture);
            }
        }
        
        public static string PrintGridSelectedDialogMessage {
            get {
                return ResourceManager.GetString("PrintGridSelectedDialogMessage", resourceCulture);
            }
        }
        
        public static string PrintPageNumberLabel {
            get {
                return ResourceManager.GetString("PrintPageNumberLabel", resourceCulture);
            }
        }
        
        public static string PrintPreviewTitleCaption {
            get {
                return ResourceManager.GetString("PrintPreviewTitleCaption", resourceCulture);
            }
        }
        
        public static string PrintProtocolTitle {
            get {
                return ResourceManager.GetString("PrintProtocolTitle", resourceCulture);
            }
        }
        
        public static string PrintSelection_Caption {
            get {
                return ResourceManager.GetString("PrintSelection_Caption", resourceCulture);
            }
        }
        
        public static string PrintSelection_DocumentTitle {
            get {
                return ResourceManager.GetString("PrintSelection_DocumentTitle", resourceCulture);
            }
        }
        
        public static string PrintTemplate_FilteredByCaption {
            get {
                return ResourceManager.GetString("PrintTemplate_FilteredByCaption", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_ApplyUpdate {
            get {
                return ResourceManager.GetString("ProgramUpdate_ApplyUpdate", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_CheckDownloadErrorMessage {
            get {
                return ResourceManager.GetString("ProgramUpdate_CheckDownloadErrorMessage", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_CheckDownloadErrorTitle {
            get {
                return ResourceManager.GetString("ProgramUpdate_CheckDownloadErrorTitle", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_CheckDownloadMismatchError {
            get {
                return ResourceManager.GetString("ProgramUpdate_CheckDownloadMismatchError", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_CheckGeneralErrorMessage {
            get {
                return ResourceManager.GetString("ProgramUpdate_CheckGeneralErrorMessage", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_CheckGeneralErrorTitle {
            get {
                return ResourceManager.GetString("ProgramUpdate_CheckGeneralErrorTitle", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_CheckLatestVersionMessage {
            get {
                return ResourceManager.GetString("ProgramUpdate_CheckLatestVersionMessage", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_CheckLatestVersionTitle {
            get {
                return ResourceManager.GetString("ProgramUpdate_CheckLatestVersionTitle", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_CheckLoad {
            get {
                return ResourceManager.GetString("ProgramUpdate_CheckLoad", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_DeleteBackup {
            get {
                return ResourceManager.GetString("ProgramUpdate_DeleteBackup", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_DownloadProgressStatusbarLabel {
            get {
                return ResourceManager.GetString("ProgramUpdate_DownloadProgressStatusbarLabel", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_ErrorExecutingUpdater {
            get {
                return ResourceManager.GetString("ProgramUpdate_ErrorExecutingUpdater", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_PerformDbBackupMessage {
            get {
                return ResourceManager.GetString("ProgramUpdate_PerformDbBackupMessage", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_Progress {
            get {
                return ResourceManager.GetString("ProgramUpdate_Progress", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_RemoteUpdateAvailableMessage {
            get {
                return ResourceManager.GetString("ProgramUpdate_RemoteUpdateAvailableMessage", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_RestoreBackup {
            get {
                return ResourceManager.GetString("ProgramUpdate_RestoreBackup", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_ShowUpdateLog {
            get {
                return ResourceManager.GetString("ProgramUpdate_ShowUpdateLog", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_UpdateAvailableMessage {
            get {
                return ResourceManager.GetString("ProgramUpdate_UpdateAvailableMessage", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_UpdateAvailableTitle {
            get {
                return ResourceManager.GetString("ProgramUpdate_UpdateAvailableTitle", resourceCulture);
            }
        }
        
        public static string ProgramUpdate_UpdateLogTitle {
            get {
                return ResourceManager.GetString("ProgramUpdate_UpdateLogTitle", resourceCulture);
            }
        }
        
        public static string ProxyCredentials_DialogTitle {
            get {
                return ResourceManager.GetString("ProxyCredentials_DialogTitle", resourceCulture);
            }
        }
        
        public static string ProxyCredentials_InfoCaption {
            get {
                return ResourceManager.GetString("ProxyCredentials_InfoCaption", resourceCulture);
            }
        }
        
        public static string ProxyCredentials_Password {
            get {
                return ResourceManager.GetString("ProxyCredentials_Password", resourceCulture);
            }
        }
        
        public static string ProxyCredentials_Username {
            get {
                return ResourceManager.GetString("ProxyCredentials_Username", resourceCulture);
            }
        }
        
        public static string Quit {
            get {
                return ResourceManager.GetString("Quit", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_AccountGroup {
            get {
                return ResourceManager.GetString("RebookingAdvisor_AccountGroup", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_BalanceRadioButton_Buch {
            get {
                return ResourceManager.GetString("RebookingAdvisor_BalanceRadioButton_Buch", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_BalanceRadioButton_Valuta {
            get {
                return ResourceManager.GetString("RebookingAdvisor_BalanceRadioButton_Valuta", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_CreateJobs {
            get {
                return ResourceManager.GetString("RebookingAdvisor_CreateJobs", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispositionTable {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispositionTable", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColA_FilterEditor_Caption {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColA_FilterEditor_Caption", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColA_Header_Line1 {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColA_Header_Line1", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColA_Header_Line2 {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColA_Header_Line2", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColA_Header_Line3 {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColA_Header_Line3", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColB_FilterEditor_Caption {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColB_FilterEditor_Caption", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColB_Header_Line2 {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColB_Header_Line2", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColB_Header_Line3 {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColB_Header_Line3", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColC_FilterEditor_Caption {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColC_FilterEditor_Caption", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColC_Header_Line1 {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColC_Header_Line1", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColD_FilterEditor_Caption {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColD_FilterEditor_Caption", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColD_Header_Line1 {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColD_Header_Line1", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColE_FilterEditor_Caption {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColE_FilterEditor_Caption", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_DispTable_ColE_Header_Line1 {
            get {
                return ResourceManager.GetString("RebookingAdvisor_DispTable_ColE_Header_Line1", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_PlanningData {
            get {
                return ResourceManager.GetString("RebookingAdvisor_PlanningData", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_RebookingSuggestions {
            get {
                return ResourceManager.GetString("RebookingAdvisor_RebookingSuggestions", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_RebookingSuggestions_PrintPreview {
            get {
                return ResourceManager.GetString("RebookingAdvisor_RebookingSuggestions_PrintPreview", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_SuggTable_ColA_Header {
            get {
                return ResourceManager.GetString("RebookingAdvisor_SuggTable_ColA_Header", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_SuggTable_ColB_Header {
            get {
                return ResourceManager.GetString("RebookingAdvisor_SuggTable_ColB_Header", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_SuggTable_ColC_Header {
            get {
                return ResourceManager.GetString("RebookingAdvisor_SuggTable_ColC_Header", resourceCulture);
            }
        }
        
        public static string RebookingAdvisor_TransferIntoAccount {
            get {
                return ResourceManager.GetString("RebookingAdvisor_TransferIntoAccount", resourceCulture);
            }
        }
        
        public static string ReleaseEbicsFile_BPD_SHORT_DESC {
            get {
                return ResourceManager.GetString("ReleaseEbicsFile_BPD_SHORT_DESC", resourceCulture);
            }
        }
        
        public static string ReleaseEbicsFile_CANCELATION {
            get {
                return ResourceManager.GetString("ReleaseEbicsFile_CANCELATION", resourceCulture);
            }
        }
        
        public static string ReleaseEbicsFile_GET_PROTOCOL {
            get {
                return ResourceManager.GetString("ReleaseEbicsFile_GET_PROTOCOL", resourceCulture);
            }
        }
        
        public static string ReleaseEbicsFile_GET_VEU_OVERVIEW {
            get {
                return ResourceManager.GetString("ReleaseEbicsFile_GET_VEU_OVERVIEW", resourceCulture);
            }
        }
        
        public static string ReleaseEbicsFile_ORDER {
            get {
                return ResourceManager.GetString("ReleaseEbicsFile_ORDER", resourceCulture);
            }
        }
        
        public static string ReleaseEbicsFile_OVERVIEW_DETAILS {
            get {
                return ResourceManager.GetString("ReleaseEbicsFile_OVERVIEW_DETAILS", resourceCulture);
            }
        }
        
        public static string ReleaseEbicsFile_REPEAT_GET_OVERVIEW {
            get {
                return ResourceManager.GetString("ReleaseEbicsFile_REPEAT_GET_OVERVIEW", resourceCulture);
            }
        }
        
        public static string ReleaseEbicsFile_SHOW_ATACHMENT {
            get {
                return ResourceManager.GetString("ReleaseEbicsFile_SHOW_ATACHMENT", resourceCulture);
            }
        }
        
        public static string ReleaseEbicsFile_SHOW_ORDERS {
            get {
                return ResourceManager.GetString("ReleaseEbicsFile_SHOW_ORDERS", resourceCulture);
            }
        }
        
        public static string ReleaseEbicsFile_SIGNED {
            get {
                return ResourceManager.GetString("ReleaseEbicsFile_SIGNED", resourceCulture);
            }
        }
        
        public static string ReleaseEbicsFile_TITLE {
            get {
                return ResourceManager.GetString("ReleaseEbicsFile_TITLE", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_AusfuehrungsDATUM {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_AusfuehrungsDATUM", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_BANKNAME {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_BANKNAME", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_BIS {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_BIS", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_BTN_CHANGE_FILES {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_BTN_CHANGE_FILES", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_BTN_DELETE_FILES {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_BTN_DELETE_FILES", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_BTN_DETAILS {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_BTN_DETAILS", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_BTN_GET_DATA {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_BTN_GET_DATA", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_BTN_RELEASE_FILES {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_BTN_RELEASE_FILES", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_COL_1 {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_COL_1", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_COL_2 {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_COL_2", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_COL_3 {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_COL_3", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_COL_4 {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_COL_4", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_COL_5 {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_COL_5", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_COL_6 {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_COL_6", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_COL_7 {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_COL_7", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_IBAN {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_IBAN", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_KONTO_DESC {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_KONTO_DESC", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_TITLE {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_TITLE", resourceCulture);
            }
        }
        
        public static string ReleaseHbciFile_VON {
            get {
                return ResourceManager.GetString("ReleaseHbciFile_VON", resourceCulture);
            }
        }
        
        public static string RemoteAccessDialogCaption {
            get {
                return ResourceManager.GetString("RemoteAccessDialogCaption", resourceCulture);
            }
        }
        
        public static string RemoteAccessInfoWithoutPhoneMessage {
            get {
                return ResourceManager.GetString("RemoteAccessInfoWithoutPhoneMessage", resourceCulture);
            }
        }
        
        public static string RemoteAccessInfoWithPhoneMessage {
            get {
                return ResourceManager.GetString("RemoteAccessInfoWithPhoneMessage", resourceCulture);
            }
        }
        
        public static string RemPay_Acc_DeleteNotPossible {
            get {
                return ResourceManager.GetString("RemPay_Acc_DeleteNotPossible", resourceCulture);
            }
        }
        
        public static string RemPay_Acc_DeleteOK {
            get {
                return ResourceManager.GetString("RemPay_Acc_DeleteOK", resourceCulture);
            }
        }
        
        public static string RemPay_AccBank {
            get {
                return ResourceManager.GetString("RemPay_AccBank", resourceCulture);
            }
        }
        
        public static string RemPay_AccBez {
            get {
                return ResourceManager.GetString("RemPay_AccBez", resourceCulture);
            }
        }
        
        public static string RemPay_AccIBAN {
            get {
                return ResourceManager.GetString("RemPay_AccIBAN", resourceCulture);
            }
        }
        
        public static string RemPay_AddCust {
            get {
                return ResourceManager.GetString("RemPay_AddCust", resourceCulture);
            }
        }
        
        public static string RemPay_Bank {
            get {
                return ResourceManager.GetString("RemPay_Bank", resourceCulture);
            }
        }
        
        public static string RemPay_Bank_Delete {
            get {
                return ResourceManager.GetString("RemPay_Bank_Delete", resourceCulture);
            }
        }
        
        public static string RemPay_Bank_Edit {
            get {
                return ResourceManager.GetString("RemPay_Bank_Edit", resourceCulture);
            }
        }
        
        public static string RemPay_Bankverbindung {
            get {
                return ResourceManager.GetString("RemPay_Bankverbindung", resourceCulture);
            }
        }
        
        public static string RemPay_Cust_DeleteNotPossible {
            get {
                return ResourceManager.GetString("RemPay_Cust_DeleteNotPossible", resourceCulture);
            }
        }
        
        public static string RemPay_Cust_DeleteOK {
            get {
                return ResourceManager.GetString("RemPay_Cust_DeleteOK", resourceCulture);
            }
        }
        
        public static string RemPay_CustAddr1 {
            get {
                return ResourceManager.GetString("RemPay_CustAddr1", resourceCulture);
            }
        }
        
        public static string RemPay_CustAlias {
            get {
                return ResourceManager.GetString("RemPay_CustAlias", resourceCulture);
            }
        }
        
        public static string RemPay_CustName {
            get {
                return ResourceManager.GetString("RemPay_CustName", resourceCulture);
            }
        }
        
        public static string RemPay_CustZusatz {
            get {
                return ResourceManager.GetString("RemPay_CustZusatz", resourceCulture);
            }
        }
        
        public static string RemPay_Delete {
            get {
                return ResourceManager.GetString("RemPay_Delete", resourceCulture);
            }
        }
        
        public static string RemPay_DeleteAccountHeader {
            get {
                return ResourceManager.GetString("RemPay_DeleteAccountHeader", resourceCulture);
            }
        }
        
        public static string RemPay_DeleteAccountQuestion {
            get {
                return ResourceManager.GetString("RemPay_DeleteAccountQuestion", resourceCulture);
            }
        }
        
        public static string RemPay_DeleteMandateHeader {
            get {
                return ResourceManager.GetString("RemPay_DeleteMandateHeader", resourceCulture);
            }
        }
        
        public static string RemPay_DeleteMandateQuestion {
            get {
                return ResourceManager.GetString("RemPay_DeleteMandateQuestion", resourceCulture);
            }
        }
        
        public static string RemPay_DeleteMultipleHeader {
            get {
                return ResourceManager.GetString("RemPay_DeleteMultipleHeader", resourceCulture);
            }
        }
        
        public static string RemPay_DeleteMultipleOK {
            get {
                return ResourceManager.GetString("RemPay_DeleteMultipleOK", resourceCulture);
            }
        }
        
        public static string RemPay_DeleteMultipleQuestion {
            get {
                return ResourceManager.GetString("RemPay_DeleteMultipleQuestion", resourceCulture);
            }
        }
        
        public static string RemPay_DeleteSingleHeader {
            get {
                return ResourceManager.GetString("RemPay_DeleteSingleHeader", resourceCulture);
            }
        }
        
        public static string RemPay_DeleteSingleQuestion {
            get {
                return ResourceManager.GetString("RemPay_DeleteSingleQuestion", resourceCulture);
            }
        }
        
        public static string RemPay_IDAendern {
            get {
                return ResourceManager.GetString("RemPay_IDAendern", resourceCulture);
            }
        }
        
        public static string RemPay_MndDate {
            get {
                return ResourceManager.GetString("RemPay_MndDate", resourceCulture);
            }
        }
        
        public static string RemPay_MndName {
            get {
                return ResourceManager.GetString("RemPay_MndName", resourceCulture);
            }
        }
        
        public static string RemPay_MndPositions {
            get {
                return ResourceManager.GetString("RemPay_MndPositions", resourceCulture);
            }
        }
        
        public static string RemPay_MndReferenz {
            get {
                return ResourceManager.GetString("RemPay_MndReferenz", resourceCulture);
            }
        }
        
        public static string RemPay_Pos_Delete {
            get {
                return ResourceManager.GetString("RemPay_Pos_Delete", resourceCulture);
            }
        }
        
        public static string RemPay_Pos_DeleteNotPossible {
            get {
                return ResourceManager.GetString("RemPay_Pos_DeleteNotPossible", resourceCulture);
            }
        }
        
        public static string RemPay_Pos_DeleteOK {
            get {
                return ResourceManager.GetString("RemPay_Pos_DeleteOK", resourceCulture);
            }
        }
        
        public static string RemPay_Pos_Edit {
            get {
                return ResourceManager.GetString("RemPay_Pos_Edit", resourceCulture);
            }
        }
        
        public static string RemPay_Position {
            get {
                return ResourceManager.GetString("RemPay_Position", resourceCulture);
            }
        }
    }
}
