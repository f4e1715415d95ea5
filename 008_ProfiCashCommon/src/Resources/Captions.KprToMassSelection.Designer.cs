namespace ProfiCash.Common.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie anschließend ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class Captions {
        
        public static string Kpr_AddAllAccounts {
            get {
                return ResourceManager.GetString("Kpr_AddAllAccounts", resourceCulture);
            }
        }
        
        public static string Kpr_Anwender {
            get {
                return ResourceManager.GetString("Kpr_Anwender", resourceCulture);
            }
        }
        
        public static string Kpr_Kontenprofil {
            get {
                return ResourceManager.GetString("Kpr_Kontenprofil", resourceCulture);
            }
        }
        
        public static string Kpr_Kto_automatisch {
            get {
                return ResourceManager.GetString("Kpr_Kto_automatisch", resourceCulture);
            }
        }
        
        public static string Kpr_LstHeadings {
            get {
                return ResourceManager.GetString("Kpr_LstHeadings", resourceCulture);
            }
        }
        
        public static string Kpr_Neu {
            get {
                return ResourceManager.GetString("Kpr_Neu", resourceCulture);
            }
        }
        
        public static string Kpr_nicht_zugeord_Kto {
            get {
                return ResourceManager.GetString("Kpr_nicht_zugeord_Kto", resourceCulture);
            }
        }
        
        public static string Kpr_RemoveAllAccounts {
            get {
                return ResourceManager.GetString("Kpr_RemoveAllAccounts", resourceCulture);
            }
        }
        
        public static string Kpr_Speichern {
            get {
                return ResourceManager.GetString("Kpr_Speichern", resourceCulture);
            }
        }
        
        public static string Kpr_Umbenennen {
            get {
                return ResourceManager.GetString("Kpr_Umbenennen", resourceCulture);
            }
        }
        
        public static string Kpr_Zugeord_Kto {
            get {
                return ResourceManager.GetString("Kpr_Zugeord_Kto", resourceCulture);
            }
        }
        
        public static string Kpr_Zuord_uebernehmen {
            get {
                return ResourceManager.GetString("Kpr_Zuord_uebernehmen", resourceCulture);
            }
        }
        
        public static string Kur_AutoImport {
            get {
                return ResourceManager.GetString("Kur_AutoImport", resourceCulture);
            }
        }
        
        public static string Kur_KurDatum {
            get {
                return ResourceManager.GetString("Kur_KurDatum", resourceCulture);
            }
        }
        
        public static string Kur_KurEur {
            get {
                return ResourceManager.GetString("Kur_KurEur", resourceCulture);
            }
        }
        
        public static string Kur_KurEurAsDecimal {
            get {
                return ResourceManager.GetString("Kur_KurEurAsDecimal", resourceCulture);
            }
        }
        
        public static string Kur_KurFremd {
            get {
                return ResourceManager.GetString("Kur_KurFremd", resourceCulture);
            }
        }
        
        public static string Kur_KurKurs {
            get {
                return ResourceManager.GetString("Kur_KurKurs", resourceCulture);
            }
        }
        
        public static string Kur_KurLand {
            get {
                return ResourceManager.GetString("Kur_KurLand", resourceCulture);
            }
        }
        
        public static string Kur_Print_Document_Title {
            get {
                return ResourceManager.GetString("Kur_Print_Document_Title", resourceCulture);
            }
        }
        
        public static string Lan_LanBez {
            get {
                return ResourceManager.GetString("Lan_LanBez", resourceCulture);
            }
        }
        
        public static string Lan_LanCode {
            get {
                return ResourceManager.GetString("Lan_LanCode", resourceCulture);
            }
        }
        
        public static string Lan_LanDat {
            get {
                return ResourceManager.GetString("Lan_LanDat", resourceCulture);
            }
        }
        
        public static string Lan_LanIso {
            get {
                return ResourceManager.GetString("Lan_LanIso", resourceCulture);
            }
        }
        
        public static string Lan_LanKurzBez {
            get {
                return ResourceManager.GetString("Lan_LanKurzBez", resourceCulture);
            }
        }
        
        public static string Lan_LanWae1 {
            get {
                return ResourceManager.GetString("Lan_LanWae1", resourceCulture);
            }
        }
        
        public static string Lan_LanWae2 {
            get {
                return ResourceManager.GetString("Lan_LanWae2", resourceCulture);
            }
        }
        
        public static string Lan_LanWae3 {
            get {
                return ResourceManager.GetString("Lan_LanWae3", resourceCulture);
            }
        }
        
        public static string Lan_Print_Document_Title {
            get {
                return ResourceManager.GetString("Lan_Print_Document_Title", resourceCulture);
            }
        }
        
        public static string LfdNr {
            get {
                return ResourceManager.GetString("LfdNr", resourceCulture);
            }
        }
        
        public static string Lic_BLZ {
            get {
                return ResourceManager.GetString("Lic_BLZ", resourceCulture);
            }
        }
        
        public static string Lic_Internet {
            get {
                return ResourceManager.GetString("Lic_Internet", resourceCulture);
            }
        }
        
        public static string Lic_KdNr {
            get {
                return ResourceManager.GetString("Lic_KdNr", resourceCulture);
            }
        }
        
        public static string Lic_Mod_AZV {
            get {
                return ResourceManager.GetString("Lic_Mod_AZV", resourceCulture);
            }
        }
        
        public static string Lic_Mod_Cash {
            get {
                return ResourceManager.GetString("Lic_Mod_Cash", resourceCulture);
            }
        }
        
        public static string Lic_Mod_EBICS {
            get {
                return ResourceManager.GetString("Lic_Mod_EBICS", resourceCulture);
            }
        }
        
        public static string Lic_Mod_HBCI {
            get {
                return ResourceManager.GetString("Lic_Mod_HBCI", resourceCulture);
            }
        }
        
        public static string Lic_Mod_Wert {
            get {
                return ResourceManager.GetString("Lic_Mod_Wert", resourceCulture);
            }
        }
        
        public static string Lic_Module {
            get {
                return ResourceManager.GetString("Lic_Module", resourceCulture);
            }
        }
        
        public static string Lic_New {
            get {
                return ResourceManager.GetString("Lic_New", resourceCulture);
            }
        }
        
        public static string Lic_OnlChk {
            get {
                return ResourceManager.GetString("Lic_OnlChk", resourceCulture);
            }
        }
        
        public static string Lic_Schluess {
            get {
                return ResourceManager.GetString("Lic_Schluess", resourceCulture);
            }
        }
        
        public static string Lic_Show {
            get {
                return ResourceManager.GetString("Lic_Show", resourceCulture);
            }
        }
        
        public static string Lic_Status {
            get {
                return ResourceManager.GetString("Lic_Status", resourceCulture);
            }
        }
        
        public static string Lic_Titel {
            get {
                return ResourceManager.GetString("Lic_Titel", resourceCulture);
            }
        }
        
        public static string ListCaption {
            get {
                return ResourceManager.GetString("ListCaption", resourceCulture);
            }
        }
        
        public static string LoadingDesktopCaption {
            get {
                return ResourceManager.GetString("LoadingDesktopCaption", resourceCulture);
            }
        }
        
        public static string Login_ButtonNeueFirma {
            get {
                return ResourceManager.GetString("Login_ButtonNeueFirma", resourceCulture);
            }
        }
        
        public static string Login_CompanyEmpty {
            get {
                return ResourceManager.GetString("Login_CompanyEmpty", resourceCulture);
            }
        }
        
        public static string Login_CompanyExists {
            get {
                return ResourceManager.GetString("Login_CompanyExists", resourceCulture);
            }
        }
        
        public static string Login_CompanyNumberEmpty {
            get {
                return ResourceManager.GetString("Login_CompanyNumberEmpty", resourceCulture);
            }
        }
        
        public static string Login_CompanyZero {
            get {
                return ResourceManager.GetString("Login_CompanyZero", resourceCulture);
            }
        }
        
        public static string Login_EmptyPwd {
            get {
                return ResourceManager.GetString("Login_EmptyPwd", resourceCulture);
            }
        }
        
        public static string Login_EmptyPwdWdh {
            get {
                return ResourceManager.GetString("Login_EmptyPwdWdh", resourceCulture);
            }
        }
        
        public static string Login_EnterNewPwd {
            get {
                return ResourceManager.GetString("Login_EnterNewPwd", resourceCulture);
            }
        }
        
        public static string Login_ErsteFirma {
            get {
                return ResourceManager.GetString("Login_ErsteFirma", resourceCulture);
            }
        }
        
        public static string Login_FirmenanlageTitel {
            get {
                return ResourceManager.GetString("Login_FirmenanlageTitel", resourceCulture);
            }
        }
        
        public static string Login_NewPwdHeader {
            get {
                return ResourceManager.GetString("Login_NewPwdHeader", resourceCulture);
            }
        }
        
        public static string Login_PwdHint {
            get {
                return ResourceManager.GetString("Login_PwdHint", resourceCulture);
            }
        }
        
        public static string Login_PwdNullText {
            get {
                return ResourceManager.GetString("Login_PwdNullText", resourceCulture);
            }
        }
        
        public static string Login_ReEnterNewPwd {
            get {
                return ResourceManager.GetString("Login_ReEnterNewPwd", resourceCulture);
            }
        }
        
        public static string Login_SelectCompany {
            get {
                return ResourceManager.GetString("Login_SelectCompany", resourceCulture);
            }
        }
        
        public static string Login_SelectUser {
            get {
                return ResourceManager.GetString("Login_SelectUser", resourceCulture);
            }
        }
        
        public static string Login_Title {
            get {
                return ResourceManager.GetString("Login_Title", resourceCulture);
            }
        }
        
        public static string Login_WeitereFirma {
            get {
                return ResourceManager.GetString("Login_WeitereFirma", resourceCulture);
            }
        }
        
        public static string Login_WrongPwdWdh {
            get {
                return ResourceManager.GetString("Login_WrongPwdWdh", resourceCulture);
            }
        }
        
        public static string Main_Style {
            get {
                return ResourceManager.GetString("Main_Style", resourceCulture);
            }
        }
        
        public static string MaintenanceMode_BeginDateTime {
            get {
                return ResourceManager.GetString("MaintenanceMode_BeginDateTime", resourceCulture);
            }
        }
        
        public static string MaintenanceMode_EndDateTime {
            get {
                return ResourceManager.GetString("MaintenanceMode_EndDateTime", resourceCulture);
            }
        }
        
        public static string MaintenanceMode_ToggleButton {
            get {
                return ResourceManager.GetString("MaintenanceMode_ToggleButton", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_ACCOUNT_NR {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_ACCOUNT_NR", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_ACCOUNT_SHORT_DESC {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_ACCOUNT_SHORT_DESC", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_BIS {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_BIS", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_BLZ {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_BLZ", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_BTN_GET_DATA {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_BTN_GET_DATA", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_BTN_MORE {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_BTN_MORE", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_BTN_REJECT {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_BTN_REJECT", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_HEADER_1 {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_HEADER_1", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_HEADER_2 {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_HEADER_2", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_Headings {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_Headings", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_TITLE {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_TITLE", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_TXT_REASON {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_TXT_REASON", resourceCulture);
            }
        }
        
        public static string ManagementReturnableSepaDebits_VON {
            get {
                return ResourceManager.GetString("ManagementReturnableSepaDebits_VON", resourceCulture);
            }
        }
        
        public static string MandateDate_Selection_Description {
            get {
                return ResourceManager.GetString("MandateDate_Selection_Description", resourceCulture);
            }
        }
        
        public static string MandateDate_Selection_Label {
            get {
                return ResourceManager.GetString("MandateDate_Selection_Label", resourceCulture);
            }
        }
        
        public static string MandateDate_Selection_Title {
            get {
                return ResourceManager.GetString("MandateDate_Selection_Title", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_CancelButtonCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_CancelButtonCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_CreditorDescriptionCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_CreditorDescriptionCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_CreditorIDCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_CreditorIDCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_CreditorManagementButtonCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_CreditorManagementButtonCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_DateCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_DateCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_DebitSequenceJobFirstCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_DebitSequenceJobFirstCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_DebitSequenceJobLastCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_DebitSequenceJobLastCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_DebitSequenceJobOnceCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_DebitSequenceJobOnceCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_DebitSequenceJobRecurringCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_DebitSequenceJobRecurringCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_DebitSequenceMandatesOnceCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_DebitSequenceMandatesOnceCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_DebitSequenceMandatesRecurringCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_DebitSequenceMandatesRecurringCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_DebitTypeBasicCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_DebitTypeBasicCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_DebitTypeEnterpriseCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_DebitTypeEnterpriseCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_GroupDebitSequenceJobCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_GroupDebitSequenceJobCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_GroupDebitSequenceMandatesCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_GroupDebitSequenceMandatesCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_GroupDebitTypeCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_GroupDebitTypeCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_GroupPresetCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_GroupPresetCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_NoMandatesButtonCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_NoMandatesButtonCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_OkButtonCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_OkButtonCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_ReferenceFixedPartCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_ReferenceFixedPartCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_ReferenceVariablePartCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_ReferenceVariablePartCaption", resourceCulture);
            }
        }
        
        public static string MandatesGeneration_TitleCaption {
            get {
                return ResourceManager.GetString("MandatesGeneration_TitleCaption", resourceCulture);
            }
        }
        
        public static string ManualAccount_Amount {
            get {
                return ResourceManager.GetString("ManualAccount_Amount", resourceCulture);
            }
        }
        
        public static string ManualAccount_Bank {
            get {
                return ResourceManager.GetString("ManualAccount_Bank", resourceCulture);
            }
        }
        
        public static string ManualAccount_Category {
            get {
                return ResourceManager.GetString("ManualAccount_Category", resourceCulture);
            }
        }
        
        public static string ManualAccount_Currency {
            get {
                return ResourceManager.GetString("ManualAccount_Currency", resourceCulture);
            }
        }
        
        public static string ManualAccount_Date {
            get {
                return ResourceManager.GetString("ManualAccount_Date", resourceCulture);
            }
        }
        
        public static string ManualAccount_Endsaldo {
            get {
                return ResourceManager.GetString("ManualAccount_Endsaldo", resourceCulture);
            }
        }
        
        public static string ManualAccount_Iban {
            get {
                return ResourceManager.GetString("ManualAccount_Iban", resourceCulture);
            }
        }
        
        public static string ManualAccount_Info {
            get {
                return ResourceManager.GetString("ManualAccount_Info", resourceCulture);
            }
        }
        
        public static string ManualAccount_Konto {
            get {
                return ResourceManager.GetString("ManualAccount_Konto", resourceCulture);
            }
        }
        
        public static string ManualAccount_Payment {
            get {
                return ResourceManager.GetString("ManualAccount_Payment", resourceCulture);
            }
        }
        
        public static string ManualAccount_Print_Document_Title {
            get {
                return ResourceManager.GetString("ManualAccount_Print_Document_Title", resourceCulture);
            }
        }
        
        public static string ManualAccount_ReceiptOfPayment {
            get {
                return ResourceManager.GetString("ManualAccount_ReceiptOfPayment", resourceCulture);
            }
        }
        
        public static string ManualAccount_Startsaldo {
            get {
                return ResourceManager.GetString("ManualAccount_Startsaldo", resourceCulture);
            }
        }
        
        public static string ManualAccount_SubCategory {
            get {
                return ResourceManager.GetString("ManualAccount_SubCategory", resourceCulture);
            }
        }
        
        public static string ManualAccountEntryMatch_AliasCaption {
            get {
                return ResourceManager.GetString("ManualAccountEntryMatch_AliasCaption", resourceCulture);
            }
        }
        
        public static string ManualAccountEntryMatch_BuTextCaption {
            get {
                return ResourceManager.GetString("ManualAccountEntryMatch_BuTextCaption", resourceCulture);
            }
        }
        
        public static string ManualAccountEntryMatch_CloseAmountMismatch {
            get {
                return ResourceManager.GetString("ManualAccountEntryMatch_CloseAmountMismatch", resourceCulture);
            }
        }
        
        public static string ManualAccountEntryMatch_CreateAmountMismatch {
            get {
                return ResourceManager.GetString("ManualAccountEntryMatch_CreateAmountMismatch", resourceCulture);
            }
        }
        
        public static string ManualAccountEntryMatch_InfoCaption {
            get {
                return ResourceManager.GetString("ManualAccountEntryMatch_InfoCaption", resourceCulture);
            }
        }
        
        public static string ManualAccountEntryMatch_KategorieCaption {
            get {
                return ResourceManager.GetString("ManualAccountEntryMatch_KategorieCaption", resourceCulture);
            }
        }
        
        public static string ManualAccountEntryMatch_MatchCaption {
            get {
                return ResourceManager.GetString("ManualAccountEntryMatch_MatchCaption", resourceCulture);
            }
        }
        
        public static string ManualAccountEntryMatch_StillToMatch {
            get {
                return ResourceManager.GetString("ManualAccountEntryMatch_StillToMatch", resourceCulture);
            }
        }
        
        public static string ManualAccountEntryMatch_TitleCaption {
            get {
                return ResourceManager.GetString("ManualAccountEntryMatch_TitleCaption", resourceCulture);
            }
        }
        
        public static string Mass_Change_BTN_CHANGE {
            get {
                return ResourceManager.GetString("Mass_Change_BTN_CHANGE", resourceCulture);
            }
        }
        
        public static string Mass_Change_BTN_MASS_CHANGE {
            get {
                return ResourceManager.GetString("Mass_Change_BTN_MASS_CHANGE", resourceCulture);
            }
        }
        
        public static string Mass_Change_Category_TITLE {
            get {
                return ResourceManager.GetString("Mass_Change_Category_TITLE", resourceCulture);
            }
        }
        
        public static string Mass_Change_CHANGE {
            get {
                return ResourceManager.GetString("Mass_Change_CHANGE", resourceCulture);
            }
        }
        
        public static string Mass_Change_SAVE {
            get {
                return ResourceManager.GetString("Mass_Change_SAVE", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_ACCOUNT {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_ACCOUNT", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_ADDIEREN {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_ADDIEREN", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_ALL {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_ALL", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_BANK {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_BANK", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CB_ITEM_0 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CB_ITEM_0", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CB_ITEM_1 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CB_ITEM_1", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CB_ITEM_10 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CB_ITEM_10", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CB_ITEM_2 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CB_ITEM_2", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CB_ITEM_3 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CB_ITEM_3", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CB_ITEM_4 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CB_ITEM_4", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CB_ITEM_5 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CB_ITEM_5", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CB_ITEM_6 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CB_ITEM_6", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CB_ITEM_7 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CB_ITEM_7", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CB_ITEM_8 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CB_ITEM_8", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CB_ITEM_9 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CB_ITEM_9", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_CHANGE_PERCENTAGE {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_CHANGE_PERCENTAGE", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_DUE_DATE {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_DUE_DATE", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_END_DATE {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_END_DATE", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_GET_DATA {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_GET_DATA", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_HEADER_1 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_HEADER_1", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_HEADER_2 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_HEADER_2", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_LAST_TIME {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_LAST_TIME", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_NEW {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_NEW", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_NEW_GROUP {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_NEW_GROUP", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_OLD {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_OLD", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_ONE_TIME {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_ONE_TIME", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_ORDERGROUP {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_ORDERGROUP", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_REPEAT {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_REPEAT", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_SUBSTITUTE {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_SUBSTITUTE", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_TITLE {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_TITLE", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_TURNUS {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_TURNUS", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_TXT_CHANGE {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_TXT_CHANGE", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_ZWECK_1 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_ZWECK_1", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_ZWECK_2 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_ZWECK_2", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_ZWECK_3 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_ZWECK_3", resourceCulture);
            }
        }
        
        public static string MassChangePaymentOrders_ZWECK_4 {
            get {
                return ResourceManager.GetString("MassChangePaymentOrders_ZWECK_4", resourceCulture);
            }
        }
        
        public static string MassDelete_AUFTRAGGEBERKONTEN {
            get {
                return ResourceManager.GetString("MassDelete_AUFTRAGGEBERKONTEN", resourceCulture);
            }
        }
        
        public static string MassDelete_AZV_HISTORIE {
            get {
                return ResourceManager.GetString("MassDelete_AZV_HISTORIE", resourceCulture);
            }
        }
        
        public static string MassDelete_DATENSICHERUNGEN {
            get {
                return ResourceManager.GetString("MassDelete_DATENSICHERUNGEN", resourceCulture);
            }
        }
        
        public static string MassDelete_DATUM {
            get {
                return ResourceManager.GetString("MassDelete_DATUM", resourceCulture);
            }
        }
        
        public static string MassDelete_HISTORIE {
            get {
                return ResourceManager.GetString("MassDelete_HISTORIE", resourceCulture);
            }
        }
        
        public static string MassDelete_KONTEN_AUFTRAGGEBER {
            get {
                return ResourceManager.GetString("MassDelete_KONTEN_AUFTRAGGEBER", resourceCulture);
            }
        }
        
        public static string MassDelete_UMSAETZE {
            get {
                return ResourceManager.GetString("MassDelete_UMSAETZE", resourceCulture);
            }
        }
        
        public static string MassDelete_ZAHLUNGSEMPFAENGER {
            get {
                return ResourceManager.GetString("MassDelete_ZAHLUNGSEMPFAENGER", resourceCulture);
            }
        }
        
        public static string MassOrders_AB {
            get {
                return ResourceManager.GetString("MassOrders_AB", resourceCulture);
            }
        }
        
        public static string MassOrders_BEENDEN {
            get {
                return ResourceManager.GetString("MassOrders_BEENDEN", resourceCulture);
            }
        }
        
        public static string MassOrders_COL_GRUPPE {
            get {
                return ResourceManager.GetString("MassOrders_COL_GRUPPE", resourceCulture);
            }
        }
        
        public static string MassOrders_COL_ID {
            get {
                return ResourceManager.GetString("MassOrders_COL_ID", resourceCulture);
            }
        }
        
        public static string MassOrders_COL_NAME {
            get {
                return ResourceManager.GetString("MassOrders_COL_NAME", resourceCulture);
            }
        }
        
        public static string MassOrders_COL_ZUSATZ {
            get {
                return ResourceManager.GetString("MassOrders_COL_ZUSATZ", resourceCulture);
            }
        }
        
        public static string MassOrders_OK {
            get {
                return ResourceManager.GetString("MassOrders_OK", resourceCulture);
            }
        }
        
        public static string MassOrders_SHOW {
            get {
                return ResourceManager.GetString("MassOrders_SHOW", resourceCulture);
            }
        }
        
        public static string MassOrders_SORT {
            get {
                return ResourceManager.GetString("MassOrders_SORT", resourceCulture);
            }
        }
        
        public static string MassOrders_TABLE_HEADINGS {
            get {
                return ResourceManager.GetString("MassOrders_TABLE_HEADINGS", resourceCulture);
            }
        }
        
        public static string MassOrders_TITLE_LAST {
            get {
                return ResourceManager.GetString("MassOrders_TITLE_LAST", resourceCulture);
            }
        }
        
        public static string MassOrders_TITLE_UEB {
            get {
                return ResourceManager.GetString("MassOrders_TITLE_UEB", resourceCulture);
            }
        }
        
        public static string MassSelection_Accountlist_CategoryOnly {
            get {
                return ResourceManager.GetString("MassSelection_Accountlist_CategoryOnly", resourceCulture);
            }
        }
    }
}
