namespace ProfiCash.Common.Resources {
	public partial class Captions {
		
		public static string MassSelection_Accountlist_GroupBy {
			get {
				return ResourceManager.GetString("MassSelection_Accountlist_GroupBy", resourceCulture);
			}
		}
		
		public static string MassSelection_Btn_File {
			get {
				return ResourceManager.GetString("MassSelection_Btn_File", resourceCulture);
			}
		}
		
		public static string MassSelection_Btn_Graphik {
			get {
				return ResourceManager.GetString("MassSelection_Btn_Graphik", resourceCulture);
			}
		}
		
		public static string MassSelection_Btn_Kat {
			get {
				return ResourceManager.GetString("MassSelection_Btn_Kat", resourceCulture);
			}
		}
		
		public static string MassSelection_Btn_List {
			get {
				return ResourceManager.GetString("MassSelection_Btn_List", resourceCulture);
			}
		}
		
		public static string MassSelection_CAMT52 {
			get {
				return ResourceManager.GetString("MassSelection_CAMT52", resourceCulture);
			}
		}
		
		public static string MassSelection_CAMT52_8 {
			get {
				return ResourceManager.GetString("MassSelection_CAMT52_8", resourceCulture);
			}
		}
		
		public static string MassSelection_CAMT53 {
			get {
				return ResourceManager.GetString("MassSelection_CAMT53", resourceCulture);
			}
		}
		
		public static string MassSelection_CAMT53_8 {
			get {
				return ResourceManager.GetString("MassSelection_CAMT53_8", resourceCulture);
			}
		}
		
		public static string MassSelection_Cbx_Kat {
			get {
				return ResourceManager.GetString("MassSelection_Cbx_Kat", resourceCulture);
			}
		}
		
		public static string MassSelection_Cbx_Manbu {
			get {
				return ResourceManager.GetString("MassSelection_Cbx_Manbu", resourceCulture);
			}
		}
		
		public static string MassSelection_Cbx_Sld {
			get {
				return ResourceManager.GetString("MassSelection_Cbx_Sld", resourceCulture);
			}
		}
		
		public static string MassSelection_Cbx_Split {
			get {
				return ResourceManager.GetString("MassSelection_Cbx_Split", resourceCulture);
			}
		}
		
		public static string MassSelection_CloseAfterSelection {
			get {
				return ResourceManager.GetString("MassSelection_CloseAfterSelection", resourceCulture);
			}
		}
		
		public static string MassSelection_CloseCaption {
			get {
				return ResourceManager.GetString("MassSelection_CloseCaption", resourceCulture);
			}
		}
		
		public static string MassSelection_FoundRecords {
			get {
				return ResourceManager.GetString("MassSelection_FoundRecords", resourceCulture);
			}
		}
		
		public static string MassSelection_From {
			get {
				return ResourceManager.GetString("MassSelection_From", resourceCulture);
			}
		}
		
		public static string MassSelection_Group_Accountlist {
			get {
				return ResourceManager.GetString("MassSelection_Group_Accountlist", resourceCulture);
			}
		}
		
		public static string MassSelection_Group_FileSelection {
			get {
				return ResourceManager.GetString("MassSelection_Group_FileSelection", resourceCulture);
			}
		}
		
		public static string MassSelection_Group_Format {
			get {
				return ResourceManager.GetString("MassSelection_Group_Format", resourceCulture);
			}
		}
		
		public static string MassSelection_Group_Options {
			get {
				return ResourceManager.GetString("MassSelection_Group_Options", resourceCulture);
			}
		}
		
		public static string MassSelection_Group_Result {
			get {
				return ResourceManager.GetString("MassSelection_Group_Result", resourceCulture);
			}
		}
		
		public static string MassSelection_Group_SelectionParams {
			get {
				return ResourceManager.GetString("MassSelection_Group_SelectionParams", resourceCulture);
			}
		}
		
		public static string MassSelection_Group_Sort {
			get {
				return ResourceManager.GetString("MassSelection_Group_Sort", resourceCulture);
			}
		}
		
