namespace ProfiCash.Common.Resources {
    public partial class Captions {
        public static string RemPay_Print_Document_Title {
            get {
                return ResourceManager.GetString("RemPay_Print_Document_Title", resourceCulture);
            }
        }
        public static string RemPay_Wiz_Descr_Acc {
            get {
                return ResourceManager.GetString("RemPay_Wiz_Descr_Acc", resourceCulture);
            }
        }
        public static string RemPay_Wiz_Descr_Cust {
            get {
                return ResourceManager.GetString("RemPay_Wiz_Descr_Cust", resourceCulture);
            }
        }
        public static string RemPay_Wiz_Descr_Pos {
            get {
                return ResourceManager.GetString("RemPay_Wiz_Descr_Pos", resourceCulture);
            }
        }
        public static string RemPay_Wiz_Title {
            get {
                return ResourceManager.GetString("RemPay_Wiz_Title", resourceCulture);
            }
        }
        public static string RemPay_Wiz_Title_Acc {
            get {
                return ResourceManager.GetString("RemPay_Wiz_Title_Acc", resourceCulture);
            }
        }
        public static string RemPay_Wiz_Title_Cust {
            get {
                return ResourceManager.GetString("RemPay_Wiz_Title_Cust", resourceCulture);
            }
        }
        public static string RemPay_Wiz_Title_Pos {
            get {
                return ResourceManager.GetString("RemPay_Wiz_Title_Pos", resourceCulture);
            }
        }
        public static string RequestToPayEntriesCaption {
            get {
                return ResourceManager.GetString("RequestToPayEntriesCaption", resourceCulture);
            }
        }
        public static string RequestToPayTitleEditCaption {
            get {
                return ResourceManager.GetString("RequestToPayTitleEditCaption", resourceCulture);
            }
        }
        public static string RequestToPayTitleNewCaption {
            get {
                return ResourceManager.GetString("RequestToPayTitleNewCaption", resourceCulture);
            }
        }
        public static string RequestToPayTitleShowCaption {
            get {
                return ResourceManager.GetString("RequestToPayTitleShowCaption", resourceCulture);
            }
        }
        public static string ResetDefaults_Caption {
            get {
                return ResourceManager.GetString("ResetDefaults_Caption", resourceCulture);
            }
        }
        public static string ResetDefaults_Message {
            get {
                return ResourceManager.GetString("ResetDefaults_Message", resourceCulture);
            }
        }
        public static string RibbonBackstageMenuCaption {
            get {
                return ResourceManager.GetString("RibbonBackstageMenuCaption", resourceCulture);
            }
        }
        public static string RibbonBackstageTabItem_RecentCaption {
            get {
                return ResourceManager.GetString("RibbonBackstageTabItem_RecentCaption", resourceCulture);
            }
        }
        public static string RibbonButton_AppointedAndRecurringJobsCaption {
            get {
                return ResourceManager.GetString("RibbonButton_AppointedAndRecurringJobsCaption", resourceCulture);
            }
        }
        public static string RibbonButton_AssignmentCriteria {
            get {
                return ResourceManager.GetString("RibbonButton_AssignmentCriteria", resourceCulture);
            }
        }
        public static string RibbonButton_AzvOrderGroupsCaption {
            get {
                return ResourceManager.GetString("RibbonButton_AzvOrderGroupsCaption", resourceCulture);
            }
        }
        public static string RibbonButton_AzvPayeesCaption {
            get {
                return ResourceManager.GetString("RibbonButton_AzvPayeesCaption", resourceCulture);
            }
        }
        public static string RibbonButton_CalculatoryPaymentOrderCreate {
            get {
                return ResourceManager.GetString("RibbonButton_CalculatoryPaymentOrderCreate", resourceCulture);
            }
        }
        public static string RibbonButton_CalculatoryPaymentOrderEdit {
            get {
                return ResourceManager.GetString("RibbonButton_CalculatoryPaymentOrderEdit", resourceCulture);
            }
        }
        public static string RibbonButton_CashManagementParameter {
            get {
                return ResourceManager.GetString("RibbonButton_CashManagementParameter", resourceCulture);
            }
        }
        public static string RibbonButton_CheckSubmission {
            get {
                return ResourceManager.GetString("RibbonButton_CheckSubmission", resourceCulture);
            }
        }
        public static string RibbonButton_CloseCaption {
            get {
                return ResourceManager.GetString("RibbonButton_CloseCaption", resourceCulture);
            }
        }
        public static string RibbonButton_CollectiveInvoiceCaption {
            get {
                return ResourceManager.GetString("RibbonButton_CollectiveInvoiceCaption", resourceCulture);
            }
        }
        public static string RibbonButton_CompanyManagement {
            get {
                return ResourceManager.GetString("RibbonButton_CompanyManagement", resourceCulture);
            }
        }
        public static string RibbonButton_ContactSupportCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ContactSupportCaption", resourceCulture);
            }
        }
        public static string RibbonButton_CreateInternationalOrderCaption {
            get {
                return ResourceManager.GetString("RibbonButton_CreateInternationalOrderCaption", resourceCulture);
            }
        }
        public static string RibbonButton_CreateOrderCaption {
            get {
                return ResourceManager.GetString("RibbonButton_CreateOrderCaption", resourceCulture);
            }
        }
        public static string RibbonButton_CreditorIdentifierMaintenance {
            get {
                return ResourceManager.GetString("RibbonButton_CreditorIdentifierMaintenance", resourceCulture);
            }
        }
        public static string RibbonButton_DepotinformationCaption {
            get {
                return ResourceManager.GetString("RibbonButton_DepotinformationCaption", resourceCulture);
            }
        }
        public static string RibbonButton_DtazvFileCancel {
            get {
                return ResourceManager.GetString("RibbonButton_DtazvFileCancel", resourceCulture);
            }
        }
        public static string RibbonButton_DtazvFileCancel_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_DtazvFileCancel_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_DtazvFileCreate {
            get {
                return ResourceManager.GetString("RibbonButton_DtazvFileCreate", resourceCulture);
            }
        }
        public static string RibbonButton_DtazvFileCreate_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_DtazvFileCreate_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_DtazvFileDelete {
            get {
                return ResourceManager.GetString("RibbonButton_DtazvFileDelete", resourceCulture);
            }
        }
        public static string RibbonButton_DtazvFileDelete_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_DtazvFileDelete_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_DtazvFileRepeat {
            get {
                return ResourceManager.GetString("RibbonButton_DtazvFileRepeat", resourceCulture);
            }
        }
        public static string RibbonButton_DtazvFileRepeat_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_DtazvFileRepeat_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_EbicsBpdManagement {
            get {
                return ResourceManager.GetString("RibbonButton_EbicsBpdManagement", resourceCulture);
            }
        }
        public static string RibbonButton_EbicsKeyManagement {
            get {
                return ResourceManager.GetString("RibbonButton_EbicsKeyManagement", resourceCulture);
            }
        }
        public static string RibbonButton_EditApplicantAccounts_Caption {
            get {
                return ResourceManager.GetString("RibbonButton_EditApplicantAccounts_Caption", resourceCulture);
            }
        }
        public static string RibbonButton_EditBanksCaption {
            get {
                return ResourceManager.GetString("RibbonButton_EditBanksCaption", resourceCulture);
            }
        }
        public static string RibbonButton_EditCategoryCaption {
            get {
                return ResourceManager.GetString("RibbonButton_EditCategoryCaption", resourceCulture);
            }
        }
        public static string RibbonButton_EditCountryCaption {
            get {
                return ResourceManager.GetString("RibbonButton_EditCountryCaption", resourceCulture);
            }
        }
        public static string RibbonButton_EditCurrenciesCaption {
            get {
                return ResourceManager.GetString("RibbonButton_EditCurrenciesCaption", resourceCulture);
            }
        }
        public static string RibbonButton_EditEndToEndCaption {
            get {
                return ResourceManager.GetString("RibbonButton_EditEndToEndCaption", resourceCulture);
            }
        }
        public static string RibbonButton_EditExchangeRateCaption {
            get {
                return ResourceManager.GetString("RibbonButton_EditExchangeRateCaption", resourceCulture);
            }
        }
        public static string RibbonButton_EditInternationalOrderCaption {
            get {
                return ResourceManager.GetString("RibbonButton_EditInternationalOrderCaption", resourceCulture);
            }
        }
        public static string RibbonButton_EditNotesCaption {
            get {
                return ResourceManager.GetString("RibbonButton_EditNotesCaption", resourceCulture);
            }
        }
        public static string RibbonButton_EditOrdersCaption {
            get {
                return ResourceManager.GetString("RibbonButton_EditOrdersCaption", resourceCulture);
            }
        }
        public static string RibbonButton_EditPurposeCaption {
            get {
                return ResourceManager.GetString("RibbonButton_EditPurposeCaption", resourceCulture);
            }
        }
        public static string RibbonButton_EndToEndReferencesCaption {
            get {
                return ResourceManager.GetString("RibbonButton_EndToEndReferencesCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ExportBankboyFile {
            get {
                return ResourceManager.GetString("RibbonButton_ExportBankboyFile", resourceCulture);
            }
        }
        public static string RibbonButton_ExportBanks {
            get {
                return ResourceManager.GetString("RibbonButton_ExportBanks", resourceCulture);
            }
        }
        public static string RibbonButton_ExportCalculatoryJobs {
            get {
                return ResourceManager.GetString("RibbonButton_ExportCalculatoryJobs", resourceCulture);
            }
        }
        public static string RibbonButton_ExportCamtFile {
            get {
                return ResourceManager.GetString("RibbonButton_ExportCamtFile", resourceCulture);
            }
        }
        public static string RibbonButton_ExportDbaseFile {
            get {
                return ResourceManager.GetString("RibbonButton_ExportDbaseFile", resourceCulture);
            }
        }
        public static string RibbonButton_ExportEurodataFile {
            get {
                return ResourceManager.GetString("RibbonButton_ExportEurodataFile", resourceCulture);
            }
        }
        public static string RibbonButton_ExportHistory {
            get {
                return ResourceManager.GetString("RibbonButton_ExportHistory", resourceCulture);
            }
        }
        public static string RibbonButton_ExportJobs {
            get {
                return ResourceManager.GetString("RibbonButton_ExportJobs", resourceCulture);
            }
        }
        public static string RibbonButton_ExportMt940File {
            get {
                return ResourceManager.GetString("RibbonButton_ExportMt940File", resourceCulture);
            }
        }
        public static string RibbonButton_ExportPayeePayer {
            get {
                return ResourceManager.GetString("RibbonButton_ExportPayeePayer", resourceCulture);
            }
        }
        public static string RibbonButton_ExportSapFile {
            get {
                return ResourceManager.GetString("RibbonButton_ExportSapFile", resourceCulture);
            }
        }
        public static string RibbonButton_ExportSwissphoneFile {
            get {
                return ResourceManager.GetString("RibbonButton_ExportSwissphoneFile", resourceCulture);
            }
        }
        public static string RibbonButton_ExportTransactionVolumeAndBalance {
            get {
                return ResourceManager.GetString("RibbonButton_ExportTransactionVolumeAndBalance", resourceCulture);
            }
        }
        public static string RibbonButton_ExportWilkenFile {
            get {
                return ResourceManager.GetString("RibbonButton_ExportWilkenFile", resourceCulture);
            }
        }
        public static string RibbonButton_ExternalDtazvFileImport {
            get {
                return ResourceManager.GetString("RibbonButton_ExternalDtazvFileImport", resourceCulture);
            }
        }
        public static string RibbonButton_ExternalDtazvFileShow {
            get {
                return ResourceManager.GetString("RibbonButton_ExternalDtazvFileShow", resourceCulture);
            }
        }
        public static string RibbonButton_GetFinanceGroupData {
            get {
                return ResourceManager.GetString("RibbonButton_GetFinanceGroupData", resourceCulture);
            }
        }
        public static string RibbonButton_HbciAdministrationCaption {
            get {
                return ResourceManager.GetString("RibbonButton_HbciAdministrationCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ImportBanks {
            get {
                return ResourceManager.GetString("RibbonButton_ImportBanks", resourceCulture);
            }
        }
        public static string RibbonButton_ImportCalculatoryJobs {
            get {
                return ResourceManager.GetString("RibbonButton_ImportCalculatoryJobs", resourceCulture);
            }
        }
        public static string RibbonButton_ImportCamtSwift {
            get {
                return ResourceManager.GetString("RibbonButton_ImportCamtSwift", resourceCulture);
            }
        }
        public static string RibbonButton_ImportExportDescriptions {
            get {
                return ResourceManager.GetString("RibbonButton_ImportExportDescriptions", resourceCulture);
            }
        }
        public static string RibbonButton_ImportJobs {
            get {
                return ResourceManager.GetString("RibbonButton_ImportJobs", resourceCulture);
            }
        }
        public static string RibbonButton_ImportPayeePayer {
            get {
                return ResourceManager.GetString("RibbonButton_ImportPayeePayer", resourceCulture);
            }
        }
        public static string RibbonButton_ImportSepaJobsFromDtaFile {
            get {
                return ResourceManager.GetString("RibbonButton_ImportSepaJobsFromDtaFile", resourceCulture);
            }
        }
        public static string RibbonButton_ImportSepaXmlFile {
            get {
                return ResourceManager.GetString("RibbonButton_ImportSepaXmlFile", resourceCulture);
            }
        }
        public static string RibbonButton_InternationalRegistrationData {
            get {
                return ResourceManager.GetString("RibbonButton_InternationalRegistrationData", resourceCulture);
            }
        }
        public static string RibbonButton_InternationalRegistrationFileCreate {
            get {
                return ResourceManager.GetString("RibbonButton_InternationalRegistrationFileCreate", resourceCulture);
            }
        }
        public static string RibbonButton_InternationalRegistrationPortalOpen {
            get {
                return ResourceManager.GetString("RibbonButton_InternationalRegistrationPortalOpen", resourceCulture);
            }
        }
        public static string RibbonButton_InternetOptions {
            get {
                return ResourceManager.GetString("RibbonButton_InternetOptions", resourceCulture);
            }
        }
        public static string RibbonButton_IZV_MassOrdersCaption {
            get {
                return ResourceManager.GetString("RibbonButton_IZV_MassOrdersCaption", resourceCulture);
            }
        }
        public static string RibbonButton_JobExecutionCaption {
            get {
                return ResourceManager.GetString("RibbonButton_JobExecutionCaption", resourceCulture);
            }
        }
        public static string RibbonButton_LogoutCaption {
            get {
                return ResourceManager.GetString("RibbonButton_LogoutCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ManageRejectableDebits {
            get {
                return ResourceManager.GetString("RibbonButton_ManageRejectableDebits", resourceCulture);
            }
        }
        public static string RibbonButton_Mandates {
            get {
                return ResourceManager.GetString("RibbonButton_Mandates", resourceCulture);
            }
        }
        public static string RibbonButton_MandatesCaption {
            get {
                return ResourceManager.GetString("RibbonButton_MandatesCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ManualAccountEntry {
            get {
                return ResourceManager.GetString("RibbonButton_ManualAccountEntry", resourceCulture);
            }
        }
        public static string RibbonButton_MassCategories_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_MassCategories_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_MassCategoriesCaption {
            get {
                return ResourceManager.GetString("RibbonButton_MassCategoriesCaption", resourceCulture);
            }
        }
        public static string RibbonButton_MassDelete {
            get {
                return ResourceManager.GetString("RibbonButton_MassDelete", resourceCulture);
            }
        }
        public static string RibbonButton_MassIbanBicUpdateCaption {
            get {
                return ResourceManager.GetString("RibbonButton_MassIbanBicUpdateCaption", resourceCulture);
            }
        }
        public static string RibbonButton_MassOrders_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_MassOrders_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_MassOrdersCaption {
            get {
                return ResourceManager.GetString("RibbonButton_MassOrdersCaption", resourceCulture);
            }
        }
        public static string RibbonButton_MassTransactionVolumeCategorization {
            get {
                return ResourceManager.GetString("RibbonButton_MassTransactionVolumeCategorization", resourceCulture);
            }
        }
        public static string RibbonButton_NewCaption {
            get {
                return ResourceManager.GetString("RibbonButton_NewCaption", resourceCulture);
            }
        }
        public static string RibbonButton_OpenCaption {
            get {
                return ResourceManager.GetString("RibbonButton_OpenCaption", resourceCulture);
            }
        }
        public static string RibbonButton_OrderGroupsCaption {
            get {
                return ResourceManager.GetString("RibbonButton_OrderGroupsCaption", resourceCulture);
            }
        }
        public static string RibbonButton_PayeesPayerCaption {
            get {
                return ResourceManager.GetString("RibbonButton_PayeesPayerCaption", resourceCulture);
            }
        }
        public static string RibbonButton_PaymentRequestCaption {
            get {
                return ResourceManager.GetString("RibbonButton_PaymentRequestCaption", resourceCulture);
            }
        }
        public static string RibbonButton_PrepaidHandy {
            get {
                return ResourceManager.GetString("RibbonButton_PrepaidHandy", resourceCulture);
            }
        }
        public static string RibbonButton_PrinterSettingsCaption {
            get {
                return ResourceManager.GetString("RibbonButton_PrinterSettingsCaption", resourceCulture);
            }
        }
        public static string RibbonButton_QuitCaption {
            get {
                return ResourceManager.GetString("RibbonButton_QuitCaption", resourceCulture);
            }
        }
        public static string RibbonButton_RebookingAdviceCaption {
            get {
                return ResourceManager.GetString("RibbonButton_RebookingAdviceCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ReleaseFileEbicsVEU {
            get {
                return ResourceManager.GetString("RibbonButton_ReleaseFileEbicsVEU", resourceCulture);
            }
        }
        public static string RibbonButton_ReleaseFileHbciZV {
            get {
                return ResourceManager.GetString("RibbonButton_ReleaseFileHbciZV", resourceCulture);
            }
        }
        public static string RibbonButton_RemoteAccess {
            get {
                return ResourceManager.GetString("RibbonButton_RemoteAccess", resourceCulture);
            }
        }
        public static string RibbonButton_ResetDefaults {
            get {
                return ResourceManager.GetString("RibbonButton_ResetDefaults", resourceCulture);
            }
        }
        public static string RibbonButton_SaveCaption {
            get {
                return ResourceManager.GetString("RibbonButton_SaveCaption", resourceCulture);
            }
        }
        public static string RibbonButton_SaveWithRefreshCaption {
            get {
                return ResourceManager.GetString("RibbonButton_SaveWithRefreshCaption", resourceCulture);
            }
        }
        public static string RibbonButton_SearchCaption {
            get {
                return ResourceManager.GetString("RibbonButton_SearchCaption", resourceCulture);
            }
        }
        public static string RibbonButton_SEPA_XML_DATEI_ERSTELLEN {
            get {
                return ResourceManager.GetString("RibbonButton_SEPA_XML_DATEI_ERSTELLEN", resourceCulture);
            }
        }
        public static string RibbonButton_SEPA_XML_DATEI_ERSTELLEN_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_SEPA_XML_DATEI_ERSTELLEN_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_SEPA_XML_LOESCHEN {
            get {
                return ResourceManager.GetString("RibbonButton_SEPA_XML_LOESCHEN", resourceCulture);
            }
        }
        public static string RibbonButton_SEPA_XML_LOESCHEN_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_SEPA_XML_LOESCHEN_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_SEPA_XML_STORNIEREN {
            get {
                return ResourceManager.GetString("RibbonButton_SEPA_XML_STORNIEREN", resourceCulture);
            }
        }
        public static string RibbonButton_SEPA_XML_STORNIEREN_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_SEPA_XML_STORNIEREN_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_SEPA_XML_WIEDERHOLEN {
            get {
                return ResourceManager.GetString("RibbonButton_SEPA_XML_WIEDERHOLEN", resourceCulture);
            }
        }
        public static string RibbonButton_SEPA_XML_WIEDERHOLEN_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_SEPA_XML_WIEDERHOLEN_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ShowAccountBalancesCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ShowAccountBalancesCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ShowAccountPreviewCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ShowAccountPreviewCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ShowAndEditOrdersCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ShowAndEditOrdersCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ShowDueInternationalOrdersCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ShowDueInternationalOrdersCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ShowDueOrdersCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ShowDueOrdersCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ShowElectronicBankStatementsCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ShowElectronicBankStatementsCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ShowIncomingRequestToPay {
            get {
                return ResourceManager.GetString("RibbonButton_ShowIncomingRequestToPay", resourceCulture);
            }
        }
        public static string RibbonButton_ShowInternationalOrderHistoryCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ShowInternationalOrderHistoryCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ShowOrderHistoryCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ShowOrderHistoryCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ShowRequestToPayOrders {
            get {
                return ResourceManager.GetString("RibbonButton_ShowRequestToPayOrders", resourceCulture);
            }
        }
        public static string RibbonButton_ShowRequestToPayOrdersHistory {
            get {
                return ResourceManager.GetString("RibbonButton_ShowRequestToPayOrdersHistory", resourceCulture);
            }
        }
        public static string RibbonButton_ShowRequestToPayOrdersStatus {
            get {
                return ResourceManager.GetString("RibbonButton_ShowRequestToPayOrdersStatus", resourceCulture);
            }
        }
        public static string RibbonButton_ShowRequestToPayRequestOrdersStatus {
            get {
                return ResourceManager.GetString("RibbonButton_ShowRequestToPayRequestOrdersStatus", resourceCulture);
            }
        }
        public static string RibbonButton_ShowReservationItemsCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ShowReservationItemsCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ShowTransactionsAllAccountsCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ShowTransactionsAllAccountsCaption", resourceCulture);
            }
        }
        public static string RibbonButton_ShowTransactionsCaption {
            get {
                return ResourceManager.GetString("RibbonButton_ShowTransactionsCaption", resourceCulture);
            }
        }
        public static string RibbonButton_SignJob_Ebics {
            get {
                return ResourceManager.GetString("RibbonButton_SignJob_Ebics", resourceCulture);
            }
        }
        public static string RibbonButton_SignJob_Ebics_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_SignJob_Ebics_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_SignJob_Hbci {
            get {
                return ResourceManager.GetString("RibbonButton_SignJob_Hbci", resourceCulture);
            }
        }
        public static string RibbonButton_SignJob_Hbci_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_SignJob_Hbci_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_SwitchCompany {
            get {
                return ResourceManager.GetString("RibbonButton_SwitchCompany", resourceCulture);
            }
        }
        public static string RibbonButton_TaxesAccountingCaption {
            get {
                return ResourceManager.GetString("RibbonButton_TaxesAccountingCaption", resourceCulture);
            }
        }
        public static string RibbonButton_TransactionsSumPerCategory {
            get {
                return ResourceManager.GetString("RibbonButton_TransactionsSumPerCategory", resourceCulture);
            }
        }
        public static string RibbonButton_TransactionsSumPerCategory_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_TransactionsSumPerCategory_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_TransactionsSumPerDay {
            get {
                return ResourceManager.GetString("RibbonButton_TransactionsSumPerDay", resourceCulture);
            }
        }
        public static string RibbonButton_TransactionsSumPerDay_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_TransactionsSumPerDay_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_TransactionSumReportsAsList {
            get {
                return ResourceManager.GetString("RibbonButton_TransactionSumReportsAsList", resourceCulture);
            }
        }
        public static string RibbonButton_TransactionSumReportsAsList_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_TransactionSumReportsAsList_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonButton_TransactionSumReportsAsStatementList {
            get {
                return ResourceManager.GetString("RibbonButton_TransactionSumReportsAsStatementList", resourceCulture);
            }
        }
        public static string RibbonButton_TransactionSumReportsAsStatementList_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonButton_TransactionSumReportsAsStatementList_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonCategory_DashboardCaption {
            get {
                return ResourceManager.GetString("RibbonCategory_DashboardCaption", resourceCulture);
            }
        }
        public static string RibbonCategory_DefaultCaption {
            get {
                return ResourceManager.GetString("RibbonCategory_DefaultCaption", resourceCulture);
            }
        }
        public static string RibbonCategory_PaymentOrdersCaption {
            get {
                return ResourceManager.GetString("RibbonCategory_PaymentOrdersCaption", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_GetRequestToPayRequests {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_GetRequestToPayRequests", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_GetRequestToPayRequests_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_GetRequestToPayRequests_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_GetRequestToPayStatus {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_GetRequestToPayStatus", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_GetRequestToPayStatus_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_GetRequestToPayStatus_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_GetRequestToPayStatusExt {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_GetRequestToPayStatusExt", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_GetRequestToPayStatusExt_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_GetRequestToPayStatusExt_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_GetTransactions {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_GetTransactions", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_GetTransactions_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_GetTransactions_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_SendDtazvFile {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendDtazvFile", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_SendDtazvFile_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendDtazvFile_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_SendForeignOrder {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendForeignOrder", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_SendForeignOrder_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendForeignOrder_FavoriteCaption", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_SendOrder {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendOrder", resourceCulture);
            }
        }
        public static string RibbonGalleryItem_CreateEbicsJob_SendOrder_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendOrder_FavoriteCaption", resourceCulture);
            }
        }
    }
}
