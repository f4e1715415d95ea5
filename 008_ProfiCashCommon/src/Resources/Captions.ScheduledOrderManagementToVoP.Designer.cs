namespace ProfiCash.Common.Resources {
    public partial class Captions {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string ScheduledOrderManagement_BTN_DELETE {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_BTN_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Daten aktualisieren ähnelt.
        /// </summary>
        public static string ScheduledOrderManagement_BTN_GET_DATA {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_BTN_GET_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Daten anzeigen ähnelt.
        /// </summary>
        public static string ScheduledOrderManagement_BTN_SHOW_LIST {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_BTN_SHOW_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auftrag bearbeiten ähnelt.
        /// </summary>
        public static string ScheduledOrderManagement_EDIT_ORDER {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_EDIT_ORDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bank ähnelt.
        /// </summary>
        public static string ScheduledOrderManagement_HEADER_SELECTION {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_HEADER_SELECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konto in der Bank ähnelt.
        /// </summary>
        public static string ScheduledOrderManagement_HEADER_SELECTION_ACCOUNT {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_HEADER_SELECTION_ACCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die EDV-Nr.|In Order ID|Von Name 1|Von Name 2|Von IBAN|Betrag|EURO-Info|Bis Name 1|Bis Name 2|Bis IBAN|Betrag|EURO-Info|Ausführung|freigegeben|gesendet|Zweck 1|Zweck 2|Zweck 3|Zweck 4|Zweck 5|Zweck 6|Zweck 7|Zweck 8|Zweck 9|Zweck 10|Zweck 11|Zweck 12|Zweck 13|Zweck 14 ähnelt.
        /// </summary>
        public static string ScheduledOrderManagement_Headings {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_Headings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Daueraufträge mit IBAN (SEPA) ähnelt.
        /// </summary>
        public static string ScheduledOrderManagement_TITLE {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die von ähnelt.
        /// </summary>
        public static string ScheduledOrderManagement_VON {
            get {
                return ResourceManager.GetString("ScheduledOrderManagement_VON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte wählen Sie aus, eine neue Zeile hinzuzufügen oder einen bestehenden Eintrag zu ändern. ähnelt.
        /// </summary>
        public static string SelectNewOrExistingEntryDialog_Label {
            get {
                return ResourceManager.GetString("SelectNewOrExistingEntryDialog_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maximale Anzahl der Einträge überschritten ähnelt.
        /// </summary>
        public static string SelectNewOrExistingEntryDialog_MaxEntriesExceeded {
            get {
                return ResourceManager.GetString("SelectNewOrExistingEntryDialog_MaxEntriesExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betrag ähnelt.
        /// </summary>
        public static string Spl_Betrag {
            get {
                return ResourceManager.GetString("Spl_Betrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abbruch ähnelt.
        /// </summary>
        public static string Spl_Cancel {
            get {
                return ResourceManager.GetString("Spl_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ändern ähnelt.
        /// </summary>
        public static string Spl_EditCaption {
            get {
                return ResourceManager.GetString("Spl_EditCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Info ähnelt.
        /// </summary>
        public static string Spl_Info {
            get {
                return ResourceManager.GetString("Spl_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kategorie ähnelt.
        /// </summary>
        public static string Spl_Kategorie {
            get {
                return ResourceManager.GetString("Spl_Kategorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Soll/Haben ähnelt.
        /// </summary>
        public static string Spl_SH {
            get {
                return ResourceManager.GetString("Spl_SH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterkategorie ähnelt.
        /// </summary>
        public static string Spl_UKategorie {
            get {
                return ResourceManager.GetString("Spl_UKategorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die aktualisieren ähnelt.
        /// </summary>
        public static string Spl_Update {
            get {
                return ResourceManager.GetString("Spl_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WKZ ähnelt.
        /// </summary>
        public static string Spl_WKZ {
            get {
                return ResourceManager.GetString("Spl_WKZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte haben Sie Geduld ähnelt.
        /// </summary>
        public static string Spls_BePatient {
            get {
                return ResourceManager.GetString("Spls_BePatient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Laden ähnelt.
        /// </summary>
        public static string Spls_Loading {
            get {
                return ResourceManager.GetString("Spls_Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterkategorien ähnelt.
        /// </summary>
        public static string SubCategory_Caption {
            get {
                return ResourceManager.GetString("SubCategory_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzahl ähnelt.
        /// </summary>
        public static string TFS_Balance_EntryCount {
            get {
                return ResourceManager.GetString("TFS_Balance_EntryCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldo ähnelt.
        /// </summary>
        public static string TFS_Balance_Sum {
            get {
                return ResourceManager.GetString("TFS_Balance_Sum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzahl ähnelt.
        /// </summary>
        public static string TFS_GainLoss_EntryCount {
            get {
                return ResourceManager.GetString("TFS_GainLoss_EntryCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gewinn ähnelt.
        /// </summary>
        public static string TFS_GainLoss_Gain {
            get {
                return ResourceManager.GetString("TFS_GainLoss_Gain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verlust ähnelt.
        /// </summary>
        public static string TFS_GainLoss_Loss {
            get {
                return ResourceManager.GetString("TFS_GainLoss_Loss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gewinn ähnelt.
        /// </summary>
        public static string TFS_GainLossEuro_Gain {
            get {
                return ResourceManager.GetString("TFS_GainLossEuro_Gain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verlust ähnelt.
        /// </summary>
        public static string TFS_GainLossEuro_Loss {
            get {
                return ResourceManager.GetString("TFS_GainLossEuro_Loss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sollsaldo ähnelt.
        /// </summary>
        public static string TFS_TransferDebit_DebitSum {
            get {
                return ResourceManager.GetString("TFS_TransferDebit_DebitSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzahl ähnelt.
        /// </summary>
        public static string TFS_TransferDebit_EntryCount {
            get {
                return ResourceManager.GetString("TFS_TransferDebit_EntryCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Summe der belasteten Umsätze ähnelt.
        /// </summary>
        public static string TFS_TransferDebit_TransferSum {
            get {
                return ResourceManager.GetString("TFS_TransferDebit_TransferSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BLZ ähnelt.
        /// </summary>
        public static string Ums_ABLZ {
            get {
                return ResourceManager.GetString("Ums_ABLZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konten ähnelt.
        /// </summary>
        public static string Ums_AccountCaption {
            get {
                return ResourceManager.GetString("Ums_AccountCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontokategorien ähnelt.
        /// </summary>
        public static string Ums_AccountCategoryCaption {
            get {
                return ResourceManager.GetString("Ums_AccountCategoryCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zusätzliche Angaben ähnelt.
        /// </summary>
        public static string Ums_AdditionalData {
            get {
                return ResourceManager.GetString("Ums_AdditionalData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konto-Nr. ähnelt.
        /// </summary>
        public static string Ums_AKTO {
            get {
                return ResourceManager.GetString("Ums_AKTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alias ähnelt.
        /// </summary>
        public static string Ums_Alias {
            get {
                return ResourceManager.GetString("Ums_Alias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ohne Titel1 ähnelt.
        /// </summary>
        public static string Ums_AllAccounts_Print_DocumentTitle {
            get {
                return ResourceManager.GetString("Ums_AllAccounts_Print_DocumentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlusssaldo ähnelt.
        /// </summary>
        public static string Ums_AllAccounts_SaldoEnd {
            get {
                return ResourceManager.GetString("Ums_AllAccounts_SaldoEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anfangssaldo ähnelt.
        /// </summary>
        public static string Ums_AllAccounts_SaldoStart {
            get {
                return ResourceManager.GetString("Ums_AllAccounts_SaldoStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ungetrennte Umsätze ähnelt.
        /// </summary>
        public static string Ums_AllAccounts_View_Caption {
            get {
                return ResourceManager.GetString("Ums_AllAccounts_View_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzahl ähnelt.
        /// </summary>
        public static string Ums_AnzPos {
            get {
                return ResourceManager.GetString("Ums_AnzPos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bank ähnelt.
        /// </summary>
        public static string Ums_Bank {
            get {
                return ResourceManager.GetString("Ums_Bank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betrag ähnelt.
        /// </summary>
        public static string Ums_Betrag {
            get {
                return ResourceManager.GetString("Ums_Betrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betrag ähnelt.
        /// </summary>
        public static string Ums_BetragVZ {
            get {
                return ResourceManager.GetString("Ums_BetragVZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bis ähnelt.
        /// </summary>
        public static string Ums_Bis {
            get {
                return ResourceManager.GetString("Ums_Bis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bankreferenz ähnelt.
        /// </summary>
        public static string Ums_BnkRef {
            get {
                return ResourceManager.GetString("Ums_BnkRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Apr ähnelt.
        /// </summary>
        public static string Ums_BtnApril {
            get {
                return ResourceManager.GetString("Ums_BtnApril", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zusätzliche Zuordnungskriterien ähnelt.
        /// </summary>
        public static string Ums_BtnAssignmentCriteria {
            get {
                return ResourceManager.GetString("Ums_BtnAssignmentCriteria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aug ähnelt.
        /// </summary>
        public static string Ums_BtnAugust {
            get {
                return ResourceManager.GetString("Ums_BtnAugust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die abbrechen ähnelt.
        /// </summary>
        public static string Ums_BtnCancel {
            get {
                return ResourceManager.GetString("Ums_BtnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsauftrag erzeugen ähnelt.
        /// </summary>
        public static string Ums_BtnCreatePaymentOrder {
            get {
                return ResourceManager.GetString("Ums_BtnCreatePaymentOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die aktuell ähnelt.
        /// </summary>
        public static string Ums_BtnCurrent {
            get {
                return ResourceManager.GetString("Ums_BtnCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dez ähnelt.
        /// </summary>
        public static string Ums_BtnDecember {
            get {
                return ResourceManager.GetString("Ums_BtnDecember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ändern ähnelt.
        /// </summary>
        public static string Ums_BtnEdit {
            get {
                return ResourceManager.GetString("Ums_BtnEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Feb ähnelt.
        /// </summary>
        public static string Ums_BtnFebruary {
            get {
                return ResourceManager.GetString("Ums_BtnFebruary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vergangene Umsätze ähnelt.
        /// </summary>
        public static string Ums_BtnHistory {
            get {
                return ResourceManager.GetString("Ums_BtnHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Jan ähnelt.
        /// </summary>
        public static string Ums_BtnJanuary {
            get {
                return ResourceManager.GetString("Ums_BtnJanuary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Jul ähnelt.
        /// </summary>
        public static string Ums_BtnJuly {
            get {
                return ResourceManager.GetString("Ums_BtnJuly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Jun ähnelt.
        /// </summary>
        public static string Ums_BtnJune {
            get {
                return ResourceManager.GetString("Ums_BtnJune", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mär ähnelt.
        /// </summary>
        public static string Ums_BtnMarch {
            get {
                return ResourceManager.GetString("Ums_BtnMarch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die abgleichen ähnelt.
        /// </summary>
        public static string Ums_BtnMatch {
            get {
                return ResourceManager.GetString("Ums_BtnMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mai ähnelt.
        /// </summary>
        public static string Ums_BtnMay {
            get {
                return ResourceManager.GetString("Ums_BtnMay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nov ähnelt.
        /// </summary>
        public static string Ums_BtnNovember {
            get {
                return ResourceManager.GetString("Ums_BtnNovember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Okt ähnelt.
        /// </summary>
        public static string Ums_BtnOctober {
            get {
                return ResourceManager.GetString("Ums_BtnOctober", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drucken oder Exportieren ähnelt.
        /// </summary>
        public static string Ums_BtnPrintExport {
            get {
                return ResourceManager.GetString("Ums_BtnPrintExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die speichern ähnelt.
        /// </summary>
        public static string Ums_BtnSave {
            get {
                return ResourceManager.GetString("Ums_BtnSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sep ähnelt.
        /// </summary>
        public static string Ums_BtnSeptember {
            get {
                return ResourceManager.GetString("Ums_BtnSeptember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umsatz aufteilen ähnelt.
        /// </summary>
        public static string Ums_BtnSplitEntries {
            get {
                return ResourceManager.GetString("Ums_BtnSplitEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TAN ähnelt.
        /// </summary>
        public static string Ums_BtxTAN {
            get {
                return ResourceManager.GetString("Ums_BtxTAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Buchungstag ähnelt.
        /// </summary>
        public static string Ums_BuDat {
            get {
                return ResourceManager.GetString("Ums_BuDat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Buchungsschlüssel ähnelt.
        /// </summary>
        public static string Ums_BuSchl {
            get {
                return ResourceManager.GetString("Ums_BuSchl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Buchungstext ähnelt.
        /// </summary>
        public static string Ums_BuText {
            get {
                return ResourceManager.GetString("Ums_BuText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umsätze ähnelt.
        /// </summary>
        public static string Ums_Caption {
            get {
                return ResourceManager.GetString("Ums_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neu ähnelt.
        /// </summary>
        public static string Ums_CreateNewCategory {
            get {
                return ResourceManager.GetString("Ums_CreateNewCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwenden Sie bitte das Programm &apos;Infoliste&apos; um nicht eingelesene Zahlungsaufträge abzuholen. ähnelt.
        /// </summary>
        public static string Ums_CreatePaymentOrder_InvalidAccount {
            get {
                return ResourceManager.GetString("Ums_CreatePaymentOrder_InvalidAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die bisherigen Einträge zu diesem Umsatz gehen verloren. Actionfortsetzen? ähnelt.
        /// </summary>
        public static string Ums_CreateSplitEntriesFromHistoryMessage {
            get {
                return ResourceManager.GetString("Ums_CreateSplitEntriesFromHistoryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Umsatz ist um %1 Cent größer als die bisherige Splittung. Differenzbetrag auf neuen Umsatz verbuchen? ähnelt.
        /// </summary>
        public static string Ums_CreateSplitEntriesFromHistorySumMismatchMessage {
            get {
                return ResourceManager.GetString("Ums_CreateSplitEntriesFromHistorySumMismatchMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Details ähnelt.
        /// </summary>
        public static string Ums_Details {
            get {
                return ResourceManager.GetString("Ums_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Feld_28 ähnelt.
        /// </summary>
        public static string Ums_Feld_28 {
            get {
                return ResourceManager.GetString("Ums_Feld_28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GID_Cred ähnelt.
        /// </summary>
        public static string Ums_GID_Cred {
            get {
                return ResourceManager.GetString("Ums_GID_Cred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sammelauftragsnr ähnelt.
        /// </summary>
        public static string Ums_GrBuNr {
            get {
                return ResourceManager.GetString("Ums_GrBuNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GV-Code ähnelt.
        /// </summary>
        public static string Ums_GVCode {
            get {
                return ResourceManager.GetString("Ums_GVCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IBAN ähnelt.
        /// </summary>
        public static string Ums_IBAN {
            get {
                return ResourceManager.GetString("Ums_IBAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IBAN_2 ähnelt.
        /// </summary>
        public static string Ums_IBAN_2 {
            get {
                return ResourceManager.GetString("Ums_IBAN_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Individuelle Info ähnelt.
        /// </summary>
        public static string Ums_IndividualInfo {
            get {
                return ResourceManager.GetString("Ums_IndividualInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Info ähnelt.
        /// </summary>
        public static string Ums_Info {
            get {
                return ResourceManager.GetString("Ums_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Infos ähnelt.
        /// </summary>
        public static string Ums_Info_LayoutCaption {
            get {
                return ResourceManager.GetString("Ums_Info_LayoutCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kategorie ähnelt.
        /// </summary>
        public static string Ums_Kategorie {
            get {
                return ResourceManager.GetString("Ums_Kategorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kategorien ähnelt.
        /// </summary>
        public static string Ums_Kategorie_LayoutCaption {
            get {
                return ResourceManager.GetString("Ums_Kategorie_LayoutCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kategorie auswählen ähnelt.
        /// </summary>
        public static string Ums_Kategorie_Nulltext {
            get {
                return ResourceManager.GetString("Ums_Kategorie_Nulltext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konto ähnelt.
        /// </summary>
        public static string Ums_Konto {
            get {
                return ResourceManager.GetString("Ums_Konto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string Ums_Name {
            get {
                return ResourceManager.GetString("Ums_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name2 ähnelt.
        /// </summary>
        public static string Ums_Name_2 {
            get {
                return ResourceManager.GetString("Ums_Name_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endsaldo ähnelt.
        /// </summary>
        public static string Ums_OverviewGroupHeaderPostBalanceCaption {
            get {
                return ResourceManager.GetString("Ums_OverviewGroupHeaderPostBalanceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anfangssaldo ähnelt.
        /// </summary>
        public static string Ums_OverviewGroupHeaderPreBalanceCaption {
            get {
                return ResourceManager.GetString("Ums_OverviewGroupHeaderPreBalanceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anfangssaldo Fremdwährung ähnelt.
        /// </summary>
        public static string Ums_OverviewGroupHeaderPreEuroBalanceCaption {
            get {
                return ResourceManager.GetString("Ums_OverviewGroupHeaderPreEuroBalanceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Payment Info ID ähnelt.
        /// </summary>
        public static string Ums_PayInf_ID {
            get {
                return ResourceManager.GetString("Ums_PayInf_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Primanota-Nr. ähnelt.
        /// </summary>
        public static string Ums_PriNota {
            get {
                return ResourceManager.GetString("Ums_PriNota", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Info: ähnelt.
        /// </summary>
        public static string Ums_Print_AccountInfo {
            get {
                return ResourceManager.GetString("Ums_Print_AccountInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Titel1 ähnelt.
        /// </summary>
        public static string Ums_Print_Detail_DocumentTitle {
            get {
                return ResourceManager.GetString("Ums_Print_Detail_DocumentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ohne Titel- ähnelt.
        /// </summary>
        public static string Ums_Print_DocumentTitle {
            get {
                return ResourceManager.GetString("Ums_Print_DocumentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitraum: ähnelt.
        /// </summary>
        public static string Ums_Print_PeriodSelectionInfo {
            get {
                return ResourceManager.GetString("Ums_Print_PeriodSelectionInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zweckcode ähnelt.
        /// </summary>
        public static string Ums_PurpCode {
            get {
                return ResourceManager.GetString("Ums_PurpCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Buchungstext: ähnelt.
        /// </summary>
        public static string Ums_Purpose {
            get {
                return ResourceManager.GetString("Ums_Purpose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Referenz ähnelt.
        /// </summary>
        public static string Ums_Ref {
            get {
                return ResourceManager.GetString("Ums_Ref", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die C54 Referenz ähnelt.
        /// </summary>
        public static string Ums_Ref_C54 {
            get {
                return ResourceManager.GetString("Ums_Ref_C54", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die End-to-End-Referenz ähnelt.
        /// </summary>
        public static string Ums_Ref_E2E {
            get {
                return ResourceManager.GetString("Ums_Ref_E2E", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mandats-ID ähnelt.
        /// </summary>
        public static string Ums_Ref_Mandat {
            get {
                return ResourceManager.GetString("Ums_Ref_Mandat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ret-Code ähnelt.
        /// </summary>
        public static string Ums_RetCode {
            get {
                return ResourceManager.GetString("Ums_RetCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ret-Info ähnelt.
        /// </summary>
        public static string Ums_RetInfo {
            get {
                return ResourceManager.GetString("Ums_RetInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlusssaldo ähnelt.
        /// </summary>
        public static string Ums_SaldoEnd {
            get {
                return ResourceManager.GetString("Ums_SaldoEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anfangssaldo ähnelt.
        /// </summary>
        public static string Ums_SaldoStart {
            get {
                return ResourceManager.GetString("Ums_SaldoStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ScheckNr ähnelt.
        /// </summary>
        public static string Ums_ScheckNr {
            get {
                return ResourceManager.GetString("Ums_ScheckNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Soll/Haben ähnelt.
        /// </summary>
        public static string Ums_SH {
            get {
                return ResourceManager.GetString("Ums_SH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Daten der übergebenen Zahlungsaufträge anzeigen ähnelt.
        /// </summary>
        public static string Ums_ShowSentPaymentOrder {
            get {
                return ResourceManager.GetString("Ums_ShowSentPaymentOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Splittungseinträge anzeigen ähnelt.
        /// </summary>
        public static string Ums_ShowSplitEntries {
            get {
                return ResourceManager.GetString("Ums_ShowSplitEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die abbrechen ähnelt.
        /// </summary>
        public static string Ums_SplitBtnCancel {
            get {
                return ResourceManager.GetString("Ums_SplitBtnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die löschen ähnelt.
        /// </summary>
        public static string Ums_SplitBtnDelete {
            get {
                return ResourceManager.GetString("Ums_SplitBtnDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ändern ähnelt.
        /// </summary>
        public static string Ums_SplitBtnModify {
            get {
                return ResourceManager.GetString("Ums_SplitBtnModify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neu ähnelt.
        /// </summary>
        public static string Ums_SplitBtnNew {
            get {
                return ResourceManager.GetString("Ums_SplitBtnNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drucken/Export ähnelt.
        /// </summary>
        public static string Ums_SplitBtnPrintExport {
            get {
                return ResourceManager.GetString("Ums_SplitBtnPrintExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die speichern ähnelt.
        /// </summary>
        public static string Ums_SplitBtnSave {
            get {
                return ResourceManager.GetString("Ums_SplitBtnSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umsatzanteile ähnelt.
        /// </summary>
        public static string Ums_SplitEntries {
            get {
                return ResourceManager.GetString("Ums_SplitEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maximal vergebbarer Restbetrag ähnelt.
        /// </summary>
        public static string Ums_StillToSplit {
            get {
                return ResourceManager.GetString("Ums_StillToSplit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Typ ähnelt.
        /// </summary>
        public static string Ums_TSchlErg {
            get {
                return ResourceManager.GetString("Ums_TSchlErg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die U_Name ähnelt.
        /// </summary>
        public static string Ums_U_Name {
            get {
                return ResourceManager.GetString("Ums_U_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die U_Name_2 ähnelt.
        /// </summary>
        public static string Ums_U_Name_2 {
            get {
                return ResourceManager.GetString("Ums_U_Name_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterkategorie ähnelt.
        /// </summary>
        public static string Ums_UKategorie {
            get {
                return ResourceManager.GetString("Ums_UKategorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterkategorien ähnelt.
        /// </summary>
        public static string Ums_UKategorie_LayoutCaption {
            get {
                return ResourceManager.GetString("Ums_UKategorie_LayoutCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wert ähnelt.
        /// </summary>
        public static string Ums_ValDat {
            get {
                return ResourceManager.GetString("Ums_ValDat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ansicht der Umsätze ähnelt.
        /// </summary>
        public static string Ums_View_Caption {
            get {
                return ResourceManager.GetString("Ums_View_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Von ähnelt.
        /// </summary>
        public static string Ums_Von {
            get {
                return ResourceManager.GetString("Ums_Von", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Referenz ähnelt.
        /// </summary>
        public static string Ums_WeitereRef {
            get {
                return ResourceManager.GetString("Ums_WeitereRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WKZ ähnelt.
        /// </summary>
        public static string Ums_WKZ {
            get {
                return ResourceManager.GetString("Ums_WKZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeit ähnelt.
        /// </summary>
        public static string Ums_Zeit {
            get {
                return ResourceManager.GetString("Ums_Zeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitraum: ähnelt.
        /// </summary>
        public static string Ums_Zeitraum {
            get {
                return ResourceManager.GetString("Ums_Zeitraum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zusatz ähnelt.
        /// </summary>
        public static string Ums_Zusatz {
            get {
                return ResourceManager.GetString("Ums_Zusatz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck1 ähnelt.
        /// </summary>
        public static string Ums_Zweck1 {
            get {
                return ResourceManager.GetString("Ums_Zweck1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck 10 ähnelt.
        /// </summary>
        public static string Ums_Zweck10 {
            get {
                return ResourceManager.GetString("Ums_Zweck10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck 11 ähnelt.
        /// </summary>
        public static string Ums_Zweck11 {
            get {
                return ResourceManager.GetString("Ums_Zweck11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck 12 ähnelt.
        /// </summary>
        public static string Ums_Zweck12 {
            get {
                return ResourceManager.GetString("Ums_Zweck12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck 13 ähnelt.
        /// </summary>
        public static string Ums_Zweck13 {
            get {
                return ResourceManager.GetString("Ums_Zweck13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck 14 ähnelt.
        /// </summary>
        public static string Ums_Zweck14 {
            get {
                return ResourceManager.GetString("Ums_Zweck14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck2 ähnelt.
        /// </summary>
        public static string Ums_Zweck2 {
            get {
                return ResourceManager.GetString("Ums_Zweck2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck3 ähnelt.
        /// </summary>
        public static string Ums_Zweck3 {
            get {
                return ResourceManager.GetString("Ums_Zweck3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck4 ähnelt.
        /// </summary>
        public static string Ums_Zweck4 {
            get {
                return ResourceManager.GetString("Ums_Zweck4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck5 ähnelt.
        /// </summary>
        public static string Ums_Zweck5 {
            get {
                return ResourceManager.GetString("Ums_Zweck5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck6 ähnelt.
        /// </summary>
        public static string Ums_Zweck6 {
            get {
                return ResourceManager.GetString("Ums_Zweck6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck7 ähnelt.
        /// </summary>
        public static string Ums_Zweck7 {
            get {
                return ResourceManager.GetString("Ums_Zweck7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck8 ähnelt.
        /// </summary>
        public static string Ums_Zweck8 {
            get {
                return ResourceManager.GetString("Ums_Zweck8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck9 ähnelt.
        /// </summary>
        public static string Ums_Zweck9 {
            get {
                return ResourceManager.GetString("Ums_Zweck9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ConsoleApp ähnelt.
        /// </summary>
        public static string UnhandledErrorMessageCaption {
            get {
                return ResourceManager.GetString("UnhandledErrorMessageCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unerwarteter Fehler ähnelt.
        /// </summary>
        public static string UnhandledErrorMessageTitleCaption {
            get {
                return ResourceManager.GetString("UnhandledErrorMessageTitleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Open URL ähnelt.
        /// </summary>
        public static string UrlHelper_OpenUrlError_Caption {
            get {
                return ResourceManager.GetString("UrlHelper_OpenUrlError_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Benutzereinstellungsdatei ist gesperrt, die Anwendung wird mit den vorhandenen Einstellungen gestartet. ähnelt.
        /// </summary>
        public static string UserSettings_ReadSettingsError_Locked {
            get {
                return ResourceManager.GetString("UserSettings_ReadSettingsError_Locked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Benutzereinstellungsdatei ist fehlerhaft, die Datei wird überschrieben. Message {0} ähnelt.
        /// </summary>
        public static string UserSettings_ReadSettingsError_Other {
            get {
                return ResourceManager.GetString("UserSettings_ReadSettingsError_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Benutzereinstellungsdatei ist fehlerhaft, die Datei wird überschrieben. Message {0} ähnelt.
        /// </summary>
        public static string UserSettings_ReadSettingsError_XmlParserError {
            get {
                return ResourceManager.GetString("UserSettings_ReadSettingsError_XmlParserError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konfiguration konnte nicht gelöscht werden, weil die Datei in Benutzung ist. ähnelt.
        /// </summary>
        public static string UserSettingsDeleteErrorMessage {
            get {
                return ResourceManager.GetString("UserSettingsDeleteErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konfiguration konnte nicht umbenannt werden, weil die Datei in Benutzung ist. ähnelt.
        /// </summary>
        public static string UserSettingsRenameErrorMessage {
            get {
                return ResourceManager.GetString("UserSettingsRenameErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die in Entwicklung ähnelt.
        /// </summary>
        public static string VersionAddition {
            get {
                return ResourceManager.GetString("VersionAddition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auf_ID ähnelt.
        /// </summary>
        public static string Vhu_Auf_ID {
            get {
                return ResourceManager.GetString("Vhu_Auf_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string Vhu_BtnDelete {
            get {
                return ResourceManager.GetString("Vhu_BtnDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        public static string Vhu_Datum {
            get {
                return ResourceManager.GetString("Vhu_Datum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen der Abholung: %1?\n\nACHTUNG - Durch das Löschen eines Auftrags kann es zur Freigabe der Aufträge durch den Bankkunden kommen! ähnelt.
        /// </summary>
        public static string Vhu_DeleteMessage {
            get {
                return ResourceManager.GetString("Vhu_DeleteMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bis ähnelt.
        /// </summary>
        public static string Vhu_H_BIS_NR {
            get {
                return ResourceManager.GetString("Vhu_H_BIS_NR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Von ähnelt.
        /// </summary>
        public static string Vhu_H_VON_NR {
            get {
                return ResourceManager.GetString("Vhu_H_VON_NR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Info ähnelt.
        /// </summary>
        public static string Vhu_Info {
            get {
                return ResourceManager.GetString("Vhu_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ID ähnelt.
        /// </summary>
        public static string Vhu_lfdnr {
            get {
                return ResourceManager.GetString("Vhu_lfdnr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldo ähnelt.
        /// </summary>
        public static string Vhu_Saldo {
            get {
                return ResourceManager.GetString("Vhu_Saldo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldo (EUR) ähnelt.
        /// </summary>
        public static string Vhu_Saldo_EUR {
            get {
                return ResourceManager.GetString("Vhu_Saldo_EUR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Soll/Haben ähnelt.
        /// </summary>
        public static string Vhu_SH {
            get {
                return ResourceManager.GetString("Vhu_SH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name der Mappe (Client-Seitig) ähnelt.
        /// </summary>
        public static string Vhu_U_Alias {
            get {
                return ResourceManager.GetString("Vhu_U_Alias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bearbeitungsdatum ähnelt.
        /// </summary>
        public static string Vhu_U_BuDat {
            get {
                return ResourceManager.GetString("Vhu_U_BuDat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BLZ ähnelt.
        /// </summary>
        public static string Vhu_U_EBLZ {
            get {
                return ResourceManager.GetString("Vhu_U_EBLZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IBAN ähnelt.
        /// </summary>
        public static string Vhu_U_EIBAN {
            get {
                return ResourceManager.GetString("Vhu_U_EIBAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konto-Nr. ähnelt.
        /// </summary>
        public static string Vhu_U_EKtoNr {
            get {
                return ResourceManager.GetString("Vhu_U_EKtoNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die U_lfdnr ähnelt.
        /// </summary>
        public static string Vhu_U_lfdnr {
            get {
                return ResourceManager.GetString("Vhu_U_lfdnr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auftragszeit ähnelt.
        /// </summary>
        public static string Vhu_U_Zeit {
            get {
                return ResourceManager.GetString("Vhu_U_Zeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwendungszweck ähnelt.
        /// </summary>
        public static string Vhu_Verwendungszweck {
            get {
                return ResourceManager.GetString("Vhu_Verwendungszweck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Währung ähnelt.
        /// </summary>
        public static string Vhu_Waehrung {
            get {
                return ResourceManager.GetString("Vhu_Waehrung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auswahl des Kontos, aus dessen Bestand die Daten gelesen werden sollen ähnelt.
        /// </summary>
        public static string View_ApplicantAccount_Caption {
            get {
                return ResourceManager.GetString("View_ApplicantAccount_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stammdaten ähnelt.
        /// </summary>
        public static string ViewCaption {
            get {
                return ResourceManager.GetString("ViewCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stammdaten ähnelt.
        /// </summary>
        public static string Vmk_Print_DocumentTitle {
            get {
                return ResourceManager.GetString("Vmk_Print_DocumentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stammdaten ähnelt.
        /// </summary>
        public static string Vmk_View_Caption {
            get {
                return ResourceManager.GetString("Vmk_View_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fast-Match – nicht den gesamten Text bestätigen können ähnelt.
        /// </summary>
        public static string VoP_CloseMatch_Error_Text {
            get {
                return ResourceManager.GetString("VoP_CloseMatch_Error_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktualisierte Information anfordern ähnelt.
        /// </summary>
        public static string VoP_CustomerUpdate_ActualName {
            get {
                return ResourceManager.GetString("VoP_CustomerUpdate_ActualName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In Institutskartei gespeicherte Kontoverbindung des genannten Zahlungsempfängers ähnelt.
        /// </summary>
        public static string VoP_CustomerUpdate_DatabaseName {
            get {
                return ResourceManager.GetString("VoP_CustomerUpdate_DatabaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Änderung der IBAN-Institutskartei beantragen ähnelt.
        /// </summary>
        public static string VoP_CustomerUpdate_DatabaseUpdate {
            get {
                return ResourceManager.GetString("VoP_CustomerUpdate_DatabaseUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IBAN Information ähnelt.
        /// </summary>
        public static string VoP_CustomerUpdate_IBAN {
            get {
                return ResourceManager.GetString("VoP_CustomerUpdate_IBAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In Kartei: ähnelt.
        /// </summary>
        public static string VoP_CustomerUpdate_OrderName {
            get {
                return ResourceManager.GetString("VoP_CustomerUpdate_OrderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie trotzdem weiter mit der Transaktion fortfahren, ähnelt.
        /// </summary>
        public static string VoP_CustomerUpdate_Text1 {
            get {
                return ResourceManager.GetString("VoP_CustomerUpdate_Text1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die oder möchten die IBAN-Institutskartei ändern? ähnelt.
        /// </summary>
        public static string VoP_CustomerUpdate_Text2 {
            get {
                return ResourceManager.GetString("VoP_CustomerUpdate_Text2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Korrekturanfrage ähnelt.
        /// </summary>
        public static string VoP_CustomerUpdate_Title {
            get {
                return ResourceManager.GetString("VoP_CustomerUpdate_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  ähnelt.
        /// </summary>
        public static string VoP_Feedback_Header {
            get {
                return ResourceManager.GetString("VoP_Feedback_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Keine Übereinstimmung ähnelt.
        /// </summary>
        public static string VoP_Feedback_Heading_No_Match {
            get {
                return ResourceManager.GetString("VoP_Feedback_Heading_No_Match", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  ähnelt.
        /// </summary>
        public static string VoP_Feedback_Heading_Partial_Match {
            get {
                return ResourceManager.GetString("VoP_Feedback_Heading_Partial_Match", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mit Vorbehalt weitermachen ähnelt.
        /// </summary>
        public static string VoP_Feedback_Proceed {
            get {
                return ResourceManager.GetString("VoP_Feedback_Proceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Daten geprüft ähnelt.
        /// </summary>
        public static string VoP_MatchTitle_All {
            get {
                return ResourceManager.GetString("VoP_MatchTitle_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Daten geprüft - SRZ gesetzt ähnelt.
        /// </summary>
        public static string VoP_MatchTitle_All_SRZ {
            get {
                return ResourceManager.GetString("VoP_MatchTitle_All_SRZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fast ähnelt.
        /// </summary>
        public static string VoP_MatchTitle_CloseMatch {
            get {
                return ResourceManager.GetString("VoP_MatchTitle_CloseMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Passt ähnelt.
        /// </summary>
        public static string VoP_MatchTitle_Match {
            get {
                return ResourceManager.GetString("VoP_MatchTitle_Match", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Passt nicht ähnelt.
        /// </summary>
        public static string VoP_MatchTitle_NoMatch {
            get {
                return ResourceManager.GetString("VoP_MatchTitle_NoMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nicht geprüft ähnelt.
        /// </summary>
        public static string VoP_MatchTitle_NotApplicable {
            get {
                return ResourceManager.GetString("VoP_MatchTitle_NotApplicable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nicht übereinstimmen – kein Match ähnelt.
        /// </summary>
        public static string VoP_NoMatch_Error_Text {
            get {
                return ResourceManager.GetString("VoP_NoMatch_Error_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konnte nicht überprüft werden ähnelt.
        /// </summary>
        public static string VoP_NotApplicable_Error_Text {
            get {
                return ResourceManager.GetString("VoP_NotApplicable_Error_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Letzte Aktualisierung: ähnelt.
        /// </summary>
        public static string VoP_Response_Job_Details_Text {
            get {
                return ResourceManager.GetString("VoP_Response_Job_Details_Text", resourceCulture);
            }
        }
    }
}