		public static string MassSelection_Headings {
			get {
				return ResourceManager.GetString("MassSelection_Headings", resourceCulture);
			}
		}
		
		public static string MassSelection_ProcessedRecords {
			get {
				return ResourceManager.GetString("MassSelection_ProcessedRecords", resourceCulture);
			}
		}
		
		public static string MassSelection_SearchText {
			get {
				return ResourceManager.GetString("MassSelection_SearchText", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1102 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1102", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1103 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1103", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1104 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1104", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1105 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1105", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1106 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1106", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1107 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1107", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1108 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1108", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1109 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1109", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1118 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1118", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1119 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1119", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1144 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1144", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1238 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1238", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1245 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1245", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1255 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1255", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1263 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1263", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1264 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1264", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1274 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1274", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1284 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1284", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1315 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1315", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1325 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1325", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1360 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1360", resourceCulture);
			}
		}
		
		public static string MassSelection_Title_1376 {
			get {
				return ResourceManager.GetString("MassSelection_Title_1376", resourceCulture);
			}
		}
		
		public static string MassSelection_To {
			get {
				return ResourceManager.GetString("MassSelection_To", resourceCulture);
			}
		}
		
		public static string MassSelection_Values {
			get {
				return ResourceManager.GetString("MassSelection_Values", resourceCulture);
			}
		}
		
		public static string MigrateMenuPermissionsError {
			get {
				return ResourceManager.GetString("MigrateMenuPermissionsError", resourceCulture);
			}
		}
		
		public static string Mnd_Bez {
			get {
				return ResourceManager.GetString("Mnd_Bez", resourceCulture);
			}
		}
		
		public static string Mnd_BIC {
			get {
				return ResourceManager.GetString("Mnd_BIC", resourceCulture);
			}
		}
		
		public static string Mnd_CredID {
			get {
				return ResourceManager.GetString("Mnd_CredID", resourceCulture);
			}
		}
		
		public static string Mnd_CredIDs {
			get {
				return ResourceManager.GetString("Mnd_CredIDs", resourceCulture);
			}
		}
		
		public static string Mnd_Dat {
			get {
				return ResourceManager.GetString("Mnd_Dat", resourceCulture);
			}
		}
		
		public static string Mnd_DatLast {
			get {
				return ResourceManager.GetString("Mnd_DatLast", resourceCulture);
			}
		}
		
		public static string Mnd_Header {
			get {
				return ResourceManager.GetString("Mnd_Header", resourceCulture);
			}
		}
		
		public static string Mnd_IBAN {
			get {
				return ResourceManager.GetString("Mnd_IBAN", resourceCulture);
			}
		}
		
		public static string Mnd_ID {
			get {
				return ResourceManager.GetString("Mnd_ID", resourceCulture);
			}
		}
		
		public static string Mnd_LSA_Basis {
			get {
				return ResourceManager.GetString("Mnd_LSA_Basis", resourceCulture);
			}
		}
		
		public static string Mnd_LSA_Firma {
			get {
				return ResourceManager.GetString("Mnd_LSA_Firma", resourceCulture);
			}
		}
		
		public static string Mnd_LSArt {
			get {
				return ResourceManager.GetString("Mnd_LSArt", resourceCulture);
			}
		}
		
		public static string Mnd_LSeinm {
			get {
				return ResourceManager.GetString("Mnd_LSeinm", resourceCulture);
			}
		}
		
		public static string Mnd_LSSeq {
			get {
				return ResourceManager.GetString("Mnd_LSSeq", resourceCulture);
			}
		}
		
		public static string Mnd_LSwieder {
			get {
				return ResourceManager.GetString("Mnd_LSwieder", resourceCulture);
			}
		}
		
		public static string Mnd_MndRef {
			get {
				return ResourceManager.GetString("Mnd_MndRef", resourceCulture);
			}
		}
		
		public static string Mnd_Name {
			get {
				return ResourceManager.GetString("Mnd_Name", resourceCulture);
			}
		}
		
		public static string Mnd_Rang {
			get {
				return ResourceManager.GetString("Mnd_Rang", resourceCulture);
			}
		}
		
		public static string Mnd_Title {
			get {
				return ResourceManager.GetString("Mnd_Title", resourceCulture);
			}
		}
		
		public static string Mnd_UKND {
			get {
				return ResourceManager.GetString("Mnd_UKND", resourceCulture);
			}
		}
		
		public static string Mnd_Zuord {
			get {
				return ResourceManager.GetString("Mnd_Zuord", resourceCulture);
			}
		}
		
		public static string Mocl_Alias {
			get {
				return ResourceManager.GetString("Mocl_Alias", resourceCulture);
			}
		}
		
		public static string Mocl_Anschrift {
			get {
				return ResourceManager.GetString("Mocl_Anschrift", resourceCulture);
			}
		}
		
		public static string Mocl_DialogCaption {
			get {
				return ResourceManager.GetString("Mocl_DialogCaption", resourceCulture);
			}
		}
		
		public static string Mocl_GroupNrAndName {
			get {
				return ResourceManager.GetString("Mocl_GroupNrAndName", resourceCulture);
			}
		}
		
		public static string Mocl_Name {
			get {
				return ResourceManager.GetString("Mocl_Name", resourceCulture);
			}
		}
		
		public static string Mocl_Zusatz {
			get {
				return ResourceManager.GetString("Mocl_Zusatz", resourceCulture);
			}
		}
		
		public static string More_Caption {
			get {
				return ResourceManager.GetString("More_Caption", resourceCulture);
			}
		}
		
		public static string New {
			get {
				return ResourceManager.GetString("New", resourceCulture);
			}
		}
		
		public static string NoCaption {
			get {
				return ResourceManager.GetString("NoCaption", resourceCulture);
			}
		}
		
		public static string Npw_AddAcc_Description {
			get {
				return ResourceManager.GetString("Npw_AddAcc_Description", resourceCulture);
			}
		}
		
		public static string Npw_AddAcc_Header {
			get {
				return ResourceManager.GetString("Npw_AddAcc_Header", resourceCulture);
			}
		}
		
		public static string Npw_AddCust_Description {
			get {
				return ResourceManager.GetString("Npw_AddCust_Description", resourceCulture);
			}
		}
		
		public static string Npw_AddCust_Header {
			get {
				return ResourceManager.GetString("Npw_AddCust_Header", resourceCulture);
			}
		}
		
		public static string Npw_Alias {
			get {
				return ResourceManager.GetString("Npw_Alias", resourceCulture);
			}
		}
		
		public static string Npw_Balance {
			get {
				return ResourceManager.GetString("Npw_Balance", resourceCulture);
			}
		}
		
		public static string Npw_Finish {
			get {
				return ResourceManager.GetString("Npw_Finish", resourceCulture);
			}
		}
		
		public static string Npw_Iban {
			get {
				return ResourceManager.GetString("Npw_Iban", resourceCulture);
			}
		}
		
		public static string Npw_Name {
			get {
				return ResourceManager.GetString("Npw_Name", resourceCulture);
			}
		}
		
		public static string Npw_NewBtnLabel {
			get {
				return ResourceManager.GetString("Npw_NewBtnLabel", resourceCulture);
			}
		}
		
		public static string Npw_SelAcc_Description {
			get {
				return ResourceManager.GetString("Npw_SelAcc_Description", resourceCulture);
			}
		}
		
		public static string Npw_SelAcc_Header {
			get {
				return ResourceManager.GetString("Npw_SelAcc_Header", resourceCulture);
			}
		}
		
		public static string Npw_SelCust_Description {
			get {
				return ResourceManager.GetString("Npw_SelCust_Description", resourceCulture);
			}
		}
		
		public static string Npw_SelCust_Header {
			get {
				return ResourceManager.GetString("Npw_SelCust_Header", resourceCulture);
			}
		}
		
		public static string Npw_Title {
			get {
				return ResourceManager.GetString("Npw_Title", resourceCulture);
			}
		}
		
		public static string Npw_Welcome1 {
			get {
				return ResourceManager.GetString("Npw_Welcome1", resourceCulture);
			}
		}
		
		public static string Npw_Welcome2 {
			get {
				return ResourceManager.GetString("Npw_Welcome2", resourceCulture);
			}
		}
		
		public static string Npw_Welcome3 {
			get {
				return ResourceManager.GetString("Npw_Welcome3", resourceCulture);
			}
		}
		
		public static string NullText {
			get {
				return ResourceManager.GetString("NullText", resourceCulture);
			}
		}
		
		public static string Off_Caption {
			get {
				return ResourceManager.GetString("Off_Caption", resourceCulture);
			}
		}
		
		public static string OK {
			get {
				return ResourceManager.GetString("OK", resourceCulture);
			}
		}
		
		public static string OkCaption {
			get {
				return ResourceManager.GetString("OkCaption", resourceCulture);
			}
		}
		
		public static string On_Caption {
			get {
				return ResourceManager.GetString("On_Caption", resourceCulture);
			}
		}
		
		public static string OverrideVOPForJobQuestion {
			get {
				return ResourceManager.GetString("OverrideVOPForJobQuestion", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_ABHOLUNG_MOEGLICH {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_ABHOLUNG_MOEGLICH", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_ACCOUNT_ACCOUNT_NR {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_ACCOUNT_ACCOUNT_NR", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_ACCOUNT_BLZ {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_ACCOUNT_BLZ", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_ACCOUNT_GET_OVERVIEW {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_ACCOUNT_GET_OVERVIEW", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_ACCOUNT_OPEN_FILE {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_ACCOUNT_OPEN_FILE", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_ACCOUNT_PICK_UP {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_ACCOUNT_PICK_UP", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_ACCOUNT_SHORT_DESC {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_ACCOUNT_SHORT_DESC", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_ACCOUNT_TEXT_1 {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_ACCOUNT_TEXT_1", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_AUSZUG_NR {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_AUSZUG_NR", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_ERSTELLART {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_ERSTELLART", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_ERSTELLDATUM {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_ERSTELLDATUM", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_FOLDER_BROWSE_DLG_TEXT {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_FOLDER_BROWSE_DLG_TEXT", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_FOLDER_BROWSE_DLG_TITLE {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_FOLDER_BROWSE_DLG_TITLE", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_FOLDER_SELECTION {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_FOLDER_SELECTION", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_JAHR {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_JAHR", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_OPEN_FOLDER {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_OPEN_FOLDER", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_STATUS_QUITTIERUNG {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_STATUS_QUITTIERUNG", resourceCulture);
			}
		}
		
		public static string OverviewElectronicalAccountStatements_TITLE {
			get {
				return ResourceManager.GetString("OverviewElectronicalAccountStatements_TITLE", resourceCulture);
			}
		}
		
		public static string Payer_DataNotSavedQuestion {
			get {
				return ResourceManager.GetString("Payer_DataNotSavedQuestion", resourceCulture);
			}
		}
		
		public static string PaymentEntriesCaption {
			get {
				return ResourceManager.GetString("PaymentEntriesCaption", resourceCulture);
			}
		}
		
		public static string PaymentOrder_TypeAbbreviation_RecurringDebitOrder {
			get {
				return ResourceManager.GetString("PaymentOrder_TypeAbbreviation_RecurringDebitOrder", resourceCulture);
			}
		}
		
		public static string PaymentOrder_TypeAbbreviation_RecurringPaymentOrder {
			get {
				return ResourceManager.GetString("PaymentOrder_TypeAbbreviation_RecurringPaymentOrder", resourceCulture);
			}
		}
		
		public static string PaymentOrder_TypeAbbreviation_ScheduledPaymentOrder {
			get {
				return ResourceManager.GetString("PaymentOrder_TypeAbbreviation_ScheduledPaymentOrder", resourceCulture);
			}
		}
		
		public static string PaymentOrder_TypeAbbreviation_SEPADebitOrder {
			get {
				return ResourceManager.GetString("PaymentOrder_TypeAbbreviation_SEPADebitOrder", resourceCulture);
			}
		}
		
		public static string PaymentOrder_TypeAbbreviation_SEPAPaymentOrder {
			get {
				return ResourceManager.GetString("PaymentOrder_TypeAbbreviation_SEPAPaymentOrder", resourceCulture);
			}
		}
		
		public static string PaymentOrderEditorEditCaption {
			get {
				return ResourceManager.GetString("PaymentOrderEditorEditCaption", resourceCulture);
			}
		}
		
		public static string PaymentOrderEditorNewCaption {
			get {
				return ResourceManager.GetString("PaymentOrderEditorNewCaption", resourceCulture);
			}
		}
		
		public static string PaymentOrders_BankVW {
			get {
				return ResourceManager.GetString("PaymentOrders_BankVW", resourceCulture);
			}
		}
		
		public static string PaymentOrders_GroupNotExist {
			get {
				return ResourceManager.GetString("PaymentOrders_GroupNotExist", resourceCulture);
			}
		}
		
		public static string PCI_Import_Ask128_Caption {
			get {
				return ResourceManager.GetString("PCI_Import_Ask128_Caption", resourceCulture);
			}
		}
		
		public static string PdfPrintPreview_RibbonTabTitle {
			get {
				return ResourceManager.GetString("PdfPrintPreview_RibbonTabTitle", resourceCulture);
			}
		}
		
		public static string PilotVersion {
			get {
				return ResourceManager.GetString("PilotVersion", resourceCulture);
			}
		}
		
		public static string Por_AAliasError {
			get {
				return ResourceManager.GetString("Por_AAliasError", resourceCulture);
			}
		}
		
		public static string Por_abwZempAuf {
			get {
				return ResourceManager.GetString("Por_abwZempAuf", resourceCulture);
			}
		}
		
		public static string Por_abwZempKnd {
			get {
				return ResourceManager.GetString("Por_abwZempKnd", resourceCulture);
			}
		}
		
		public static string Por_abwZpflAuf {
			get {
				return ResourceManager.GetString("Por_abwZpflAuf", resourceCulture);
			}
		}
		
		public static string Por_abwZpflKnd {
			get {
				return ResourceManager.GetString("Por_abwZpflKnd", resourceCulture);
			}
		}
		
		public static string Por_AGrp {
			get {
				return ResourceManager.GetString("Por_AGrp", resourceCulture);
			}
		}
		
		public static string Por_AKtoNrError {
			get {
				return ResourceManager.GetString("Por_AKtoNrError", resourceCulture);
			}
		}
		
		public static string Por_AufArt {
			get {
				return ResourceManager.GetString("Por_AufArt", resourceCulture);
			}
		}
		
		public static string Por_Auftraggeber {
			get {
				return ResourceManager.GetString("Por_Auftraggeber", resourceCulture);
			}
		}
		
		public static string Por_AusDat {
			get {
				return ResourceManager.GetString("Por_AusDat", resourceCulture);
			}
		}
		
		public static string Por_BeginnError {
			get {
				return ResourceManager.GetString("Por_BeginnError", resourceCulture);
			}
		}
		
		public static string Por_BeginnError2 {
			get {
				return ResourceManager.GetString("Por_BeginnError2", resourceCulture);
			}
		}
		
		public static string Por_BelgNr {
			get {
				return ResourceManager.GetString("Por_BelgNr", resourceCulture);
			}
		}
		
		public static string Por_BetragError {
			get {
				return ResourceManager.GetString("Por_BetragError", resourceCulture);
			}
		}
		
		public static string Por_Betrg {
			get {
				return ResourceManager.GetString("Por_Betrg", resourceCulture);
			}
		}
		
		public static string Por_BIC {
			get {
				return ResourceManager.GetString("Por_BIC", resourceCulture);
			}
		}
		
		public static string Por_BicFormatError {
			get {
				return ResourceManager.GetString("Por_BicFormatError", resourceCulture);
			}
		}
		
		public static string Por_BLZ {
			get {
				return ResourceManager.GetString("Por_BLZ", resourceCulture);
			}
		}
		
		public static string Por_BLZKtoNrError {
			get {
				return ResourceManager.GetString("Por_BLZKtoNrError", resourceCulture);
			}
		}
		
		public static string Por_BnkDau {
			get {
				return ResourceManager.GetString("Por_BnkDau", resourceCulture);
			}
		}
		
		public static string Por_BnkDls {
			get {
				return ResourceManager.GetString("Por_BnkDls", resourceCulture);
			}
		}
		
		public static string Por_BnkLastschrift {
			get {
				return ResourceManager.GetString("Por_BnkLastschrift", resourceCulture);
			}
		}
		
		public static string Por_BnkTUeb {
			get {
				return ResourceManager.GetString("Por_BnkTUeb", resourceCulture);
			}
		}
		
		public static string Por_Brt {
			get {
				return ResourceManager.GetString("Por_Brt", resourceCulture);
			}
		}
		
		public static string Por_DeleteMessage {
			get {
				return ResourceManager.GetString("Por_DeleteMessage", resourceCulture);
			}
		}
		
		public static string Por_EKtoNrError {
			get {
				return ResourceManager.GetString("Por_EKtoNrError", resourceCulture);
			}
		}
		
		public static string Por_ENameError {
			get {
				return ResourceManager.GetString("Por_ENameError", resourceCulture);
			}
		}
		
		public static string Por_EzeRef {
			get {
				return ResourceManager.GetString("Por_EzeRef", resourceCulture);
			}
		}
		
		public static string Por_faelligError {
			get {
				return ResourceManager.GetString("Por_faelligError", resourceCulture);
			}
		}
		
		public static string Por_FibuKto {
			get {
				return ResourceManager.GetString("Por_FibuKto", resourceCulture);
			}
		}
		
		public static string Por_FibuPerson {
			get {
				return ResourceManager.GetString("Por_FibuPerson", resourceCulture);
			}
		}
		
		public static string Por_FromTransactionDifferentBicMessage {
			get {
				return ResourceManager.GetString("Por_FromTransactionDifferentBicMessage", resourceCulture);
			}
		}
		
		public static string Por_FromTransactionDifferentBicMessage_Title {
			get {
				return ResourceManager.GetString("Por_FromTransactionDifferentBicMessage_Title", resourceCulture);
			}
		}
		
		public static string Por_GCBIC {
			get {
				return ResourceManager.GetString("Por_GCBIC", resourceCulture);
			}
		}
		
		public static string Por_GCID {
			get {
				return ResourceManager.GetString("Por_GCID", resourceCulture);
			}
		}
		
		public static string Por_GCName {
			get {
				return ResourceManager.GetString("Por_GCName", resourceCulture);
			}
		}
		
		public static string Por_GCNR {
			get {
				return ResourceManager.GetString("Por_GCNR", resourceCulture);
			}
		}
		
		public static string Por_GesamtSaldo {
			get {
				return ResourceManager.GetString("Por_GesamtSaldo", resourceCulture);
			}
		}
		
		public static string Por_IBAN {
			get {
				return ResourceManager.GetString("Por_IBAN", resourceCulture);
			}
		}
		
		public static string Por_IbanChecksumError {
			get {
				return ResourceManager.GetString("Por_IbanChecksumError", resourceCulture);
			}
		}
		
		public static string Por_IbanFormatError {
			get {
				return ResourceManager.GetString("Por_IbanFormatError", resourceCulture);
			}
		}
		
		public static string Por_ID {
			get {
				return ResourceManager.GetString("Por_ID", resourceCulture);
			}
		}
		
		public static string Por_Instit {
			get {
				return ResourceManager.GetString("Por_Instit", resourceCulture);
			}
		}
		
		public static string Por_InstName {
			get {
				return ResourceManager.GetString("Por_InstName", resourceCulture);
			}
		}
		
		public static string Por_kalkAuftrag {
			get {
				return ResourceManager.GetString("Por_kalkAuftrag", resourceCulture);
			}
		}
		
		public static string Por_Kat {
			get {
				return ResourceManager.GetString("Por_Kat", resourceCulture);
			}
		}
		
		public static string Por_Konto {
			get {
				return ResourceManager.GetString("Por_Konto", resourceCulture);
			}
		}
		
		public static string Por_Kreditlinie {
			get {
				return ResourceManager.GetString("Por_Kreditlinie", resourceCulture);
			}
		}
		
		public static string Por_KtoBez {
			get {
				return ResourceManager.GetString("Por_KtoBez", resourceCulture);
			}
		}
		
		public static string Por_KtoFlt_NT {
			get {
				return ResourceManager.GetString("Por_KtoFlt_NT", resourceCulture);
			}
		}
		
		public static string Por_KtoKat {
			get {
				return ResourceManager.GetString("Por_KtoKat", resourceCulture);
			}
		}
		
		public static string Por_LastSeq {
			get {
				return ResourceManager.GetString("Por_LastSeq", resourceCulture);
			}
		}
		
		public static string Por_LastSeq_einm {
			get {
				return ResourceManager.GetString("Por_LastSeq_einm", resourceCulture);
			}
		}
		
		public static string Por_LastSeq_erste {
			get {
				return ResourceManager.GetString("Por_LastSeq_erste", resourceCulture);
			}
		}
		
		public static string Por_LastSeq_Letz {
			get {
				return ResourceManager.GetString("Por_LastSeq_Letz", resourceCulture);
			}
		}
		
		public static string Por_LastSeq_wied {
			get {
				return ResourceManager.GetString("Por_LastSeq_wied", resourceCulture);
			}
		}
		
		public static string Por_LBalance {
			get {
				return ResourceManager.GetString("Por_LBalance", resourceCulture);
			}
		}
		
		public static string Por_LfdNr {
			get {
				return ResourceManager.GetString("Por_LfdNr", resourceCulture);
			}
		}
		
		public static string Por_MandDat {
			get {
				return ResourceManager.GetString("Por_MandDat", resourceCulture);
			}
		}
		
		public static string Por_MandInfo {
			get {
				return ResourceManager.GetString("Por_MandInfo", resourceCulture);
			}
		}
		
		public static string Por_MandRef {
			get {
				return ResourceManager.GetString("Por_MandRef", resourceCulture);
			}
		}
		
		public static string Por_Massenauftr {
			get {
				return ResourceManager.GetString("Por_Massenauftr", resourceCulture);
			}
		}
		
		public static string Por_Name {
			get {
				return ResourceManager.GetString("Por_Name", resourceCulture);
			}
		}
		
		public static string Por_OrderSavedStatusMessage {
			get {
				return ResourceManager.GetString("Por_OrderSavedStatusMessage", resourceCulture);
			}
		}
		
		public static string Por_RefMandatError {
			get {
				return ResourceManager.GetString("Por_RefMandatError", resourceCulture);
			}
		}
		
		public static string Por_Rtp_E2eRef_Error {
			get {
				return ResourceManager.GetString("Por_Rtp_E2eRef_Error", resourceCulture);
			}
		}
		
		public static string Por_Rtp_VWZweck_Error {
			get {
				return ResourceManager.GetString("Por_Rtp_VWZweck_Error", resourceCulture);
			}
		}
		
		public static string Por_Sammelrechnung {
			get {
				return ResourceManager.GetString("Por_Sammelrechnung", resourceCulture);
			}
		}
		
		public static string Por_Skto {
			get {
				return ResourceManager.GetString("Por_Skto", resourceCulture);
			}
		}
		
		public static string Por_SpaetVers {
			get {
				return ResourceManager.GetString("Por_SpaetVers", resourceCulture);
			}
		}
		
		public static string Por_Steuer {
			get {
				return ResourceManager.GetString("Por_Steuer", resourceCulture);
			}
		}
		
		public static string Por_TermBeg {
			get {
				return ResourceManager.GetString("Por_TermBeg", resourceCulture);
			}
		}
		
		public static string Por_TermBegEdit {
			get {
				return ResourceManager.GetString("Por_TermBegEdit", resourceCulture);
			}
		}
		
		public static string Por_TermFaell {
			get {
				return ResourceManager.GetString("Por_TermFaell", resourceCulture);
			}
		}
	}
}
