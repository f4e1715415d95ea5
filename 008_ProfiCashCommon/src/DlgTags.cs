/*
 * Collects dialog tags as compile-time constants. All but two are strings of decimal digits, and
 * those two are ints.
 */
namespace ProfiCash.Common
{
    /// <summary>
    /// Dialog tags
    /// </summary>
    public static class DlgTags
    {
        /// <summary>
        /// A const value is copied into every assembly that uses it at compile time, so changing a
        /// value only takes effect once those assemblies are recompiled.
        /// </summary>
        public const string JOBERSTELLUNG_FILECREATION_EBICS_SENDEN_HOLEN = "1048";
        public const string JOBERSTELLUNG_FILECREATION_EBICS_DTAZV_EXTERN = "1341";
        public const string JOBERSTELLUNG_UMSATZABFRAGE_HBCI = "1035";
        public const string JOBERSTELLUNG_DATENFINANZGRUPPE_HBCI = "1044";
        public const string JOBERSTELLUNG_ELEKTR_KONTOAUSZUEGE_HBCI = "1086";
        public const string JOBERSTELLUNG_UMSATZABFRAGE_EBICS = "1060";
        public const string JOBERSTELLUNG_DEVISENKURSE = "1343";
        public const string JOBERSTELLUNG_STATUSPROTOKOL_HBCI = "1345";
        public const string JOBERSTELLUNG_REQUEST_TO_PAY_STATUS_EBICS = "1404";
        public const string JOBERSTELLUNG_REQUEST_TO_PAY_SEND_SEPA_XML_EBICS = "1405";
        public const string JOBERSTELLUNG_REQUEST_TO_PAY_SEND_EBICS = "1406";
        public const string JOBERSTELLUNG_REQUEST_TO_PAY_GET_STATUS_EBICS = "1407";
        public const string JOBERSTELLUNG_REQUEST_TO_PAY_GET_EBICS = "1408";
        public const string JOBERSTELLUNG_VOP_STATUS_REPORT = "1409";
        /// <summary>
        /// "11" and "12" are short strings in a list of mostly four-digit values. Compare them as
        /// strings, because the ordinal order of "11" and "1048" differs from their numeric order.
        /// </summary>
        public const string JOBERSTELLUNG_PAYMENT_HBCI = "11";
        public const string JOBERSTELLUNG_PAYMENT_EBICS = "12";
        public const string JOBERSTELLUNG_PAYMENT_SEPA_XML_HBCI = "1160";
        public const string JOBERSTELLUNG_PAYMENT_SEPA_XML_EBICS = "1301";
        public const string JOBERSTELLUNG_PAYMENT_DTAZV = "1135";
        /// <summary>
        /// The values "1" to "4" recur in the DTAZV_PROCESSING group, so a tag value alone cannot
        /// tell which constant produced it. A switch with case labels from both groups will not
        /// compile because of duplicate labels.
        /// </summary>
        public const string JOBERSTELLUNG_PAYMENT_SEPA_XML_DATEI_ERSTELLEN = "1";
        public const string JOBERSTELLUNG_PAYMENT_SEPA_XML_WIEDERHOLEN = "2";
        public const string JOBERSTELLUNG_PAYMENT_SEPA_XML_STORNIEREN = "3";
        public const string JOBERSTELLUNG_PAYMENT_SEPA_XML_LOESCHEN = "4";
        public const string JOBEXECUTION_DFUE = "1032";
        /// <summary>
        /// This is the only five-digit value.
        /// </summary>
        public const string JOBEXECUTION_DFUE_AUTOSTART = "11029";
        public const string JOBEXECUTION_EU_HBCI = "1070";
        public const string JOBEXECUTION_EU_EBICS = "1071";
        public const string DTAZV_PROCESSING_DATEI_ERSTELLEN = "1";
        public const string DTAZV_PROCESSING_WIEDERHOLEN = "2";
        public const string DTAZV_PROCESSING_STORNIEREN = "3";
        public const string DTAZV_PROCESSING_LOESCHEN = "4";
        /// <summary>
        /// FAELLIGKEITS_UEBERSICHT and MASS_CHANGE_CATEGORIES share "0", so a switch cannot use
        /// both as case labels.
        /// </summary>
        public const string FAELLIGKEITS_UEBERSICHT = "0";
        public const string AZV_UEBER_HBCI_ERSTELLEN = "5";
        public const string AZV_UEBER_EBICS_ERSTELLEN = "6";
        public const string MASS_CHANGE_CATEGORIES = "0";
        public const string AZV_AUFTRAG_NEU = "1053";
        public const string AZV_AUFTRAG_AENDERN = "1055";
        public const string SLD_LISTE = "1238";
        public const string AUSWERT_KAT = "1284";
        public const string MASSAEND_KAT = "1255";
        public const string UMS_LISTE = "1118";
        public const string AUS_LISTE = "1119";
        public const string X_IMP_AUF = "1104";
        public const string X_IMP_K_AUF = "1263";
        public const string X_IMP_KND = "1102";
        public const string X_IMP_BNK = "1103";
        public const string X_EXP_AUF = "1108";
        public const string X_EXP_K_AUF = "1264";
        public const string X_EXP_KND = "1106";
        public const string X_EXP_BNK = "1107";
        public const string X_EXP_HIS = "1105";
        public const string X_EXP_UMZ = "1109";
        public const string X_EXP_UMS_CAMT = "1376";
        public const string X_EXP_UMS_MT940 = "1245";
        public const string X_EXP_UMS_BANKBOY = "1274";
        public const string X_EXP_UMS_SAP = "1315";
        public const string X_EXP_UMS_ED = "1325";
        public const string X_EXP_UMS_SP = "1144";
        public const string X_EXP_UMS_WILKEN = "1360";
        public const string MASLOE_HIS = "1065";
        public const string MASLOE_HIS_AZV = "1390";
        public const string MASLOE_KUNDE = "1067";
        public const string MASLOE_KONTO = "1113";
        public const string MASLOE_UMS = "1066";
        public const string MASLOE_DATENSICHERUNG = "1080";
        /// <summary>
        /// These two are ints. Matching them against the string tags needs an explicit conversion,
        /// because 1362 never equals "1362".
        /// </summary>
        public const int DTA2XMLEINLESEN = 1362;
        public const int SEPA_EINLESEN = 1078;
        /// <summary>
        /// Like the rest, the values from here on are strings of digits, compared as text.
        /// </summary>
        public const string TASK_MENUBAR_ANWENDER = "1148";
        public const string TASK_MENUBAR_KONTENPROFIL = "1361";
        public const string IZV_AUFTRAEGE = "1258";
        public const string IZV_AUFTRAEGE_ERF = "1257";
        public const string KALK_AUFTRAEGE = "1262";
        public const string KALK_AUFTRAEGE_ERF = "1261";
    }
}
