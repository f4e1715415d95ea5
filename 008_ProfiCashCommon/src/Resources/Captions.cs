/*
 * Exposes localized caption texts as static string properties, one property per resource entry.
 * Each getter passes its own key and the shared resourceCulture value to ResourceManager.GetString
 * and returns the result unchanged. Nothing is cached, so every read does a fresh lookup, and
 * changing resourceCulture changes what every property returns on its next access. In every
 * property the key literal is spelled exactly like the property name. That lets a maintainer go
 * from a property used in calling code straight to its entry in the resource files.
 */
namespace ProfiCash.Common.Resources {
    public partial class Captions {
        
        /// <summary>
        /// The _Socks5 suffix makes this a key of its own, apart from any caption without that
        /// suffix. GetString does not strip suffixes or try a shorter key. If this entry is absent
        /// from every resource set, the caller gets null rather than the text of the related
        /// caption.
        /// </summary>
        public static string InternetOptions_Proxyadresse_Socks5 {
            get {
                return ResourceManager.GetString("InternetOptions_Proxyadresse_Socks5", resourceCulture);
            }
        }
        
        /// <summary>
        /// The culture is read when the property is read, not when the class is loaded. For a
        /// specific culture such as fr-CH, the standard lookup tries fr-CH resources first, then
        /// fr, then the neutral resources, and returns the first match. A caption translated only
        /// in the neutral set therefore still appears in every culture.
        /// </summary>
        public static string InternetOptions_Proxyanschluss {
            get {
                return ResourceManager.GetString("InternetOptions_Proxyanschluss", resourceCulture);
            }
        }
        
