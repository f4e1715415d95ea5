namespace ProfiCash.Common.Resources {
    public partial class Captions {
        
        public static string CheckDeposit_ScheckNr {
            get {
                return ResourceManager.GetString("CheckDeposit_ScheckNr", resourceCulture);
            }
        }
        
        public static string CheckDeposit_ScheckNrAccessKey {
            get {
                return ResourceManager.GetString("CheckDeposit_ScheckNrAccessKey", resourceCulture);
            }
        }
        
        public static string Cim_Antrag {
            get {
                return ResourceManager.GetString("Cim_Antrag", resourceCulture);
            }
        }
        
        public static string Cim_Bez {
            get {
                return ResourceManager.GetString("Cim_Bez", resourceCulture);
            }
        }
        
        public static string Cim_City {
            get {
                return ResourceManager.GetString("Cim_City", resourceCulture);
            }
        }
        
        public static string Cim_IdNr {
            get {
                return ResourceManager.GetString("Cim_IdNr", resourceCulture);
            }
        }
        
        public static string Cim_Name {
            get {
                return ResourceManager.GetString("Cim_Name", resourceCulture);
            }
        }
        
        public static string Cim_New {
            get {
                return ResourceManager.GetString("Cim_New", resourceCulture);
            }
        }
        
        public static string Cim_Titel {
            get {
                return ResourceManager.GetString("Cim_Titel", resourceCulture);
            }
        }
        
        public static string Cim_Zip {
            get {
                return ResourceManager.GetString("Cim_Zip", resourceCulture);
            }
        }
        
        public static string CloseCaption {
            get {
                return ResourceManager.GetString("CloseCaption", resourceCulture);
            }
        }
        
        public static string CMP_AufArt {
            get {
                return ResourceManager.GetString("CMP_AufArt", resourceCulture);
            }
        }
        
        public static string CMP_EBICS {
            get {
                return ResourceManager.GetString("CMP_EBICS", resourceCulture);
            }
        }
        
        public static string CMP_HBCI {
            get {
                return ResourceManager.GetString("CMP_HBCI", resourceCulture);
            }
        }
        
        public static string CMP_KredLin {
            get {
                return ResourceManager.GetString("CMP_KredLin", resourceCulture);
            }
        }
        
        public static string CMP_KtoGrp {
            get {
                return ResourceManager.GetString("CMP_KtoGrp", resourceCulture);
            }
        }
        
        public static string CMP_KtoKrz {
            get {
                return ResourceManager.GetString("CMP_KtoKrz", resourceCulture);
            }
        }
        
        public static string CMP_MaxSock {
            get {
                return ResourceManager.GetString("CMP_MaxSock", resourceCulture);
            }
        }
        
        public static string CMP_MinSock {
            get {
                return ResourceManager.GetString("CMP_MinSock", resourceCulture);
            }
        }
        
        public static string CMP_Titel {
            get {
                return ResourceManager.GetString("CMP_Titel", resourceCulture);
            }
        }
        
        public static string CMP_Uebersicht {
            get {
                return ResourceManager.GetString("CMP_Uebersicht", resourceCulture);
            }
        }
        
        public static string CMP_UebWeg {
            get {
                return ResourceManager.GetString("CMP_UebWeg", resourceCulture);
            }
        }
        
        public static string CMP_Verwend {
            get {
                return ResourceManager.GetString("CMP_Verwend", resourceCulture);
            }
        }
        
        public static string CMP_ZielKto {
            get {
                return ResourceManager.GetString("CMP_ZielKto", resourceCulture);
            }
        }
        
        public static string CMP_Zweck {
            get {
                return ResourceManager.GetString("CMP_Zweck", resourceCulture);
            }
        }
        
        public static string ContactSupport_AdditionalEmailAddress {
            get {
                return ResourceManager.GetString("ContactSupport_AdditionalEmailAddress", resourceCulture);
            }
        }
        
        public static string ContactSupport_AttachmentsCaption {
            get {
                return ResourceManager.GetString("ContactSupport_AttachmentsCaption", resourceCulture);
            }
        }
        
        public static string ContactSupport_CreateEmail {
            get {
                return ResourceManager.GetString("ContactSupport_CreateEmail", resourceCulture);
            }
        }
        
        public static string ContactSupport_EmailAddressCaption {
            get {
                return ResourceManager.GetString("ContactSupport_EmailAddressCaption", resourceCulture);
            }
        }
        
        public static string ContactSupport_EmailCaption {
            get {
                return ResourceManager.GetString("ContactSupport_EmailCaption", resourceCulture);
            }
        }
        
        public static string ContactSupport_Header {
            get {
                return ResourceManager.GetString("ContactSupport_Header", resourceCulture);
            }
        }
        
        public static string ContactSupport_InternetBankCaption {
            get {
                return ResourceManager.GetString("ContactSupport_InternetBankCaption", resourceCulture);
            }
        }
        
        public static string ContactSupport_InternetCaption {
            get {
                return ResourceManager.GetString("ContactSupport_InternetCaption", resourceCulture);
            }
        }
        
        public static string ContactSupport_RemoteAccess {
            get {
                return ResourceManager.GetString("ContactSupport_RemoteAccess", resourceCulture);
            }
        }
        
        public static string ContactSupport_RemoteAccessCaption {
            get {
                return ResourceManager.GetString("ContactSupport_RemoteAccessCaption", resourceCulture);
            }
        }
        
        public static string ContactSupport_RemoteAccessInfoWithoutPhone {
            get {
                return ResourceManager.GetString("ContactSupport_RemoteAccessInfoWithoutPhone", resourceCulture);
            }
        }
        
        public static string ContactSupport_RemoteAccessInfoWithPhone {
            get {
                return ResourceManager.GetString("ContactSupport_RemoteAccessInfoWithPhone", resourceCulture);
            }
        }
        
        public static string ContactSupport_SecondaryMailInvalid_Caption {
            get {
                return ResourceManager.GetString("ContactSupport_SecondaryMailInvalid_Caption", resourceCulture);
            }
        }
        
        public static string ContextMenu_Dashboard_OpenCaption {
            get {
                return ResourceManager.GetString("ContextMenu_Dashboard_OpenCaption", resourceCulture);
            }
        }
        
        public static string Cra_ContactNoticeBody {
            get {
                return ResourceManager.GetString("Cra_ContactNoticeBody", resourceCulture);
            }
        }
        
        public static string Cra_ContactNoticeHeader {
            get {
                return ResourceManager.GetString("Cra_ContactNoticeHeader", resourceCulture);
            }
        }
        
        public static string Cra_ManufactureAddress {
            get {
                return ResourceManager.GetString("Cra_ManufactureAddress", resourceCulture);
            }
        }
        
        public static string Cra_ManufactureRegistration {
            get {
                return ResourceManager.GetString("Cra_ManufactureRegistration", resourceCulture);
            }
        }
        
        public static string Cra_ManufacturerHeader {
            get {
                return ResourceManager.GetString("Cra_ManufacturerHeader", resourceCulture);
            }
        }
        
        public static string Cra_SecurityBody {
            get {
                return ResourceManager.GetString("Cra_SecurityBody", resourceCulture);
            }
        }
        
        public static string Cra_SecurityEmail {
            get {
                return ResourceManager.GetString("Cra_SecurityEmail", resourceCulture);
            }
        }
        
        public static string Cra_SecurityHeader {
            get {
                return ResourceManager.GetString("Cra_SecurityHeader", resourceCulture);
            }
        }
        
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        public static string CstAcc_Bank_Header {
            get {
                return ResourceManager.GetString("CstAcc_Bank_Header", resourceCulture);
            }
        }
        
        public static string CstAcc_Bankname {
            get {
                return ResourceManager.GetString("CstAcc_Bankname", resourceCulture);
            }
        }
        
        public static string CstAcc_Bez {
            get {
                return ResourceManager.GetString("CstAcc_Bez", resourceCulture);
            }
        }
        
        public static string CstAcc_BIC {
            get {
                return ResourceManager.GetString("CstAcc_BIC", resourceCulture);
            }
        }
        
        public static string CstAcc_BLZ {
            get {
                return ResourceManager.GetString("CstAcc_BLZ", resourceCulture);
            }
        }
        
        public static string CstAcc_ChkBoxLS {
            get {
                return ResourceManager.GetString("CstAcc_ChkBoxLS", resourceCulture);
            }
        }
        
        public static string CstAcc_IBAN {
            get {
                return ResourceManager.GetString("CstAcc_IBAN", resourceCulture);
            }
        }
        
        public static string CstAcc_ID {
            get {
                return ResourceManager.GetString("CstAcc_ID", resourceCulture);
            }
        }
        
        public static string CstAcc_KtoNr {
            get {
                return ResourceManager.GetString("CstAcc_KtoNr", resourceCulture);
            }
        }
        
        public static string CstAcc_Land {
            get {
                return ResourceManager.GetString("CstAcc_Land", resourceCulture);
            }
        }
        
        public static string CstAcc_Name {
            get {
                return ResourceManager.GetString("CstAcc_Name", resourceCulture);
            }
        }
        
        public static string CstAcc_Rang {
            get {
                return ResourceManager.GetString("CstAcc_Rang", resourceCulture);
            }
        }
        
        public static string CstAcc_Settings_Header {
            get {
                return ResourceManager.GetString("CstAcc_Settings_Header", resourceCulture);
            }
        }
        
        public static string CstAcc_Title {
            get {
                return ResourceManager.GetString("CstAcc_Title", resourceCulture);
            }
        }
        
        public static string CurrencyCaption {
            get {
                return ResourceManager.GetString("CurrencyCaption", resourceCulture);
            }
        }
        
        public static string Cust_Adresse {
            get {
                return ResourceManager.GetString("Cust_Adresse", resourceCulture);
            }
        }
        
        public static string Cust_Anschrift {
            get {
                return ResourceManager.GetString("Cust_Anschrift", resourceCulture);
            }
        }
        
        public static string Cust_Auftragsgruppe {
            get {
                return ResourceManager.GetString("Cust_Auftragsgruppe", resourceCulture);
            }
        }
        
        public static string Cust_EzERef {
            get {
                return ResourceManager.GetString("Cust_EzERef", resourceCulture);
            }
        }
        
        public static string Cust_Fibukonto {
            get {
                return ResourceManager.GetString("Cust_Fibukonto", resourceCulture);
            }
        }
        
        public static string Cust_Header_Vorbel {
            get {
                return ResourceManager.GetString("Cust_Header_Vorbel", resourceCulture);
            }
        }
        
        public static string Cust_ID {
            get {
                return ResourceManager.GetString("Cust_ID", resourceCulture);
            }
        }
        
        public static string Cust_Kategorie {
            get {
                return ResourceManager.GetString("Cust_Kategorie", resourceCulture);
            }
        }
        
        public static string Cust_Kdnr {
            get {
                return ResourceManager.GetString("Cust_Kdnr", resourceCulture);
            }
        }
        
        public static string Cust_Lastschrift {
            get {
                return ResourceManager.GetString("Cust_Lastschrift", resourceCulture);
            }
        }
        
        public static string Cust_Name {
            get {
                return ResourceManager.GetString("Cust_Name", resourceCulture);
            }
        }
        
        public static string Cust_Skonto {
            get {
                return ResourceManager.GetString("Cust_Skonto", resourceCulture);
            }
        }
        
        public static string Cust_Stammkunde {
            get {
                return ResourceManager.GetString("Cust_Stammkunde", resourceCulture);
            }
        }
        
        public static string Cust_Title {
            get {
                return ResourceManager.GetString("Cust_Title", resourceCulture);
            }
        }
        
        public static string Cust_UKategorie {
            get {
                return ResourceManager.GetString("Cust_UKategorie", resourceCulture);
            }
        }
        
        public static string Cust_Verwendung {
            get {
                return ResourceManager.GetString("Cust_Verwendung", resourceCulture);
            }
        }
        
        public static string Cust_Zahlungsziel {
            get {
                return ResourceManager.GetString("Cust_Zahlungsziel", resourceCulture);
            }
        }
        
        public static string Cust_Zusatz {
            get {
                return ResourceManager.GetString("Cust_Zusatz", resourceCulture);
            }
        }
        
        public static string CustID_alt {
            get {
                return ResourceManager.GetString("CustID_alt", resourceCulture);
            }
        }
        
        public static string CustID_Name2ID {
            get {
                return ResourceManager.GetString("CustID_Name2ID", resourceCulture);
            }
        }
        
        public static string CustID_neu {
            get {
                return ResourceManager.GetString("CustID_neu", resourceCulture);
            }
        }
        
        public static string CustID_Title {
            get {
                return ResourceManager.GetString("CustID_Title", resourceCulture);
            }
        }
        
        public static string CustName_alt {
            get {
                return ResourceManager.GetString("CustName_alt", resourceCulture);
            }
        }
        
        public static string CustName_neu {
            get {
                return ResourceManager.GetString("CustName_neu", resourceCulture);
            }
        }
        
        public static string DaD_PayeeNameCaption {
            get {
                return ResourceManager.GetString("DaD_PayeeNameCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsBarChart_RefreshButtonTooltip {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsBarChart_RefreshButtonTooltip", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsBarChart_SeriesCaption {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsBarChart_SeriesCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsBarChart_SettingsButtonTooltip {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsBarChart_SettingsButtonTooltip", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsBarChartCaption {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsBarChartCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_AccountHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_AccountHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_BuchBalanceHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_BuchBalanceHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_DateHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_DateHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_DiagramOptionsHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_DiagramOptionsHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_DisplayYMinorLinesHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_DisplayYMinorLinesHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_EuroWKZCaption {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_EuroWKZCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_InhaberHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_InhaberHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_LogarithmicScaleYHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_LogarithmicScaleYHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_NrHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_NrHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_RefreshButtonTooltip {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_RefreshButtonTooltip", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_SelectedAccountsHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_SelectedAccountsHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_SelectedBalanceTypeHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_SelectedBalanceTypeHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_SettingsButtonTooltip {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_SettingsButtonTooltip", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_SumCaption {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_SumCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_ValutenBalanceHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_ValutenBalanceHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverview_WKZHeader {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverview_WKZHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_BankAccountsTableOverviewCaption {
            get {
                return ResourceManager.GetString("Dashboard_BankAccountsTableOverviewCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_Caption {
            get {
                return ResourceManager.GetString("Dashboard_Caption", resourceCulture);
            }
        }
        
        public static string Dashboard_DueForeignPaymentOrderOverview_Caption {
            get {
                return ResourceManager.GetString("Dashboard_DueForeignPaymentOrderOverview_Caption", resourceCulture);
            }
        }
        
        public static string Dashboard_DueForeignPaymentOrderOverview_ContextMenuCaption {
            get {
                return ResourceManager.GetString("Dashboard_DueForeignPaymentOrderOverview_ContextMenuCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_DueJobsOverview_AliasHeader {
            get {
                return ResourceManager.GetString("Dashboard_DueJobsOverview_AliasHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_DueJobsOverview_Caption {
            get {
                return ResourceManager.GetString("Dashboard_DueJobsOverview_Caption", resourceCulture);
            }
        }
        
        public static string Dashboard_DueJobsOverview_IBANHeader {
            get {
                return ResourceManager.GetString("Dashboard_DueJobsOverview_IBANHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_DueJobsOverview_JobNrHeader {
            get {
                return ResourceManager.GetString("Dashboard_DueJobsOverview_JobNrHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_DueJobsOverview_RefreshButtonTooltip {
            get {
                return ResourceManager.GetString("Dashboard_DueJobsOverview_RefreshButtonTooltip", resourceCulture);
            }
        }
        
        public static string Dashboard_DueJobsOverview_SettingsButtonTooltip {
            get {
                return ResourceManager.GetString("Dashboard_DueJobsOverview_SettingsButtonTooltip", resourceCulture);
            }
        }
        
        public static string Dashboard_DueJobsOverview_SumLastHeader {
            get {
                return ResourceManager.GetString("Dashboard_DueJobsOverview_SumLastHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_DueJobsOverview_SumUebHeader {
            get {
                return ResourceManager.GetString("Dashboard_DueJobsOverview_SumUebHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_DueJobsOverview_WKZHeader {
            get {
                return ResourceManager.GetString("Dashboard_DueJobsOverview_WKZHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_AAliasHeader {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_AAliasHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_BetragHeader {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_BetragHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_Caption {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_Caption", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_ContextMenuCaption {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_ContextMenuCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_CustomCaption {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_CustomCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_EAliasHeader {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_EAliasHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_faelligHeader {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_faelligHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_PresetOneDayCaption {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_PresetOneDayCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_PresetOneMonthCaption {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_PresetOneMonthCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_PresetOneWeekCaption {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_PresetOneWeekCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_PresetTodayCaption {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_PresetTodayCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_PresetTwoWeeksCaption {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_PresetTwoWeeksCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_RefreshButtonTooltip {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_RefreshButtonTooltip", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_SettingsButtonTooltip {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_SettingsButtonTooltip", resourceCulture);
            }
        }
        
        public static string Dashboard_DuePaymentOrderOverview_WKZHeader {
            get {
                return ResourceManager.GetString("Dashboard_DuePaymentOrderOverview_WKZHeader", resourceCulture);
            }
        }
        
        public static string Dashboard_NewsCaption {
            get {
                return ResourceManager.GetString("Dashboard_NewsCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_ResetCaption {
            get {
                return ResourceManager.GetString("Dashboard_ResetCaption", resourceCulture);
            }
        }
        
        public static string Dashboard_UpdateCaption {
            get {
                return ResourceManager.GetString("Dashboard_UpdateCaption", resourceCulture);
            }
        }
        
        public static string DataAcquisitionVrnws_Caption {
            get {
                return ResourceManager.GetString("DataAcquisitionVrnws_Caption", resourceCulture);
            }
        }
        
        public static string DatabaseRecordSavedStatusMessage {
            get {
                return ResourceManager.GetString("DatabaseRecordSavedStatusMessage", resourceCulture);
            }
        }
        
        public static string DataFinanceGroup_BTN_DESC_DETAILS {
            get {
                return ResourceManager.GetString("DataFinanceGroup_BTN_DESC_DETAILS", resourceCulture);
            }
        }
        
        public static string DataFinanceGroup_BTN_DESC_DETAILS_CANCEL {
            get {
                return ResourceManager.GetString("DataFinanceGroup_BTN_DESC_DETAILS_CANCEL", resourceCulture);
            }
        }
        
        public static string DataFinanceGroup_BTN_DESC_GET_OVERVIEW {
            get {
                return ResourceManager.GetString("DataFinanceGroup_BTN_DESC_GET_OVERVIEW", resourceCulture);
            }
        }
        
        public static string DataFinanceGroup_BTN_DESC_OVERVIEW {
            get {
                return ResourceManager.GetString("DataFinanceGroup_BTN_DESC_OVERVIEW", resourceCulture);
            }
        }
        
        public static string DataFinanceGroup_CONTRACT_ACCOUNT {
            get {
                return ResourceManager.GetString("DataFinanceGroup_CONTRACT_ACCOUNT", resourceCulture);
            }
        }
        
        public static string DataFinanceGroup_HBCI_SHORT_DESC {
            get {
                return ResourceManager.GetString("DataFinanceGroup_HBCI_SHORT_DESC", resourceCulture);
            }
        }
        
        public static string DataFinanceGroup_PARTNER {
            get {
                return ResourceManager.GetString("DataFinanceGroup_PARTNER", resourceCulture);
            }
        }
        
        public static string DataFinanceGroup_PRODUCT_DESC {
            get {
                return ResourceManager.GetString("DataFinanceGroup_PRODUCT_DESC", resourceCulture);
            }
        }
        
        public static string DataFinanceGroup_SALDO {
            get {
                return ResourceManager.GetString("DataFinanceGroup_SALDO", resourceCulture);
            }
        }
        
        public static string DataFinanceGroup_STATUS_AS {
            get {
                return ResourceManager.GetString("DataFinanceGroup_STATUS_AS", resourceCulture);
            }
        }
        
        public static string DataFinanceGroup_TITLE {
            get {
                return ResourceManager.GetString("DataFinanceGroup_TITLE", resourceCulture);
            }
        }
        
        public static string DataReporting_Activate {
            get {
                return ResourceManager.GetString("DataReporting_Activate", resourceCulture);
            }
        }
        
        public static string DataReporting_AllgemeineHinweise {
            get {
                return ResourceManager.GetString("DataReporting_AllgemeineHinweise", resourceCulture);
            }
        }
        
        public static string DataReporting_AmsFile {
            get {
                return ResourceManager.GetString("DataReporting_AmsFile", resourceCulture);
            }
        }
        
        public static string DataReporting_AmsFileFolder {
            get {
                return ResourceManager.GetString("DataReporting_AmsFileFolder", resourceCulture);
            }
        }
        
        public static string DataReporting_AngabenZurZahlung {
            get {
                return ResourceManager.GetString("DataReporting_AngabenZurZahlung", resourceCulture);
            }
        }
        
        public static string DataReporting_Art {
            get {
                return ResourceManager.GetString("DataReporting_Art", resourceCulture);
            }
        }
        
        public static string DataReporting_Belegart {
            get {
                return ResourceManager.GetString("DataReporting_Belegart", resourceCulture);
            }
        }
        
        public static string DataReporting_BetagInTausendEur {
            get {
                return ResourceManager.GetString("DataReporting_BetagInTausendEur", resourceCulture);
            }
        }
        
        public static string DataReporting_CreateAmsFile {
            get {
                return ResourceManager.GetString("DataReporting_CreateAmsFile", resourceCulture);
            }
        }
        
        public static string DataReporting_Deactivate {
            get {
                return ResourceManager.GetString("DataReporting_Deactivate", resourceCulture);
            }
        }
        
        public static string DataReporting_DiensleistungsKapitalverkehr {
            get {
                return ResourceManager.GetString("DataReporting_DiensleistungsKapitalverkehr", resourceCulture);
            }
        }
        
        public static string DataReporting_Direktinvestition {
            get {
                return ResourceManager.GetString("DataReporting_Direktinvestition", resourceCulture);
            }
        }
        
        public static string DataReporting_EditReportingData {
            get {
                return ResourceManager.GetString("DataReporting_EditReportingData", resourceCulture);
            }
        }
        
        public static string DataReporting_From {
            get {
                return ResourceManager.GetString("DataReporting_From", resourceCulture);
            }
        }
        
        public static string DataReporting_GemeldeterBetrag {
            get {
                return ResourceManager.GetString("DataReporting_GemeldeterBetrag", resourceCulture);
            }
        }
        
        public static string DataReporting_Gesamtbetrag {
            get {
                return ResourceManager.GetString("DataReporting_Gesamtbetrag", resourceCulture);
            }
        }
        
        public static string DataReporting_HinweisZ10 {
            get {
                return ResourceManager.GetString("DataReporting_HinweisZ10", resourceCulture);
            }
        }
        
        public static string DataReporting_HinweisZ4 {
            get {
                return ResourceManager.GetString("DataReporting_HinweisZ4", resourceCulture);
            }
        }
        
        public static string DataReporting_HinweisZ8 {
            get {
                return ResourceManager.GetString("DataReporting_HinweisZ8", resourceCulture);
            }
        }
        
        public static string DataReporting_ISIN {
            get {
                return ResourceManager.GetString("DataReporting_ISIN", resourceCulture);
            }
        }
        
        public static string DataReporting_ISINBez {
            get {
                return ResourceManager.GetString("DataReporting_ISINBez", resourceCulture);
            }
        }
        
        public static string DataReporting_Laenderkennzeichen {
            get {
                return ResourceManager.GetString("DataReporting_Laenderkennzeichen", resourceCulture);
            }
        }
        
        public static string DataReporting_LandIsoCode {
            get {
                return ResourceManager.GetString("DataReporting_LandIsoCode", resourceCulture);
            }
        }
        
        public static string DataReporting_LandName {
            get {
                return ResourceManager.GetString("DataReporting_LandName", resourceCulture);
            }
        }
        
        public static string DataReporting_Leistungskennzeichen {
            get {
                return ResourceManager.GetString("DataReporting_Leistungskennzeichen", resourceCulture);
            }
        }
        
        public static string DataReporting_Meldedaten {
            get {
                return ResourceManager.GetString("DataReporting_Meldedaten", resourceCulture);
            }
        }
        
        public static string DataReporting_NameAGNameInvestor {
            get {
                return ResourceManager.GetString("DataReporting_NameAGNameInvestor", resourceCulture);
            }
        }
        
        public static string DataReporting_NochZuMeldenderBetrag {
            get {
                return ResourceManager.GetString("DataReporting_NochZuMeldenderBetrag", resourceCulture);
            }
        }
        
        public static string DataReporting_Nominalbetrag {
            get {
                return ResourceManager.GetString("DataReporting_Nominalbetrag", resourceCulture);
            }
        }
        
        public static string DataReporting_Show {
            get {
                return ResourceManager.GetString("DataReporting_Show", resourceCulture);
            }
        }
        
        public static string DataReporting_Stueckzahl {
            get {
                return ResourceManager.GetString("DataReporting_Stueckzahl", resourceCulture);
            }
        }
        
        public static string DataReporting_TableBetrag {
            get {
                return ResourceManager.GetString("DataReporting_TableBetrag", resourceCulture);
            }
        }
        
        public static string DataReporting_TableFormular {
            get {
                return ResourceManager.GetString("DataReporting_TableFormular", resourceCulture);
            }
        }
        
        public static string DataReporting_TableNrAuftrag {
            get {
                return ResourceManager.GetString("DataReporting_TableNrAuftrag", resourceCulture);
            }
        }
        
        public static string DataReporting_TableNrHist {
            get {
                return ResourceManager.GetString("DataReporting_TableNrHist", resourceCulture);
            }
        }
        
        public static string DataReporting_TableZeitpunkt {
            get {
                return ResourceManager.GetString("DataReporting_TableZeitpunkt", resourceCulture);
            }
        }
        
        public static string DataReporting_Title {
            get {
                return ResourceManager.GetString("DataReporting_Title", resourceCulture);
            }
        }
        
        public static string DataReporting_Transithandel {
            get {
                return ResourceManager.GetString("DataReporting_Transithandel", resourceCulture);
            }
        }
        
        public static string DataReporting_UebersichtMeldedaten {
            get {
                return ResourceManager.GetString("DataReporting_UebersichtMeldedaten", resourceCulture);
            }
        }
    }
}
