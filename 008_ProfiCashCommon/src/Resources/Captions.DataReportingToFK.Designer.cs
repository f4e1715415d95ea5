namespace ProfiCash.Common.Resources {
    
    
    public partial class Captions {

        public static string DataReporting_Until {
            get {
                return ResourceManager.GetString("DataReporting_Until", resourceCulture);
            }
        }

        public static string DataReporting_Verrechnungskennzeichen {
            get {
                return ResourceManager.GetString("DataReporting_Verrechnungskennzeichen", resourceCulture);
            }
        }
        
        public static string DataReporting_Waehrung {
            get {
                return ResourceManager.GetString("DataReporting_Waehrung", resourceCulture);
            }
        }
        
        public static string DataReporting_Warenbezeichnung {
            get {
                return ResourceManager.GetString("DataReporting_Warenbezeichnung", resourceCulture);
            }
        }
        
        public static string DataReporting_Warennummer {
            get {
                return ResourceManager.GetString("DataReporting_Warennummer", resourceCulture);
            }
        }
        
        public static string DataReporting_WertPapierGeschaefte {
            get {
                return ResourceManager.GetString("DataReporting_WertPapierGeschaefte", resourceCulture);
            }
        }
        
        public static string DataReporting_Z10_Title {
            get {
                return ResourceManager.GetString("DataReporting_Z10_Title", resourceCulture);
            }
        }
        
        public static string DataReporting_Z4_Title {
            get {
                return ResourceManager.GetString("DataReporting_Z4_Title", resourceCulture);
            }
        }
        
        public static string DataReporting_Z8_Title {
            get {
                return ResourceManager.GetString("DataReporting_Z8_Title", resourceCulture);
            }
        }
        
        public static string DataReporting_Zahlungszweck {
            get {
                return ResourceManager.GetString("DataReporting_Zahlungszweck", resourceCulture);
            }
        }
        
        public static string DataReporting_Zusammenfassung {
            get {
                return ResourceManager.GetString("DataReporting_Zusammenfassung", resourceCulture);
            }
        }
        
        public static string DataReportingCaption {
            get {
                return ResourceManager.GetString("DataReportingCaption", resourceCulture);
            }
        }
        
        public static string DataTransferCaption {
            get {
                return ResourceManager.GetString("DataTransferCaption", resourceCulture);
            }
        }
        
        public static string Dav_Cancel {
            get {
                return ResourceManager.GetString("Dav_Cancel", resourceCulture);
            }
        }
        
        public static string Dav_Fail_Caption {
            get {
                return ResourceManager.GetString("Dav_Fail_Caption", resourceCulture);
            }
        }
        
        public static string Dav_Fail_Message {
            get {
                return ResourceManager.GetString("Dav_Fail_Message", resourceCulture);
            }
        }
        
        public static string Dav_FromServerCaption {
            get {
                return ResourceManager.GetString("Dav_FromServerCaption", resourceCulture);
            }
        }
        
        public static string Dav_ImportNoticeCaption {
            get {
                return ResourceManager.GetString("Dav_ImportNoticeCaption", resourceCulture);
            }
        }
        
        public static string Dav_ImportWarningCaption {
            get {
                return ResourceManager.GetString("Dav_ImportWarningCaption", resourceCulture);
            }
        }
        
        public static string Dav_OK {
            get {
                return ResourceManager.GetString("Dav_OK", resourceCulture);
            }
        }
        
        public static string Dav_Passwd {
            get {
                return ResourceManager.GetString("Dav_Passwd", resourceCulture);
            }
        }
        
        public static string Dav_ServerDbNameCaption {
            get {
                return ResourceManager.GetString("Dav_ServerDbNameCaption", resourceCulture);
            }
        }
        
        public static string Dav_ServerDbNameDefault {
            get {
                return ResourceManager.GetString("Dav_ServerDbNameDefault", resourceCulture);
            }
        }
        
        public static string Dav_ServerNameCaption {
            get {
                return ResourceManager.GetString("Dav_ServerNameCaption", resourceCulture);
            }
        }
        
        public static string Dav_ServerPasswordCaption {
            get {
                return ResourceManager.GetString("Dav_ServerPasswordCaption", resourceCulture);
            }
        }

        public static string Dav_ServerPortCaption {
            get {
                return ResourceManager.GetString("Dav_ServerPortCaption", resourceCulture);
            }
        }
        
        public static string Dav_ServerUsernameCaption {
            get {
                return ResourceManager.GetString("Dav_ServerUsernameCaption", resourceCulture);
            }
        }
        
        public static string Dav_Success_Caption {
            get {
                return ResourceManager.GetString("Dav_Success_Caption", resourceCulture);
            }
        }
        
        public static string Dav_Success_Message {
            get {
                return ResourceManager.GetString("Dav_Success_Message", resourceCulture);
            }
        }
        
        public static string Dav_Superv {
            get {
                return ResourceManager.GetString("Dav_Superv", resourceCulture);
            }
        }
        
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        public static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        public static string DBErrorMessageCaption {
            get {
                return ResourceManager.GetString("DBErrorMessageCaption", resourceCulture);
            }
        }
        
        public static string DBErrorMessageTitleCaption {
            get {
                return ResourceManager.GetString("DBErrorMessageTitleCaption", resourceCulture);
            }
        }
        
        public static string DBErrorUpdateCaption {
            get {
                return ResourceManager.GetString("DBErrorUpdateCaption", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteExportConfigError {
            get {
                return ResourceManager.GetString("DeleteExportConfigError", resourceCulture);
            }
        }
        
        public static string Dialog_Delete_Text {
            get {
                return ResourceManager.GetString("Dialog_Delete_Text", resourceCulture);
            }
        }
        
        public static string Dialog_Delete_Title {
            get {
                return ResourceManager.GetString("Dialog_Delete_Title", resourceCulture);
            }
        }
        
        public static string Dialog_DeleteMultiple_Text {
            get {
                return ResourceManager.GetString("Dialog_DeleteMultiple_Text", resourceCulture);
            }
        }
        
        public static string Dialog_Error_Title {
            get {
                return ResourceManager.GetString("Dialog_Error_Title", resourceCulture);
            }
        }
        
        public static string Dialog_Save_Text {
            get {
                return ResourceManager.GetString("Dialog_Save_Text", resourceCulture);
            }
        }
        
        public static string Dialog_Save_Title {
            get {
                return ResourceManager.GetString("Dialog_Save_Title", resourceCulture);
            }
        }
        
        public static string DLG_116_CHECKBOX_MIT_LISTE_Headings {
            get {
                return ResourceManager.GetString("DLG_116_CHECKBOX_MIT_LISTE_Headings", resourceCulture);
            }
        }
        
        public static string DLG_116_CHECKBOX_MIT_LISTE_Headings_EBICS {
            get {
                return ResourceManager.GetString("DLG_116_CHECKBOX_MIT_LISTE_Headings_EBICS", resourceCulture);
            }
        }
        
        public static string DLG_116_CHECKBOX_MIT_LISTE_Headings_HBCI {
            get {
                return ResourceManager.GetString("DLG_116_CHECKBOX_MIT_LISTE_Headings_HBCI", resourceCulture);
            }
        }
        
        public static string DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML {
            get {
                return ResourceManager.GetString("DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML", resourceCulture);
            }
        }
        
        public static string DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML_WEITERE {
            get {
                return ResourceManager.GetString("DLG_116_CHECKBOX_MIT_LISTE_Headings_SEPA_XML_WEITERE", resourceCulture);
            }
        }
        
        public static string DLG_116_CHECKBOX_VOP_Text {
            get {
                return ResourceManager.GetString("DLG_116_CHECKBOX_VOP_Text", resourceCulture);
            }
        }
        
        public static string DLG_124_LBOX_1_Headings {
            get {
                return ResourceManager.GetString("DLG_124_LBOX_1_Headings", resourceCulture);
            }
        }
        
        public static string DLG_133_LBOX_KTO_Headings {
            get {
                return ResourceManager.GetString("DLG_133_LBOX_KTO_Headings", resourceCulture);
            }
        }
        
        public static string DLG_216_LBOX_KTO_HEADINGS {
            get {
                return ResourceManager.GetString("DLG_216_LBOX_KTO_HEADINGS", resourceCulture);
            }
        }
        
        public static string DLG_224_LBOX_NICHT_ZUGEL_ANWENDER_Headings {
            get {
                return ResourceManager.GetString("DLG_224_LBOX_NICHT_ZUGEL_ANWENDER_Headings", resourceCulture);
            }
        }
        
        public static string DLG_224_LBOX_ZUGEL_ANWENDER_Headings {
            get {
                return ResourceManager.GetString("DLG_224_LBOX_ZUGEL_ANWENDER_Headings", resourceCulture);
            }
        }
        
        public static string DLG_CANCEL {
            get {
                return ResourceManager.GetString("DLG_CANCEL", resourceCulture);
            }
        }
        
        public static string DoubleArrowLeft {
            get {
                return ResourceManager.GetString("DoubleArrowLeft", resourceCulture);
            }
        }
        
        public static string DoubleArrowRight {
            get {
                return ResourceManager.GetString("DoubleArrowRight", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_ALL_ORDERS {
            get {
                return ResourceManager.GetString("DtazvProcessing_ALL_ORDERS", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_ANZAHL {
            get {
                return ResourceManager.GetString("DtazvProcessing_ANZAHL", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_BTN_CREATE {
            get {
                return ResourceManager.GetString("DtazvProcessing_BTN_CREATE", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_BY_DUE_DATE {
            get {
                return ResourceManager.GetString("DtazvProcessing_BY_DUE_DATE", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_CHECKS_ONLY {
            get {
                return ResourceManager.GetString("DtazvProcessing_CHECKS_ONLY", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_CREATE {
            get {
                return ResourceManager.GetString("DtazvProcessing_CREATE", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_CURRENCY_SIGN {
            get {
                return ResourceManager.GetString("DtazvProcessing_CURRENCY_SIGN", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_DAILY_TRANSFER {
            get {
                return ResourceManager.GetString("DtazvProcessing_DAILY_TRANSFER", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_DUE_DATE {
            get {
                return ResourceManager.GetString("DtazvProcessing_DUE_DATE", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_HEADER_INFO {
            get {
                return ResourceManager.GetString("DtazvProcessing_HEADER_INFO", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_HEADER_SORTIERUNG {
            get {
                return ResourceManager.GetString("DtazvProcessing_HEADER_SORTIERUNG", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_HEADER_VORGABEN {
            get {
                return ResourceManager.GetString("DtazvProcessing_HEADER_VORGABEN", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_LFD_NR {
            get {
                return ResourceManager.GetString("DtazvProcessing_LFD_NR", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_ORDER_PREVIEW {
            get {
                return ResourceManager.GetString("DtazvProcessing_ORDER_PREVIEW", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_PRINT_LIST {
            get {
                return ResourceManager.GetString("DtazvProcessing_PRINT_LIST", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_PROCESSING_DATE {
            get {
                return ResourceManager.GetString("DtazvProcessing_PROCESSING_DATE", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_RECEIVER {
            get {
                return ResourceManager.GetString("DtazvProcessing_RECEIVER", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_SENDING_SINGLE_ORDERS {
            get {
                return ResourceManager.GetString("DtazvProcessing_SENDING_SINGLE_ORDERS", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_TITLE_0 {
            get {
                return ResourceManager.GetString("DtazvProcessing_TITLE_0", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_TITLE_1 {
            get {
                return ResourceManager.GetString("DtazvProcessing_TITLE_1", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_TITLE_2 {
            get {
                return ResourceManager.GetString("DtazvProcessing_TITLE_2", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_TITLE_3 {
            get {
                return ResourceManager.GetString("DtazvProcessing_TITLE_3", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_TITLE_4 {
            get {
                return ResourceManager.GetString("DtazvProcessing_TITLE_4", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_TITLE_5 {
            get {
                return ResourceManager.GetString("DtazvProcessing_TITLE_5", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_TITLE_6 {
            get {
                return ResourceManager.GetString("DtazvProcessing_TITLE_6", resourceCulture);
            }
        }
        
        public static string DtazvProcessing_TRANSFERS_ONLY {
            get {
                return ResourceManager.GetString("DtazvProcessing_TRANSFERS_ONLY", resourceCulture);
            }
        }
        
        public static string DtazvProcessingDispatcher_AUFTRAEGE {
            get {
                return ResourceManager.GetString("DtazvProcessingDispatcher_AUFTRAEGE", resourceCulture);
            }
        }
        
        public static string DtazvProcessingDispatcher_BTN_ABBRECHEN {
            get {
                return ResourceManager.GetString("DtazvProcessingDispatcher_BTN_ABBRECHEN", resourceCulture);
            }
        }
        
        public static string DtazvProcessingDispatcher_BTN_AUFTRAEGE_AUSFUEHREN {
            get {
                return ResourceManager.GetString("DtazvProcessingDispatcher_BTN_AUFTRAEGE_AUSFUEHREN", resourceCulture);
            }
        }
        
        public static string DtazvProcessingDispatcher_BTN_ERSTELLEN {
            get {
                return ResourceManager.GetString("DtazvProcessingDispatcher_BTN_ERSTELLEN", resourceCulture);
            }
        }
        
        public static string DtazvProcessingDispatcher_DEM {
            get {
                return ResourceManager.GetString("DtazvProcessingDispatcher_DEM", resourceCulture);
            }
        }
        
        public static string DtazvProcessingDispatcher_EUR {
            get {
                return ResourceManager.GetString("DtazvProcessingDispatcher_EUR", resourceCulture);
            }
        }
        
        public static string DtazvProcessingDispatcher_HEADER_INFO {
            get {
                return ResourceManager.GetString("DtazvProcessingDispatcher_HEADER_INFO", resourceCulture);
            }
        }
        
        public static string DtazvProcessingDispatcher_SALDO_NACH_ABZUG {
            get {
                return ResourceManager.GetString("DtazvProcessingDispatcher_SALDO_NACH_ABZUG", resourceCulture);
            }
        }
        
        public static string DtazvProcessingDispatcher_SALDO_VOM {
            get {
                return ResourceManager.GetString("DtazvProcessingDispatcher_SALDO_VOM", resourceCulture);
            }
        }
        
        public static string DuePaymentPeriodPreference_Caption {
            get {
                return ResourceManager.GetString("DuePaymentPeriodPreference_Caption", resourceCulture);
            }
        }
        
        public static string DuePaymentPeriodPreference_CustomPeriod {
            get {
                return ResourceManager.GetString("DuePaymentPeriodPreference_CustomPeriod", resourceCulture);
            }
        }
        
        public static string DuePaymentPeriodPreference_InfoLabel {
            get {
                return ResourceManager.GetString("DuePaymentPeriodPreference_InfoLabel", resourceCulture);
            }
        }
        
        public static string DuePaymentPeriodPreference_PredefinedPeriod {
            get {
                return ResourceManager.GetString("DuePaymentPeriodPreference_PredefinedPeriod", resourceCulture);
            }
        }
        
        public static string DuePaypmentPeriodPreference_CurrentDay {
            get {
                return ResourceManager.GetString("DuePaypmentPeriodPreference_CurrentDay", resourceCulture);
            }
        }
        
        public static string DuePaypmentPeriodPreference_OneDay {
            get {
                return ResourceManager.GetString("DuePaypmentPeriodPreference_OneDay", resourceCulture);
            }
        }
        
        public static string DuePaypmentPeriodPreference_OneMonth {
            get {
                return ResourceManager.GetString("DuePaypmentPeriodPreference_OneMonth", resourceCulture);
            }
        }
        
        public static string DuePaypmentPeriodPreference_OneWeek {
            get {
                return ResourceManager.GetString("DuePaypmentPeriodPreference_OneWeek", resourceCulture);
            }
        }
        
        public static string DuePaypmentPeriodPreference_TwoWeeks {
            get {
                return ResourceManager.GetString("DuePaypmentPeriodPreference_TwoWeeks", resourceCulture);
            }
        }
        
        public static string E_Anrede {
            get {
                return ResourceManager.GetString("E_Anrede", resourceCulture);
            }
        }
        
        public static string E_Email {
            get {
                return ResourceManager.GetString("E_Email", resourceCulture);
            }
        }
        
        public static string E_Land {
            get {
                return ResourceManager.GetString("E_Land", resourceCulture);
            }
        }
        
        public static string E_Nachname {
            get {
                return ResourceManager.GetString("E_Nachname", resourceCulture);
            }
        }
        
        public static string E_Name {
            get {
                return ResourceManager.GetString("E_Name", resourceCulture);
            }
        }
        
        public static string E_Nutzerkennung {
            get {
                return ResourceManager.GetString("E_Nutzerkennung", resourceCulture);
            }
        }
        
        public static string E_ORT {
            get {
                return ResourceManager.GetString("E_ORT", resourceCulture);
            }
        }
        
        public static string E_Phone {
            get {
                return ResourceManager.GetString("E_Phone", resourceCulture);
            }
        }
        
        public static string E_PLZ {
            get {
                return ResourceManager.GetString("E_PLZ", resourceCulture);
            }
        }
        
        public static string E_PLZAus {
            get {
                return ResourceManager.GetString("E_PLZAus", resourceCulture);
            }
        }
        
        public static string E_Vorname {
            get {
                return ResourceManager.GetString("E_Vorname", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_ASCOCIATED_USER {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_ASCOCIATED_USER", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_BLZ {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_BLZ", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_BPD_SHORT_DESC {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_BPD_SHORT_DESC", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_BTN_ANWENDER_HINZUFUEGEN {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_BTN_ANWENDER_HINZUFUEGEN", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_BTN_ANWENDER_LOESCHEN {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_BTN_ANWENDER_LOESCHEN", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_BTN_BPD_KUERZEL_AENEDERN {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_BTN_BPD_KUERZEL_AENEDERN", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_BTN_LEEREN_NEU {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_BTN_LEEREN_NEU", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_BTN_LOESCHEN {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_BTN_LOESCHEN", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_BTN_SPEICHERN {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_BTN_SPEICHERN", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_BTN_UEBERSICHT_SICHERHEITSMEDIEN {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_BTN_UEBERSICHT_SICHERHEITSMEDIEN", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_CUSTUMER_ID {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_CUSTUMER_ID", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_EBICS_ADDRESS {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_EBICS_ADDRESS", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_EBICS_HOSTNAME {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_EBICS_HOSTNAME", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_EBICS_VERSION {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_EBICS_VERSION", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_EU {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_EU", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_SECURITY_MEDIA {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_SECURITY_MEDIA", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_TAB_BPD {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_TAB_BPD", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_TAB_EINREICHUNGSFRISTEN {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_TAB_EINREICHUNGSFRISTEN", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_TAB_TEILNEHMER {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_TAB_TEILNEHMER", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_TITLE {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_TITLE", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_USER {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_USER", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_USER_ID {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_USER_ID", resourceCulture);
            }
        }
        
        public static string EbicsBpdManagement_WarningMessage {
            get {
                return ResourceManager.GetString("EbicsBpdManagement_WarningMessage", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_ActiveCardReader_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_ActiveCardReader_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_BpdList_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_BpdList_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_BpdListEmpty_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_BpdListEmpty_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_CardReader_CTAPI_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_CardReader_CTAPI_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_CardReader_PCSC_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_CardReader_PCSC_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_CardReaderConfiguration__Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_CardReaderConfiguration__Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_CardReaderType_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_CardReaderType_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_ChangeKeyButton_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_ChangeKeyButton_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_ChangePasswordButton_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_ChangePasswordButton_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_CreateNewSafetyMediumButton_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_CreateNewSafetyMediumButton_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_ExternalNameText_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_ExternalNameText_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_ImportExistingSafetyMediumButton_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_ImportExistingSafetyMediumButton_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_InitEbicsButton_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_InitEbicsButton_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_InternetOptionsButton_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_InternetOptionsButton_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_LockEbicsAccessButton_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_LockEbicsAccessButton_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_ManagementGroupCaption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_ManagementGroupCaption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_NoCardReaderAvailable_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_NoCardReaderAvailable_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_PasswordSafetyMedium_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_PasswordSafetyMedium_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_SafetyMediaPath_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_SafetyMediaPath_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_SafetyMediaPathButton_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_SafetyMediaPathButton_Caption", resourceCulture);
            }
        }
        
        public static string EbicsKeyManagement_SafetyMediumTypeText_Caption {
            get {
                return ResourceManager.GetString("EbicsKeyManagement_SafetyMediumTypeText_Caption", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EditSListMemberValueExceptionText {
            get {
                return ResourceManager.GetString("EditSListMemberValueExceptionText", resourceCulture);
            }
        }
        
        public static string EUR {
            get {
                return ResourceManager.GetString("EUR", resourceCulture);
            }
        }
        
        public static string Eze_Print_Document_Title {
            get {
                return ResourceManager.GetString("Eze_Print_Document_Title", resourceCulture);
            }
        }
        
        public static string Eze_Zweck {
            get {
                return ResourceManager.GetString("Eze_Zweck", resourceCulture);
            }
        }
        
        public static string FavoriteItemRemoveCommandCaption {
            get {
                return ResourceManager.GetString("FavoriteItemRemoveCommandCaption", resourceCulture);
            }
        }
        
        public static string Favorites_Caption {
            get {
                return ResourceManager.GetString("Favorites_Caption", resourceCulture);
            }
        }
        
        public static string FileDaD_ConvertCaption {
            get {
                return ResourceManager.GetString("FileDaD_ConvertCaption", resourceCulture);
            }
        }
        
        public static string FileDaD_ConvertDescription {
            get {
                return ResourceManager.GetString("FileDaD_ConvertDescription", resourceCulture);
            }
        }
        
        public static string FileDaD_ImportCaption {
            get {
                return ResourceManager.GetString("FileDaD_ImportCaption", resourceCulture);
            }
        }
        
        public static string FileDaD_ImportDescription {
            get {
                return ResourceManager.GetString("FileDaD_ImportDescription", resourceCulture);
            }
        }
        
        public static string FileDaD_JobExternEBICSCaption {
            get {
                return ResourceManager.GetString("FileDaD_JobExternEBICSCaption", resourceCulture);
            }
        }
        
        public static string FileDaD_JobExternEBICSDescription {
            get {
                return ResourceManager.GetString("FileDaD_JobExternEBICSDescription", resourceCulture);
            }
        }
        
        public static string FileDaD_JobExternHBCICaption {
            get {
                return ResourceManager.GetString("FileDaD_JobExternHBCICaption", resourceCulture);
            }
        }
        
        public static string FileDaD_JobExternHBCIDescription {
            get {
                return ResourceManager.GetString("FileDaD_JobExternHBCIDescription", resourceCulture);
            }
        }
        
        public static string FileImportCheckError {
            get {
                return ResourceManager.GetString("FileImportCheckError", resourceCulture);
            }
        }
        
        public static string Finanzgruppe_NotFound {
            get {
                return ResourceManager.GetString("Finanzgruppe_NotFound", resourceCulture);
            }
        }
        
        public static string FK_AbweichenderAuftraggeberBzwZpf {
            get {
                return ResourceManager.GetString("FK_AbweichenderAuftraggeberBzwZpf", resourceCulture);
            }
        }
        
        public static string FK_Allgemein {
            get {
                return ResourceManager.GetString("FK_Allgemein", resourceCulture);
            }
        }
        
        public static string FK_AllgemeineEinstellungen {
            get {
                return ResourceManager.GetString("FK_AllgemeineEinstellungen", resourceCulture);
            }
        }
        
        public static string FK_Ansi {
            get {
                return ResourceManager.GetString("FK_Ansi", resourceCulture);
            }
        }
        
        public static string FK_AnzahlBegleitzettel {
            get {
                return ResourceManager.GetString("FK_AnzahlBegleitzettel", resourceCulture);
            }
        }
        
        public static string FK_AnzahlTageBisZumHinweisAufDieA {
            get {
                return ResourceManager.GetString("FK_AnzahlTageBisZumHinweisAufDieA", resourceCulture);
            }
        }
        
        public static string FK_AnzahlTageBisZurZahlungserinne {
            get {
                return ResourceManager.GetString("FK_AnzahlTageBisZurZahlungserinne", resourceCulture);
            }
        }
        
        public static string FK_Ascii {
            get {
                return ResourceManager.GetString("FK_Ascii", resourceCulture);
            }
        }
        
        public static string FK_Auftragsgruppen {
            get {
                return ResourceManager.GetString("FK_Auftragsgruppen", resourceCulture);
            }
        }
        
        public static string FK_AusgabeVonSepaXmlDateien {
            get {
                return ResourceManager.GetString("FK_AusgabeVonSepaXmlDateien", resourceCulture);
            }
        }
    }
}