        /// <summary>
        /// No formatting happens in these getters. Any placeholder text stored in the entry reaches
        /// the caller exactly as stored, and filling it in is up to the caller.
        /// </summary>
        public static string InternetOptions_Proxyanschluss_Socks5 {
            get {
                return ResourceManager.GetString("InternetOptions_Proxyanschluss_Socks5", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming a property does not affect lookup as long as the string literal stays the same.
        /// Editing only the literal points the property at a different entry. A key that exists in
        /// no resource set compiles without complaint and yields null at run time.
        /// </summary>
        public static string Izv_AAlias {
            get {
                return ResourceManager.GetString("Izv_AAlias", resourceCulture);
            }
        }
        
        public static string Izv_Absname {
            get {
                return ResourceManager.GetString("Izv_Absname", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _1 suffix is just part of the key text. GetString does not parse it as an index, so
        /// Izv_Absname and Izv_Absname_1 are two independent entries that can be translated
        /// differently.
        /// </summary>
        public static string Izv_Absname_1 {
            get {
                return ResourceManager.GetString("Izv_Absname_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key starts its second segment in lower case. Lookup matches keys case-sensitively
        /// unless the resource manager's IgnoreCase is switched on, so a literal typed as
        /// "Izv_AbweichAG" would miss this entry and return null.
        /// </summary>
        public static string Izv_abweichAG {
            get {
                return ResourceManager.GetString("Izv_abweichAG", resourceCulture);
            }
        }
        
        public static string Izv_abweichKnd {
            get {
                return ResourceManager.GetString("Izv_abweichKnd", resourceCulture);
            }
        }
        
        public static string Izv_AuftrGruppe {
            get {
                return ResourceManager.GetString("Izv_AuftrGruppe", resourceCulture);
            }
        }
        
        public static string Izv_bank_vw {
            get {
                return ResourceManager.GetString("Izv_bank_vw", resourceCulture);
            }
        }
        
        public static string Izv_Beginn {
            get {
                return ResourceManager.GetString("Izv_Beginn", resourceCulture);
            }
        }
        
        public static string Izv_BelegNr {
            get {
                return ResourceManager.GetString("Izv_BelegNr", resourceCulture);
            }
        }
        
        public static string Izv_Betrag {
            get {
                return ResourceManager.GetString("Izv_Betrag", resourceCulture);
            }
        }
        
        /// <summary>
        /// These amount-related captions are separate keys. A change to the Izv_Betrag translation
        /// leaves Izv_BetragOhneSteuer and Izv_Brutto untouched, so related captions have to be
        /// kept consistent by hand in each culture's resources.
        /// </summary>
        public static string Izv_BetragOhneSteuer {
            get {
                return ResourceManager.GetString("Izv_BetragOhneSteuer", resourceCulture);
            }
        }
        
        public static string Izv_Brutto {
            get {
                return ResourceManager.GetString("Izv_Brutto", resourceCulture);
            }
        }
        
        public static string Izv_Dat_Mandat {
            get {
                return ResourceManager.GetString("Izv_Dat_Mandat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Digits inside a key, as in E2E here, need no special handling. The key is an opaque
        /// string compared as a whole.
        /// </summary>
        public static string Izv_E2E_Ref {
            get {
                return ResourceManager.GetString("Izv_E2E_Ref", resourceCulture);
            }
        }
        
        public static string Izv_EAlias {
            get {
                return ResourceManager.GetString("Izv_EAlias", resourceCulture);
            }
        }
        
        public static string Izv_EIBAN {
            get {
                return ResourceManager.GetString("Izv_EIBAN", resourceCulture);
            }
        }
        
        public static string Izv_Empname {
            get {
                return ResourceManager.GetString("Izv_Empname", resourceCulture);
            }
        }
        
        public static string Izv_Empname_1 {
            get {
                return ResourceManager.GetString("Izv_Empname_1", resourceCulture);
            }
        }
        
        public static string Izv_Ende {
            get {
                return ResourceManager.GetString("Izv_Ende", resourceCulture);
            }
        }
        
        public static string Izv_faellig {
            get {
                return ResourceManager.GetString("Izv_faellig", resourceCulture);
            }
        }
        
        public static string Izv_Fibu {
            get {
                return ResourceManager.GetString("Izv_Fibu", resourceCulture);
            }
        }
        
        public static string Izv_Kategorie {
            get {
                return ResourceManager.GetString("Izv_Kategorie", resourceCulture);
            }
        }
        
        public static string Izv_LfdNr {
            get {
                return ResourceManager.GetString("Izv_LfdNr", resourceCulture);
            }
        }
        
        public static string Izv_LS_Art {
            get {
                return ResourceManager.GetString("Izv_LS_Art", resourceCulture);
            }
        }
        
        public static string Izv_Mandatsdatum {
            get {
                return ResourceManager.GetString("Izv_Mandatsdatum", resourceCulture);
            }
        }
        
        public static string Izv_Mandatsref {
            get {
                return ResourceManager.GetString("Izv_Mandatsref", resourceCulture);
            }
        }
        
        public static string Izv_Mwstabs {
            get {
                return ResourceManager.GetString("Izv_Mwstabs", resourceCulture);
            }
        }
        
        public static string Izv_Mwstpro {
            get {
                return ResourceManager.GetString("Izv_Mwstpro", resourceCulture);
            }
        }
        
        public static string Izv_Name {
            get {
                return ResourceManager.GetString("Izv_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Izv_Print_Document_Title and Izv_Print_Due_Document_Title are looked up independently. A
        /// culture that lacks the second one falls back along the culture chain for that key only,
        /// never to the first title.
        /// </summary>
        public static string Izv_Print_Document_Title {
            get {
                return ResourceManager.GetString("Izv_Print_Document_Title", resourceCulture);
            }
        }
        
        public static string Izv_Print_Due_Document_Title {
            get {
                return ResourceManager.GetString("Izv_Print_Due_Document_Title", resourceCulture);
            }
        }
        
        public static string Izv_PurpCodeText {
            get {
                return ResourceManager.GetString("Izv_PurpCodeText", resourceCulture);
            }
        }
        
        public static string Izv_Ref_Auftr {
            get {
                return ResourceManager.GetString("Izv_Ref_Auftr", resourceCulture);
            }
        }
        
        public static string Izv_Ref_Mandat {
            get {
                return ResourceManager.GetString("Izv_Ref_Mandat", resourceCulture);
            }
        }
        
        public static string Izv_Skontoabs {
            get {
                return ResourceManager.GetString("Izv_Skontoabs", resourceCulture);
            }
        }
        
        public static string Izv_Skontopro {
            get {
                return ResourceManager.GetString("Izv_Skontopro", resourceCulture);
            }
        }
        
        public static string Izv_Typ {
            get {
                return ResourceManager.GetString("Izv_Typ", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key spells UKategorie with a capital K, while the customer group further down uses
        /// Knd_Ukategorie with a lower-case k. With case-sensitive lookup these are unrelated
        /// entries. Copying one spelling into the other group's literal would return null.
        /// </summary>
        public static string Izv_UKategorie {
            get {
                return ResourceManager.GetString("Izv_UKategorie", resourceCulture);
            }
        }
        
        public static string Izv_Wiederkehrend {
            get {
                return ResourceManager.GetString("Izv_Wiederkehrend", resourceCulture);
            }
        }
        
        public static string Izv_WKZ {
            get {
                return ResourceManager.GetString("Izv_WKZ", resourceCulture);
            }
        }
        
        public static string Izv_Zusatz {
            get {
                return ResourceManager.GetString("Izv_Zusatz", resourceCulture);
            }
        }
        
        public static string Izv_Zweck {
            get {
                return ResourceManager.GetString("Izv_Zweck", resourceCulture);
            }
        }
        
        /// <summary>
        /// The prefix is part of the key. The same suffix under different prefixes, as in
        /// Izv_Kategorie, Kat_Kategorie and Knd_Kategorie, names three independent entries that can
        /// be translated and changed separately.
        /// </summary>
        public static string Jex_Delete {
            get {
                return ResourceManager.GetString("Jex_Delete", resourceCulture);
            }
        }
        
        public static string Jex_Edit {
            get {
                return ResourceManager.GetString("Jex_Edit", resourceCulture);
            }
        }
        
        public static string Jex_Jobs {
            get {
                return ResourceManager.GetString("Jex_Jobs", resourceCulture);
            }
        }
        
        public static string Jex_KontoKat {
            get {
                return ResourceManager.GetString("Jex_KontoKat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Callers that combine this value with other text should allow for null. In C#, "text" +
        /// null gives "text", so a missing entry silently disappears from a concatenated caption.
        /// Calling a method such as Trim on the returned null throws NullReferenceException
        /// instead.
        /// </summary>
        public static string Jex_NotOK {
            get {
                return ResourceManager.GetString("Jex_NotOK", resourceCulture);
            }
        }
        
        public static string Jex_Quit {
            get {
                return ResourceManager.GetString("Jex_Quit", resourceCulture);
            }
        }
        
        public static string Jex_Rundruf {
            get {
                return ResourceManager.GetString("Jex_Rundruf", resourceCulture);
            }
        }
        
        public static string Jex_Start {
            get {
                return ResourceManager.GetString("Jex_Start", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has two underscores between the group prefix and SHOWSUM_BUTTON, as do the two
        /// TITLE keys after it. A literal written with a single underscore would be a different key
        /// and would not be found.
        /// </summary>
        public static string JobCreationExternalFile__SHOWSUM_BUTTON {
            get {
                return ResourceManager.GetString("JobCreationExternalFile__SHOWSUM_BUTTON", resourceCulture);
            }
        }
        
        public static string JobCreationExternalFile__TITLE_1 {
            get {
                return ResourceManager.GetString("JobCreationExternalFile__TITLE_1", resourceCulture);
            }
        }
        
        public static string JobCreationExternalFile__TITLE_2 {
            get {
                return ResourceManager.GetString("JobCreationExternalFile__TITLE_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// All properties are static and keep no state of their own. Concurrent reads share only
        /// ResourceManager and resourceCulture, and each read's result depends on the culture value
        /// at that moment.
        /// </summary>
        public static string JobCreationExternalFile_AUFTRAGSART {
            get {
                return ResourceManager.GetString("JobCreationExternalFile_AUFTRAGSART", resourceCulture);
            }
        }
        
        public static string JobCreationExternalFile_DATE {
            get {
                return ResourceManager.GetString("JobCreationExternalFile_DATE", resourceCulture);
            }
        }
        
        public static string JobCreationExternalFile_DIRECTORY {
            get {
                return ResourceManager.GetString("JobCreationExternalFile_DIRECTORY", resourceCulture);
            }
        }
        
        public static string JobCreationExternalFile_FILE {
            get {
                return ResourceManager.GetString("JobCreationExternalFile_FILE", resourceCulture);
            }
        }
        
        public static string JobCreationExternalFile_HEADER {
            get {
                return ResourceManager.GetString("JobCreationExternalFile_HEADER", resourceCulture);
            }
        }
        
        public static string JobCreationExternalFile_HEADER_INFO {
            get {
                return ResourceManager.GetString("JobCreationExternalFile_HEADER_INFO", resourceCulture);
            }
        }
        
        public static string JobCreationExternalFile_JOB_CREATION {
            get {
                return ResourceManager.GetString("JobCreationExternalFile_JOB_CREATION", resourceCulture);
            }
        }
        
        public static string JobCreationExternalFile_SELECTION {
            get {
                return ResourceManager.GetString("JobCreationExternalFile_SELECTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The JobCreationFetch and JobCreationExternalFile groups both define DATE, DIRECTORY,
        /// HEADER, HEADER_INFO, JOB_CREATION and SELECTION. Each group prefix makes its own key, so
        /// editing one group's text never changes the other's.
        /// </summary>
        public static string JobCreationFetch_DATE {
            get {
                return ResourceManager.GetString("JobCreationFetch_DATE", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_DIRECTORY {
            get {
                return ResourceManager.GetString("JobCreationFetch_DIRECTORY", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_FolderEKA {
            get {
                return ResourceManager.GetString("JobCreationFetch_FolderEKA", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_HEADER {
            get {
                return ResourceManager.GetString("JobCreationFetch_HEADER", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_HEADER_INFO {
            get {
                return ResourceManager.GetString("JobCreationFetch_HEADER_INFO", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_JOB_CREATION {
            get {
                return ResourceManager.GetString("JobCreationFetch_JOB_CREATION", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_SELECTION {
            get {
                return ResourceManager.GetString("JobCreationFetch_SELECTION", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_TITLE_1 {
            get {
                return ResourceManager.GetString("JobCreationFetch_TITLE_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// TITLE_10 sits between TITLE_1 and TITLE_2 only because of how the declarations are
        /// ordered. Declaration order has no effect on lookup, so a new TITLE_11 can be placed
        /// anywhere in the class as long as its key literal matches an entry.
        /// </summary>
        public static string JobCreationFetch_TITLE_10 {
            get {
                return ResourceManager.GetString("JobCreationFetch_TITLE_10", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_TITLE_2 {
            get {
                return ResourceManager.GetString("JobCreationFetch_TITLE_2", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_TITLE_3 {
            get {
                return ResourceManager.GetString("JobCreationFetch_TITLE_3", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_TITLE_4 {
            get {
                return ResourceManager.GetString("JobCreationFetch_TITLE_4", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_TITLE_5 {
            get {
                return ResourceManager.GetString("JobCreationFetch_TITLE_5", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_TITLE_6 {
            get {
                return ResourceManager.GetString("JobCreationFetch_TITLE_6", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_TITLE_7 {
            get {
                return ResourceManager.GetString("JobCreationFetch_TITLE_7", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_TITLE_8 {
            get {
                return ResourceManager.GetString("JobCreationFetch_TITLE_8", resourceCulture);
            }
        }
        
        public static string JobCreationFetch_TITLE_9 {
            get {
                return ResourceManager.GetString("JobCreationFetch_TITLE_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property here, this returns a single string. If the entry exists in the
        /// resources but holds a non-string value, the standard GetString throws
        /// InvalidOperationException rather than converting it.
        /// </summary>
        public static string JobCreationFetch_TURNUS {
            get {
                return ResourceManager.GetString("JobCreationFetch_TURNUS", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_AENDERN {
            get {
                return ResourceManager.GetString("JobCreationPayment_AENDERN", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_AUFTRAEGE_ANZEIGEN {
            get {
                return ResourceManager.GetString("JobCreationPayment_AUFTRAEGE_ANZEIGEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// AUFTRAGSGRUPPE_VON, AUFTRAGSGRUPPE_BIS and AUFTRAGSGRUPPE_CHECKBOX_TEXT share a prefix
        /// but are looked up one by one. Each is resolved separately on every read, so within one
        /// read sequence their cultures match only if resourceCulture is not changed in between.
        /// </summary>
        public static string JobCreationPayment_AUFTRAGSGRUPPE_BIS {
            get {
                return ResourceManager.GetString("JobCreationPayment_AUFTRAGSGRUPPE_BIS", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_AUFTRAGSGRUPPE_CHECKBOX_TEXT {
            get {
                return ResourceManager.GetString("JobCreationPayment_AUFTRAGSGRUPPE_CHECKBOX_TEXT", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_AUFTRAGSGRUPPE_VON {
            get {
                return ResourceManager.GetString("JobCreationPayment_AUFTRAGSGRUPPE_VON", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_AUSFUEHRUNGSDATUM {
            get {
                return ResourceManager.GetString("JobCreationPayment_AUSFUEHRUNGSDATUM", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_AUSNVERARB {
            get {
                return ResourceManager.GetString("JobCreationPayment_AUSNVERARB", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_BATCHBOOKING {
            get {
                return ResourceManager.GetString("JobCreationPayment_BATCHBOOKING", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_BEENDEN {
            get {
                return ResourceManager.GetString("JobCreationPayment_BEENDEN", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_BLZ_KONTONR {
            get {
                return ResourceManager.GetString("JobCreationPayment_BLZ_KONTONR", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_DATEI_ERSTELLEN {
            get {
                return ResourceManager.GetString("JobCreationPayment_DATEI_ERSTELLEN", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_DAUERAUFTRAEGE {
            get {
                return ResourceManager.GetString("JobCreationPayment_DAUERAUFTRAEGE", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_DTAZV_DATEI {
            get {
                return ResourceManager.GetString("JobCreationPayment_DTAZV_DATEI", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_EINZELAUFTRAEGE {
            get {
                return ResourceManager.GetString("JobCreationPayment_EINZELAUFTRAEGE", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_FAELLIGKEIT {
            get {
                return ResourceManager.GetString("JobCreationPayment_FAELLIGKEIT", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_FILE {
            get {
                return ResourceManager.GetString("JobCreationPayment_FILE", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_HEADER_SORTIERUNG {
            get {
                return ResourceManager.GetString("JobCreationPayment_HEADER_SORTIERUNG", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_HEADER_VORGABEN {
            get {
                return ResourceManager.GetString("JobCreationPayment_HEADER_VORGABEN", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_ID_ZAHLUNG {
            get {
                return ResourceManager.GetString("JobCreationPayment_ID_ZAHLUNG", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_KONTO_KUERZEL {
            get {
                return ResourceManager.GetString("JobCreationPayment_KONTO_KUERZEL", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_LASTSCHRIFT {
            get {
                return ResourceManager.GetString("JobCreationPayment_LASTSCHRIFT", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_LISTE_DRUCKEN {
            get {
                return ResourceManager.GetString("JobCreationPayment_LISTE_DRUCKEN", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_MANUELL_VERTEILEN {
            get {
                return ResourceManager.GetString("JobCreationPayment_MANUELL_VERTEILEN", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_NETTOBETRAG {
            get {
                return ResourceManager.GetString("JobCreationPayment_NETTOBETRAG", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_NICHT_JOB_ZUSAMMENFASSEN {
            get {
                return ResourceManager.GetString("JobCreationPayment_NICHT_JOB_ZUSAMMENFASSEN", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_NUMMER {
            get {
                return ResourceManager.GetString("JobCreationPayment_NUMMER", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_SELECTION {
            get {
                return ResourceManager.GetString("JobCreationPayment_SELECTION", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_TERMIN_UEBERWEISUNG {
            get {
                return ResourceManager.GetString("JobCreationPayment_TERMIN_UEBERWEISUNG", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four SEPA_XML_DATEI titles differ only in their last segment. Because matching is
        /// exact, a literal that is one segment short finds nothing and the getter returns null.
        /// </summary>
        public static string JobCreationPayment_TITLE_SEPA_XML_DATEI_ERSTELLEN {
            get {
                return ResourceManager.GetString("JobCreationPayment_TITLE_SEPA_XML_DATEI_ERSTELLEN", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_TITLE_SEPA_XML_DATEI_LOESCHEN {
            get {
                return ResourceManager.GetString("JobCreationPayment_TITLE_SEPA_XML_DATEI_LOESCHEN", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_TITLE_SEPA_XML_DATEI_STORNIEREN {
            get {
                return ResourceManager.GetString("JobCreationPayment_TITLE_SEPA_XML_DATEI_STORNIEREN", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_TITLE_SEPA_XML_DATEI_WIEDERHOLEN {
            get {
                return ResourceManager.GetString("JobCreationPayment_TITLE_SEPA_XML_DATEI_WIEDERHOLEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ZV_JOB titles combine several segments, for example EBICS_EXT_SEPA_REQUESTTOPAY.
        /// Each full combination is its own entry, and a longer key never falls back to a shorter
        /// one such as JobCreationPayment_TITLE_ZV_JOB_EBICS.
        /// </summary>
        public static string JobCreationPayment_TITLE_ZV_JOB_DTAZV_EXT {
            get {
                return ResourceManager.GetString("JobCreationPayment_TITLE_ZV_JOB_DTAZV_EXT", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_TITLE_ZV_JOB_EBICS {
            get {
                return ResourceManager.GetString("JobCreationPayment_TITLE_ZV_JOB_EBICS", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_TITLE_ZV_JOB_EBICS_EXT_SEPA {
            get {
                return ResourceManager.GetString("JobCreationPayment_TITLE_ZV_JOB_EBICS_EXT_SEPA", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_TITLE_ZV_JOB_EBICS_EXT_SEPA_REQUESTTOPAY {
            get {
                return ResourceManager.GetString("JobCreationPayment_TITLE_ZV_JOB_EBICS_EXT_SEPA_REQUESTTOPAY", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_TITLE_ZV_JOB_EBICS_REQUESTTOPAY {
            get {
                return ResourceManager.GetString("JobCreationPayment_TITLE_ZV_JOB_EBICS_REQUESTTOPAY", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_TITLE_ZV_JOB_HBCI {
            get {
                return ResourceManager.GetString("JobCreationPayment_TITLE_ZV_JOB_HBCI", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_TITLE_ZV_JOB_HBCI_EXT_SEPA {
            get {
                return ResourceManager.GetString("JobCreationPayment_TITLE_ZV_JOB_HBCI_EXT_SEPA", resourceCulture);
            }
        }
        
        /// <summary>
        /// Both the identifier and the key contain the character Ü. The literal must keep that
        /// exact character. The transliterated form UEBERWEISUNG is a different key with its own
        /// property just below, so the two cannot be used interchangeably. The source file's
        /// encoding must also preserve the character, or the literal will no longer match the
        /// resource entry.
        /// </summary>
        public static string JobCreationPayment_ÜBERWEISUNG_LASTSCHRIFT {
            get {
                return ResourceManager.GetString("JobCreationPayment_ÜBERWEISUNG_LASTSCHRIFT", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the transliterated counterpart of the key above. The two entries are resolved
        /// independently and can hold different texts.
        /// </summary>
        public static string JobCreationPayment_UEBERWEISUNG {
            get {
                return ResourceManager.GetString("JobCreationPayment_UEBERWEISUNG", resourceCulture);
            }
        }
        
        public static string JobCreationPayment_VERSANDDATUM {
            get {
                return ResourceManager.GetString("JobCreationPayment_VERSANDDATUM", resourceCulture);
            }
        }
        
        /// <summary>
        /// The JobCreationPaymentDispatcher keys repeat some suffixes used by the
        /// JobCreationPayment group, such as LASTSCHRIFT and UEBERWEISUNG in plural form. The
        /// differing prefix and ending make each one a distinct lookup.
        /// </summary>
        public static string JobCreationPaymentDispatcher_ASSIGN_ACCOUNT {
            get {
                return ResourceManager.GetString("JobCreationPaymentDispatcher_ASSIGN_ACCOUNT", resourceCulture);
            }
        }
        
        public static string JobCreationPaymentDispatcher_AUSFUEHRUNGSKONTO {
            get {
                return ResourceManager.GetString("JobCreationPaymentDispatcher_AUSFUEHRUNGSKONTO", resourceCulture);
            }
        }
        
        public static string JobCreationPaymentDispatcher_BETRAG {
            get {
                return ResourceManager.GetString("JobCreationPaymentDispatcher_BETRAG", resourceCulture);
            }
        }
        
        public static string JobCreationPaymentDispatcher_CREATE {
            get {
                return ResourceManager.GetString("JobCreationPaymentDispatcher_CREATE", resourceCulture);
            }
        }
        
        public static string JobCreationPaymentDispatcher_HEADER {
            get {
                return ResourceManager.GetString("JobCreationPaymentDispatcher_HEADER", resourceCulture);
            }
        }
        
        public static string JobCreationPaymentDispatcher_LASTSCHRIFTEN {
            get {
                return ResourceManager.GetString("JobCreationPaymentDispatcher_LASTSCHRIFTEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// The value of this entry reaches the caller untouched. Whether it is shown as a message
        /// or a label depends entirely on the calling code, which these getters do not influence.
        /// </summary>
        public static string JobCreationPaymentDispatcher_NO_SELECTED_ORDER {
            get {
                return ResourceManager.GetString("JobCreationPaymentDispatcher_NO_SELECTED_ORDER", resourceCulture);
            }
        }
        
        public static string JobCreationPaymentDispatcher_TITLE_1 {
            get {
                return ResourceManager.GetString("JobCreationPaymentDispatcher_TITLE_1", resourceCulture);
            }
        }
        
        public static string JobCreationPaymentDispatcher_TITLE_2 {
            get {
                return ResourceManager.GetString("JobCreationPaymentDispatcher_TITLE_2", resourceCulture);
            }
        }
        
        public static string JobCreationPaymentDispatcher_UEBERWEISUNGEN {
            get {
                return ResourceManager.GetString("JobCreationPaymentDispatcher_UEBERWEISUNGEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// JobCreationRequestToPay_JobCreate and JobCreationRequestToPayResponse_JobCreate end in
        /// the same segment but have different prefixes. They resolve to separate entries, and a
        /// missing Response entry does not fall back to the other one.
        /// </summary>
        public static string JobCreationRequestToPay_JobCreate {
            get {
                return ResourceManager.GetString("JobCreationRequestToPay_JobCreate", resourceCulture);
            }
        }
        
        public static string JobCreationRequestToPayResponse_JobCreate {
            get {
                return ResourceManager.GetString("JobCreationRequestToPayResponse_JobCreate", resourceCulture);
            }
        }
        
        public static string JobEdit_AUFTRAEGE_ANZEIGEN {
            get {
                return ResourceManager.GetString("JobEdit_AUFTRAEGE_ANZEIGEN", resourceCulture);
            }
        }
        
        public static string JobEdit_AUFTRAEGE_EINZELN_BUCHEN {
            get {
                return ResourceManager.GetString("JobEdit_AUFTRAEGE_EINZELN_BUCHEN", resourceCulture);
            }
        }
        
        public static string JobEdit_AUFTRAG_NICHT_AUSFUEHREN {
            get {
                return ResourceManager.GetString("JobEdit_AUFTRAG_NICHT_AUSFUEHREN", resourceCulture);
            }
        }
        
        public static string JobEdit_BANKAUSFUEHRUNG {
            get {
                return ResourceManager.GetString("JobEdit_BANKAUSFUEHRUNG", resourceCulture);
            }
        }
        
        public static string JobEdit_BIS {
            get {
                return ResourceManager.GetString("JobEdit_BIS", resourceCulture);
            }
        }
        
        public static string JobEdit_BIS_TAGESDATUM {
            get {
                return ResourceManager.GetString("JobEdit_BIS_TAGESDATUM", resourceCulture);
            }
        }
        
        /// <summary>
        /// If no resource set is available at all, not even the neutral one, the standard
        /// ResourceManager.GetString throws MissingManifestResourceException instead of returning
        /// null. This affects every property in the class at once, not just this key.
        /// </summary>
        public static string JobEdit_BLZ {
            get {
                return ResourceManager.GetString("JobEdit_BLZ", resourceCulture);
            }
        }
        
        public static string JobEdit_DATEI {
            get {
                return ResourceManager.GetString("JobEdit_DATEI", resourceCulture);
            }
        }
        
        public static string JobEdit_DATUM_SPEICHERN {
            get {
                return ResourceManager.GetString("JobEdit_DATUM_SPEICHERN", resourceCulture);
            }
        }
        
        public static string JobEdit_ERSTELLT_VON {
            get {
                return ResourceManager.GetString("JobEdit_ERSTELLT_VON", resourceCulture);
            }
        }
        
        public static string JobEdit_FEHLERSUCHE {
            get {
                return ResourceManager.GetString("JobEdit_FEHLERSUCHE", resourceCulture);
            }
        }
        
        public static string JobEdit_JOB_ART {
            get {
                return ResourceManager.GetString("JobEdit_JOB_ART", resourceCulture);
            }
        }
        
        public static string JobEdit_JOB_NR {
            get {
                return ResourceManager.GetString("JobEdit_JOB_NR", resourceCulture);
            }
        }
        
        public static string JobEdit_KONTOAUSZUEGE_AB {
            get {
                return ResourceManager.GetString("JobEdit_KONTOAUSZUEGE_AB", resourceCulture);
            }
        }
        
        public static string JobEdit_KTONR {
            get {
                return ResourceManager.GetString("JobEdit_KTONR", resourceCulture);
            }
        }
        
        public static string JobEdit_LASTSCHRIFTEN {
            get {
                return ResourceManager.GetString("JobEdit_LASTSCHRIFTEN", resourceCulture);
            }
        }
        
        public static string JobEdit_MELDUNG {
            get {
                return ResourceManager.GetString("JobEdit_MELDUNG", resourceCulture);
            }
        }
        
        public static string JobEdit_NAECHSTE_AUSFUEHRUNG {
            get {
                return ResourceManager.GetString("JobEdit_NAECHSTE_AUSFUEHRUNG", resourceCulture);
            }
        }
        
        public static string JobEdit_OHNE_TORDEREL_AUSGABE {
            get {
                return ResourceManager.GetString("JobEdit_OHNE_TORDEREL_AUSGABE", resourceCulture);
            }
        }
        
        public static string JobEdit_OHNE_UNTERSCHRIFTEN {
            get {
                return ResourceManager.GetString("JobEdit_OHNE_UNTERSCHRIFTEN", resourceCulture);
            }
        }
        
        public static string JobEdit_STEUERDATEI {
            get {
                return ResourceManager.GetString("JobEdit_STEUERDATEI", resourceCulture);
            }
        }
        
        public static string JobEdit_TITLE {
            get {
                return ResourceManager.GetString("JobEdit_TITLE", resourceCulture);
            }
        }
        
        public static string JobEdit_TURNUS {
            get {
                return ResourceManager.GetString("JobEdit_TURNUS", resourceCulture);
            }
        }
        
        public static string JobEdit_UEBERWEISUNGEN {
            get {
                return ResourceManager.GetString("JobEdit_UEBERWEISUNGEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// JobEdit_UNTERSCHRIFT and the numbered _1, _2 and _3 keys after it are four independent
        /// entries. The unnumbered one is not a default for the others, so each must exist in the
        /// resources to avoid null.
        /// </summary>
        public static string JobEdit_UNTERSCHRIFT {
            get {
                return ResourceManager.GetString("JobEdit_UNTERSCHRIFT", resourceCulture);
            }
        }
        
        public static string JobEdit_UNTERSCHRIFT_1 {
            get {
                return ResourceManager.GetString("JobEdit_UNTERSCHRIFT_1", resourceCulture);
            }
        }
        
        public static string JobEdit_UNTERSCHRIFT_2 {
            get {
                return ResourceManager.GetString("JobEdit_UNTERSCHRIFT_2", resourceCulture);
            }
        }
        
        public static string JobEdit_UNTERSCHRIFT_3 {
            get {
                return ResourceManager.GetString("JobEdit_UNTERSCHRIFT_3", resourceCulture);
            }
        }
        
        public static string JobEdit_VERFAHREN {
            get {
                return ResourceManager.GetString("JobEdit_VERFAHREN", resourceCulture);
            }
        }
        
        public static string JobEdit_ZULETZT_AUSGEFUEHRT {
            get {
                return ResourceManager.GetString("JobEdit_ZULETZT_AUSGEFUEHRT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Kat_Kategorie and Kat_UKategorie match the capitalisation used by the Izv group for the
        /// second key, not the Knd group's Ukategorie. Anyone adding a key to a group should copy
        /// the spelling that group's literals already use.
        /// </summary>
        public static string Kat_Kategorie {
            get {
                return ResourceManager.GetString("Kat_Kategorie", resourceCulture);
            }
        }
        
        public static string Kat_Print_Document_Title {
            get {
                return ResourceManager.GetString("Kat_Print_Document_Title", resourceCulture);
            }
        }
        
        public static string Kat_UKategorie {
            get {
                return ResourceManager.GetString("Kat_UKategorie", resourceCulture);
            }
        }
        
        /// <summary>
        /// Knd_Addr1 and Knd_Addr2 are resolved independently. If a culture's resources lack only
        /// the second, that key alone falls back along the culture chain, so the two captions can
        /// end up in different languages on the same screen.
        /// </summary>
        public static string Knd_Addr1 {
            get {
                return ResourceManager.GetString("Knd_Addr1", resourceCulture);
            }
        }
        
        public static string Knd_Addr2 {
            get {
                return ResourceManager.GetString("Knd_Addr2", resourceCulture);
            }
        }
        
        public static string Knd_Alias {
            get {
                return ResourceManager.GetString("Knd_Alias", resourceCulture);
            }
        }
        
        public static string Knd_Fibu {
            get {
                return ResourceManager.GetString("Knd_Fibu", resourceCulture);
            }
        }
        
        public static string Knd_Gruppe {
            get {
                return ResourceManager.GetString("Knd_Gruppe", resourceCulture);
            }
        }
        
        public static string Knd_Kategorie {
            get {
                return ResourceManager.GetString("Knd_Kategorie", resourceCulture);
            }
        }
        
        public static string Knd_Kndnr {
            get {
                return ResourceManager.GetString("Knd_Kndnr", resourceCulture);
            }
        }
        
        public static string Knd_Name {
            get {
                return ResourceManager.GetString("Knd_Name", resourceCulture);
            }
        }
        
        public static string Knd_Referenz {
            get {
                return ResourceManager.GetString("Knd_Referenz", resourceCulture);
            }
        }
        
        public static string Knd_Skonto {
            get {
                return ResourceManager.GetString("Knd_Skonto", resourceCulture);
            }
        }
        
        public static string Knd_StKnd {
            get {
                return ResourceManager.GetString("Knd_StKnd", resourceCulture);
            }
        }
        
        /// <summary>
        /// Here the k after U is lower case, unlike Izv_UKategorie and Kat_UKategorie. Under
        /// case-sensitive lookup, "Knd_Ukategorie" and "Knd_UKategorie" are different keys, and
        /// only the first one matches this property's literal.
        /// </summary>
        public static string Knd_Ukategorie {
            get {
                return ResourceManager.GetString("Knd_Ukategorie", resourceCulture);
            }
        }
        
        public static string Knd_ZahlgsZiel {
            get {
                return ResourceManager.GetString("Knd_ZahlgsZiel", resourceCulture);
            }
        }
        
        public static string Knd_Zusatz {
            get {
                return ResourceManager.GetString("Knd_Zusatz", resourceCulture);
            }
        }
        
        public static string Knd_Zweck {
            get {
                return ResourceManager.GetString("Knd_Zweck", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Zweck sequence in this group starts without a number: Knd_Zweck, then Knd_Zweck2,
        /// Knd_Zweck3 and Knd_Zweck4. There is no Knd_Zweck1, unlike the _1 style of the Izv group,
        /// so a key built as "Knd_Zweck" plus an index would miss the first entry.
        /// </summary>
        public static string Knd_Zweck2 {
            get {
                return ResourceManager.GetString("Knd_Zweck2", resourceCulture);
            }
        }
        
        public static string Knd_Zweck3 {
            get {
                return ResourceManager.GetString("Knd_Zweck3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every getter follows the same one-line lookup. A new caption needs a matching entry in
        /// the resource files plus a property whose literal spells that key exactly, and a typo in
        /// either shows up only as a null result at run time.
        /// </summary>
        public static string Knd_Zweck4 {
            get {
                return ResourceManager.GetString("Knd_Zweck4", resourceCulture);
            }
        }
    }
}
