namespace ProfiCash.Common.Resources {
    public partial class Captions {
        
        public static string RibbonGalleryItem_CreateEbicsJob_SendReceiveFile {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendReceiveFile", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateEbicsJob_SendReceiveFile_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendReceiveFile_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateEbicsJob_SendRequestToPay {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendRequestToPay", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateEbicsJob_SendRequestToPay_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendRequestToPay_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateEbicsJob_SendRequestToPaySepaXml {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendRequestToPaySepaXml", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateEbicsJob_SendRequestToPaySepaXml_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendRequestToPaySepaXml_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateEbicsJob_SendSepaXmlFile {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendSepaXmlFile", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateEbicsJob_SendSepaXmlFile_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_SendSepaXmlFile_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateEbicsJob_VOP_StatusReportCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateEbicsJob_VOP_StatusReportCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_GetBankStatements {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_GetBankStatements", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_GetBankStatements_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_GetBankStatements_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_GetExchangeRates {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_GetExchangeRates", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_GetExchangeRates_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_GetExchangeRates_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_GetFinanceGroupData {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_GetFinanceGroupData", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_GetFinanceGroupData_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_GetFinanceGroupData_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_GetStatusProtocol {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_GetStatusProtocol", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_GetStatusProtocol_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_GetStatusProtocol_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_GetTransactions {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_GetTransactions", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_GetTransactions_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_GetTransactions_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_SendDtazvFile {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_SendDtazvFile", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_SendDtazvFile_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_SendDtazvFile_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_SendForeignOrder {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_SendForeignOrder", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_SendForeignOrder_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_SendForeignOrder_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_SendOrder {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_SendOrder", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_SendOrder_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_SendOrder_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_SendSepaXmlFile {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_SendSepaXmlFile", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItem_CreateHbciJob_SendSepaXmlFile_FavoriteCaption {
            get {
                return ResourceManager.GetString("RibbonGalleryItem_CreateHbciJob_SendSepaXmlFile_FavoriteCaption", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItemGroup_CreateEbicsExternalFileJob {
            get {
                return ResourceManager.GetString("RibbonGalleryItemGroup_CreateEbicsExternalFileJob", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItemGroup_CreateEbicsJob {
            get {
                return ResourceManager.GetString("RibbonGalleryItemGroup_CreateEbicsJob", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItemGroup_CreateHbciExternalFileJob {
            get {
                return ResourceManager.GetString("RibbonGalleryItemGroup_CreateHbciExternalFileJob", resourceCulture);
            }
        }
        
        public static string RibbonGalleryItemGroup_CreateHbciJob {
            get {
                return ResourceManager.GetString("RibbonGalleryItemGroup_CreateHbciJob", resourceCulture);
            }
        }
        
        public static string RibbonPage_AccountInfoCaption {
            get {
                return ResourceManager.GetString("RibbonPage_AccountInfoCaption", resourceCulture);
            }
        }
        
        public static string RibbonPage_DashboardCaption {
            get {
                return ResourceManager.GetString("RibbonPage_DashboardCaption", resourceCulture);
            }
        }
        
        public static string RibbonPage_DataTransferCaption {
            get {
                return ResourceManager.GetString("RibbonPage_DataTransferCaption", resourceCulture);
            }
        }
        
        public static string RibbonPage_InternationalPaymentOrderCaption {
            get {
                return ResourceManager.GetString("RibbonPage_InternationalPaymentOrderCaption", resourceCulture);
            }
        }
        
        public static string RibbonPage_OrderEntryCaption {
            get {
                return ResourceManager.GetString("RibbonPage_OrderEntryCaption", resourceCulture);
            }
        }
        
        public static string RibbonPage_PaymentOrderCaption {
            get {
                return ResourceManager.GetString("RibbonPage_PaymentOrderCaption", resourceCulture);
            }
        }
        
        public static string RibbonPage_ServiceCaption {
            get {
                return ResourceManager.GetString("RibbonPage_ServiceCaption", resourceCulture);
            }
        }
        
        public static string RibbonPage_SettingsCaption {
            get {
                return ResourceManager.GetString("RibbonPage_SettingsCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_AccountInfoCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_AccountInfoCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_ActionsCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_ActionsCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_ApplicantAccountCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_ApplicantAccountCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_BankAccessCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_BankAccessCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_BankServicesCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_BankServicesCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_CashManagementCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_CashManagementCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_DashboardCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_DashboardCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_DataTransferCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_DataTransferCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_DepotinformationCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_DepotinformationCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_DtazvFileCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_DtazvFileCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_ExtendedFunctionsCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_ExtendedFunctionsCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_ImportExportCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_ImportExportCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_InternationalMasterDataCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_InternationalMasterDataCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_InternationalPaymentOrdersCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_InternationalPaymentOrdersCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_JobsCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_JobsCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_ManageMassDataCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_ManageMassDataCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_MiscellaneousJobsCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_MiscellaneousJobsCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_MiscellaneousServicesCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_MiscellaneousServicesCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_MiscellaneousSettingsCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_MiscellaneousSettingsCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_PaymentOrderMasterData {
            get {
                return ResourceManager.GetString("RibbonPageGroup_PaymentOrderMasterData", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_PaymentOrdersCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_PaymentOrdersCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_ReleaseFileCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_ReleaseFileCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_RequestToPayCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_RequestToPayCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_RequestToPayForPayeeCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_RequestToPayForPayeeCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_RequestToPayForPayerCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_RequestToPayForPayerCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_SEPAFileCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_SEPAFileCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_StandardReportsCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_StandardReportsCaption", resourceCulture);
            }
        }
        
        public static string RibbonPageGroup_TestCaption {
            get {
                return ResourceManager.GetString("RibbonPageGroup_TestCaption", resourceCulture);
            }
        }
        
        public static string RibbonSplitButton_CreateJobCaption {
            get {
                return ResourceManager.GetString("RibbonSplitButton_CreateJobCaption", resourceCulture);
            }
        }
        
        public static string RibbonSplitButton_ExternalDtazvFileCaption {
            get {
                return ResourceManager.GetString("RibbonSplitButton_ExternalDtazvFileCaption", resourceCulture);
            }
        }
        
        public static string RibbonSubItem_AdditionalDataCaption {
            get {
                return ResourceManager.GetString("RibbonSubItem_AdditionalDataCaption", resourceCulture);
            }
        }
        
        public static string RibbonSubItem_CalculatoryPaymentOrdersCaption {
            get {
                return ResourceManager.GetString("RibbonSubItem_CalculatoryPaymentOrdersCaption", resourceCulture);
            }
        }
        
        public static string RibbonSubItem_ExecuteExportCaption {
            get {
                return ResourceManager.GetString("RibbonSubItem_ExecuteExportCaption", resourceCulture);
            }
        }
        
        public static string RibbonSubItem_ExecuteImportCaption {
            get {
                return ResourceManager.GetString("RibbonSubItem_ExecuteImportCaption", resourceCulture);
            }
        }
        
        public static string RibbonSubItem_InternationalRegistrationCaption {
            get {
                return ResourceManager.GetString("RibbonSubItem_InternationalRegistrationCaption", resourceCulture);
            }
        }
        
        public static string RibbonSubItem_MassChangesCaption {
            get {
                return ResourceManager.GetString("RibbonSubItem_MassChangesCaption", resourceCulture);
            }
        }
        
        public static string RibbonSubItem_PaymentOrderPresets {
            get {
                return ResourceManager.GetString("RibbonSubItem_PaymentOrderPresets", resourceCulture);
            }
        }
        
        public static string RibbonSubItem_ReleaseFileCaption {
            get {
                return ResourceManager.GetString("RibbonSubItem_ReleaseFileCaption", resourceCulture);
            }
        }
        
        public static string RibbonSubItem_SignJobCaption {
            get {
                return ResourceManager.GetString("RibbonSubItem_SignJobCaption", resourceCulture);
            }
        }
        
        public static string RibbonSubItem_TransactionSumReportsCaption {
            get {
                return ResourceManager.GetString("RibbonSubItem_TransactionSumReportsCaption", resourceCulture);
            }
        }
        
        public static string RibbonSubItem_TransactionSumsCaption {
            get {
                return ResourceManager.GetString("RibbonSubItem_TransactionSumsCaption", resourceCulture);
            }
        }
        
        public static string RTP_AAlias {
            get {
                return ResourceManager.GetString("RTP_AAlias", resourceCulture);
            }
        }
        
        public static string RTP_ABIC {
            get {
                return ResourceManager.GetString("RTP_ABIC", resourceCulture);
            }
        }
        
        public static string RTP_Ablaufdatum {
            get {
                return ResourceManager.GetString("RTP_Ablaufdatum", resourceCulture);
            }
        }
        
        public static string RTP_Abldat {
            get {
                return ResourceManager.GetString("RTP_Abldat", resourceCulture);
            }
        }
        
        public static string RTP_ABLZ {
            get {
                return ResourceManager.GetString("RTP_ABLZ", resourceCulture);
            }
        }
        
        public static string RTP_Aendbetr {
            get {
                return ResourceManager.GetString("RTP_Aendbetr", resourceCulture);
            }
        }
        
        public static string RTP_AendbetrCaption {
            get {
                return ResourceManager.GetString("RTP_AendbetrCaption", resourceCulture);
            }
        }
        
        public static string RTP_Aenddatum {
            get {
                return ResourceManager.GetString("RTP_Aenddatum", resourceCulture);
            }
        }
        
        public static string RTP_AenddatumCaption {
            get {
                return ResourceManager.GetString("RTP_AenddatumCaption", resourceCulture);
            }
        }
        
        public static string RTP_AIBAN {
            get {
                return ResourceManager.GetString("RTP_AIBAN", resourceCulture);
            }
        }
        
        public static string RTP_AKtoNr {
            get {
                return ResourceManager.GetString("RTP_AKtoNr", resourceCulture);
            }
        }
        
        public static string RTP_Anfbeleg {
            get {
                return ResourceManager.GetString("RTP_Anfbeleg", resourceCulture);
            }
        }
        
        public static string RTP_AnfbelegCaption {
            get {
                return ResourceManager.GetString("RTP_AnfbelegCaption", resourceCulture);
            }
        }
        
        public static string RTP_AntwortSenden {
            get {
                return ResourceManager.GetString("RTP_AntwortSenden", resourceCulture);
            }
        }
        
        public static string RTP_AuftragBearbeiten {
            get {
                return ResourceManager.GetString("RTP_AuftragBearbeiten", resourceCulture);
            }
        }
        
        public static string RTP_AuftragErfassen {
            get {
                return ResourceManager.GetString("RTP_AuftragErfassen", resourceCulture);
            }
        }
        
        public static string RTP_Auswahlen {
            get {
                return ResourceManager.GetString("RTP_Auswahlen", resourceCulture);
            }
        }
        
        public static string RTP_Belegname {
            get {
                return ResourceManager.GetString("RTP_Belegname", resourceCulture);
            }
        }
        
        public static string RTP_Belegpath {
            get {
                return ResourceManager.GetString("RTP_Belegpath", resourceCulture);
            }
        }
        
        public static string RTP_Betrag {
            get {
                return ResourceManager.GetString("RTP_Betrag", resourceCulture);
            }
        }
        
        public static string RTP_CannotOpenHistorische {
            get {
                return ResourceManager.GetString("RTP_CannotOpenHistorische", resourceCulture);
            }
        }
        
        public static string RTP_CrtDtTm {
            get {
                return ResourceManager.GetString("RTP_CrtDtTm", resourceCulture);
            }
        }
        
        public static string RTP_E2e_ref {
            get {
                return ResourceManager.GetString("RTP_E2e_ref", resourceCulture);
            }
        }
        
        public static string RTP_EditGridHeader {
            get {
                return ResourceManager.GetString("RTP_EditGridHeader", resourceCulture);
            }
        }
        
        public static string RTP_ErstDatum {
            get {
                return ResourceManager.GetString("RTP_ErstDatum", resourceCulture);
            }
        }
        
        public static string RTP_FaelligDisabled {
            get {
                return ResourceManager.GetString("RTP_FaelligDisabled", resourceCulture);
            }
        }
        
        public static string RTP_HasTurnover {
            get {
                return ResourceManager.GetString("RTP_HasTurnover", resourceCulture);
            }
        }
        
        public static string RTP_HistoricalGridHeader {
            get {
                return ResourceManager.GetString("RTP_HistoricalGridHeader", resourceCulture);
            }
        }
        
        public static string RTP_Ident {
            get {
                return ResourceManager.GetString("RTP_Ident", resourceCulture);
            }
        }
        
        public static string RTP_JobNr {
            get {
                return ResourceManager.GetString("RTP_JobNr", resourceCulture);
            }
        }
        
        public static string RTP_LfdNr {
            get {
                return ResourceManager.GetString("RTP_LfdNr", resourceCulture);
            }
        }
        
        public static string RTP_OrderId {
            get {
                return ResourceManager.GetString("RTP_OrderId", resourceCulture);
            }
        }
        
        public static string RTP_OrderNr {
            get {
                return ResourceManager.GetString("RTP_OrderNr", resourceCulture);
            }
        }
        
        public static string RTP_OriMsgId {
            get {
                return ResourceManager.GetString("RTP_OriMsgId", resourceCulture);
            }
        }
        
        public static string RTP_OriPmtInf {
            get {
                return ResourceManager.GetString("RTP_OriPmtInf", resourceCulture);
            }
        }
        
        public static string RTP_Print_Document_Title {
            get {
                return ResourceManager.GetString("RTP_Print_Document_Title", resourceCulture);
            }
        }
        
        public static string RTP_RcvDtTm {
            get {
                return ResourceManager.GetString("RTP_RcvDtTm", resourceCulture);
            }
        }
        
        public static string RTP_RechnungName {
            get {
                return ResourceManager.GetString("RTP_RechnungName", resourceCulture);
            }
        }
        
        public static string RTP_RechnungNameCaption {
            get {
                return ResourceManager.GetString("RTP_RechnungNameCaption", resourceCulture);
            }
        }
        
        public static string RTP_RequestStatusGridHeader {
            get {
                return ResourceManager.GetString("RTP_RequestStatusGridHeader", resourceCulture);
            }
        }
        
        public static string RTP_RspBetrag {
            get {
                return ResourceManager.GetString("RTP_RspBetrag", resourceCulture);
            }
        }
        
        public static string RTP_RspStatus {
            get {
                return ResourceManager.GetString("RTP_RspStatus", resourceCulture);
            }
        }
        
        public static string RTP_RspZahlDat {
            get {
                return ResourceManager.GetString("RTP_RspZahlDat", resourceCulture);
            }
        }
        
        public static string RTP_ShowHistorical {
            get {
                return ResourceManager.GetString("RTP_ShowHistorical", resourceCulture);
            }
        }
        
        public static string RTP_Status {
            get {
                return ResourceManager.GetString("RTP_Status", resourceCulture);
            }
        }
        
        public static string RTP_StatusGridHeader {
            get {
                return ResourceManager.GetString("RTP_StatusGridHeader", resourceCulture);
            }
        }
        
        public static string RTP_TTBrutto {
            get {
                return ResourceManager.GetString("RTP_TTBrutto", resourceCulture);
            }
        }
        
        public static string RTP_TurnoverNumber {
            get {
                return ResourceManager.GetString("RTP_TurnoverNumber", resourceCulture);
            }
        }
        
        public static string RTP_UmsatzAnzeigen {
            get {
                return ResourceManager.GetString("RTP_UmsatzAnzeigen", resourceCulture);
            }
        }
        
        public static string RTP_UpdateDatum {
            get {
                return ResourceManager.GetString("RTP_UpdateDatum", resourceCulture);
            }
        }
        
        public static string RTP_UpdateDatumFormatted {
            get {
                return ResourceManager.GetString("RTP_UpdateDatumFormatted", resourceCulture);
            }
        }
        
        public static string RTP_UpdateZeit {
            get {
                return ResourceManager.GetString("RTP_UpdateZeit", resourceCulture);
            }
        }
        
        public static string RTP_Verwendungszweck1 {
            get {
                return ResourceManager.GetString("RTP_Verwendungszweck1", resourceCulture);
            }
        }
        
        public static string RTP_WKZ {
            get {
                return ResourceManager.GetString("RTP_WKZ", resourceCulture);
            }
        }
        
        public static string RTP_Zahlart {
            get {
                return ResourceManager.GetString("RTP_Zahlart", resourceCulture);
            }
        }
        
        public static string RTP_ZahlArt_CRP {
            get {
                return ResourceManager.GetString("RTP_ZahlArt_CRP", resourceCulture);
            }
        }
        
        public static string RTP_ZahlArt_INST {
            get {
                return ResourceManager.GetString("RTP_ZahlArt_INST", resourceCulture);
            }
        }
        
        public static string RTP_ZahlArt_ITP {
            get {
                return ResourceManager.GetString("RTP_ZahlArt_ITP", resourceCulture);
            }
        }
        
        public static string RTP_ZahlArt_TRF {
            get {
                return ResourceManager.GetString("RTP_ZahlArt_TRF", resourceCulture);
            }
        }
        
        public static string RTP_ZahlartCB {
            get {
                return ResourceManager.GetString("RTP_ZahlartCB", resourceCulture);
            }
        }
        
        public static string RTP_ZahlArtNull {
            get {
                return ResourceManager.GetString("RTP_ZahlArtNull", resourceCulture);
            }
        }
        
        public static string RTP_Zahldat {
            get {
                return ResourceManager.GetString("RTP_Zahldat", resourceCulture);
            }
        }
        
        public static string RTP_Zahldatum {
            get {
                return ResourceManager.GetString("RTP_Zahldatum", resourceCulture);
            }
        }
        
        public static string RTP_ZahlPflAccessKey {
            get {
                return ResourceManager.GetString("RTP_ZahlPflAccessKey", resourceCulture);
            }
        }
        
        public static string RTP_Zahlungsempfaenger {
            get {
                return ResourceManager.GetString("RTP_Zahlungsempfaenger", resourceCulture);
            }
        }
        
        public static string RTP_ZAlias {
            get {
                return ResourceManager.GetString("RTP_ZAlias", resourceCulture);
            }
        }
        
        public static string RTP_ZBIC {
            get {
                return ResourceManager.GetString("RTP_ZBIC", resourceCulture);
            }
        }
        
        public static string RTP_ZBLZ {
            get {
                return ResourceManager.GetString("RTP_ZBLZ", resourceCulture);
            }
        }
        
        public static string RTP_ZIBAN {
            get {
                return ResourceManager.GetString("RTP_ZIBAN", resourceCulture);
            }
        }
        
        public static string RTP_ZKtoNr {
            get {
                return ResourceManager.GetString("RTP_ZKtoNr", resourceCulture);
            }
        }
        
        public static string RTP_ZName {
            get {
                return ResourceManager.GetString("RTP_ZName", resourceCulture);
            }
        }
        
        public static string RTP_ZOrgId {
            get {
                return ResourceManager.GetString("RTP_ZOrgId", resourceCulture);
            }
        }
        
        public static string RTP_Zweck1 {
            get {
                return ResourceManager.GetString("RTP_Zweck1", resourceCulture);
            }
        }
        
        public static string RTP_Zweck2 {
            get {
                return ResourceManager.GetString("RTP_Zweck2", resourceCulture);
            }
        }
        
        public static string RTP_Zweck3 {
            get {
                return ResourceManager.GetString("RTP_Zweck3", resourceCulture);
            }
        }
        
        public static string RTP_Zweck4 {
            get {
                return ResourceManager.GetString("RTP_Zweck4", resourceCulture);
            }
        }
        
        public static string RTPREQ_ABIC {
            get {
                return ResourceManager.GetString("RTPREQ_ABIC", resourceCulture);
            }
        }
        
        public static string RTPREQ_AIBAN {
            get {
                return ResourceManager.GetString("RTPREQ_AIBAN", resourceCulture);
            }
        }
        
        public static string RTPREQ_BelegName {
            get {
                return ResourceManager.GetString("RTPREQ_BelegName", resourceCulture);
            }
        }
        
        public static string RTPREQ_BelegPath {
            get {
                return ResourceManager.GetString("RTPREQ_BelegPath", resourceCulture);
            }
        }
        
        public static string RTPREQ_CrtDtTm {
            get {
                return ResourceManager.GetString("RTPREQ_CrtDtTm", resourceCulture);
            }
        }
        
        public static string RTPREQ_E2E_Ref {
            get {
                return ResourceManager.GetString("RTPREQ_E2E_Ref", resourceCulture);
            }
        }
        
        public static string RTPREQ_OriMsgId {
            get {
                return ResourceManager.GetString("RTPREQ_OriMsgId", resourceCulture);
            }
        }
        
        public static string RTPREQ_OriPmtInf {
            get {
                return ResourceManager.GetString("RTPREQ_OriPmtInf", resourceCulture);
            }
        }
        
        public static string RTPREQ_RcvDtTm {
            get {
                return ResourceManager.GetString("RTPREQ_RcvDtTm", resourceCulture);
            }
        }
        
        public static string RTPREQ_RspBetrag {
            get {
                return ResourceManager.GetString("RTPREQ_RspBetrag", resourceCulture);
            }
        }
        
        public static string RTPREQ_RspStatus {
            get {
                return ResourceManager.GetString("RTPREQ_RspStatus", resourceCulture);
            }
        }
        
        public static string RTPREQ_RspZahlDat {
            get {
                return ResourceManager.GetString("RTPREQ_RspZahlDat", resourceCulture);
            }
        }
        
        public static string RTPREQ_ZAlias {
            get {
                return ResourceManager.GetString("RTPREQ_ZAlias", resourceCulture);
            }
        }
        
        public static string RTPREQ_ZBIC {
            get {
                return ResourceManager.GetString("RTPREQ_ZBIC", resourceCulture);
            }
        }
        
        public static string RTPREQ_ZBLZ {
            get {
                return ResourceManager.GetString("RTPREQ_ZBLZ", resourceCulture);
            }
        }
        
        public static string RTPREQ_ZIBAN {
            get {
                return ResourceManager.GetString("RTPREQ_ZIBAN", resourceCulture);
            }
        }
        
        public static string RTPREQ_ZKtoNr {
            get {
                return ResourceManager.GetString("RTPREQ_ZKtoNr", resourceCulture);
            }
        }
        
        public static string RTPREQ_ZOrgId {
            get {
                return ResourceManager.GetString("RTPREQ_ZOrgId", resourceCulture);
            }
        }
        
        public static string SaveCaption {
            get {
                return ResourceManager.GetString("SaveCaption", resourceCulture);
            }
        }
        
        public static string SaveWithVOP {
            get {
                return ResourceManager.GetString("SaveWithVOP", resourceCulture);
            }
        }
        
        public static string ScheduledOrderManagement_ACCOUNT_NR {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_ACCOUNT_NR", resourceCulture);
            }
        }
        
        public static string ScheduledOrderManagement_ACCOUNT_SHORT_DESC {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_ACCOUNT_SHORT_DESC", resourceCulture);
            }
        }
        
        public static string ScheduledOrderManagement_BIS {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_BIS", resourceCulture);
            }
        }
        
        public static string ScheduledOrderManagement_BLZ {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_BLZ", resourceCulture);
            }
        }
        
        public static string ScheduledOrderManagement_BTN_CANCEL {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_BTN_CANCEL", resourceCulture);
            }
        }
        
        public static string ScheduledOrderManagement_BTN_CHANGE {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_BTN_CHANGE", resourceCulture);
            }
        }
    }
}
