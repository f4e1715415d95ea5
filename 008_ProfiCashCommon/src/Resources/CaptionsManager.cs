/*
 * Serves localized UI caption texts through static, read-only string properties, each of which
 * looks up one fixed key in an embedded resource set. Every property getter goes through the
 * lazily created ResourceManager and passes the shared Culture override, so all lookups follow the
 * same culture rule. The only state is the cached manager and the optional culture, both static
 * and so shared by every caller in the process. Nothing has to be called first: the first property
 * access builds the manager, and setting Culture beforehand only changes which language later
 * lookups return.
 */
namespace ProfiCash.Common.Resources {
    /// <summary>
    ///   Typisierte Ressourcenklasse als Suchen nach lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder entfernen, bearbeiten Sie die ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class Captions {

        /// <summary>
        /// Holds the manager built on first access to the ResourceManager property; while it is
        /// set, the getter returns it instead of building another, so every lookup reuses the same
        /// instance and the resource sets it caches per culture.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture passed to every lookup; it starts as null because static reference fields
        /// default to null, and ResourceManager.GetString treats a null culture as the calling
        /// thread's CurrentUICulture. Being static, a value assigned here applies to all threads,
        /// not only the one that set it.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// The internal constructor keeps code outside this assembly from creating instances; all
        /// members are static, so an instance would carry nothing. The attribute silences the
        /// analyzer warning that the constructor is never called.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Captions() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            // Creates the manager on first use instead of in a static initializer, so the resource
            // lookup machinery is set up only when a caption is actually read.
            get {
                // ReferenceEquals tests the reference itself rather than going through an equality
                // operator, so the check means exactly "not yet created".
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name is a string literal rather than being derived from the type,
                    // so it must match the namespace-qualified name under which the .resources
                    // data is embedded in the assembly that contains Captions. If the namespace or
                    // class is renamed without the resource file, no culture in the fallback chain
                    // finds its resources and GetString throws MissingManifestResourceException.
                    // Satellite assemblies for specific cultures are searched relative to that
                    // same assembly.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ProfiCash.Common.Resources.Captions", typeof(Captions).Assembly);
                    // The new instance goes into a local first and is then stored in one
                    // assignment, so the field goes straight from null to a fully constructed
                    // manager.
                    resourceMan = temp;
                }
                // Returns the cached manager; every caption property below calls this getter on
                // each read, so the null check runs per lookup but construction happens only the
                // first time.
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungssuchen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            // Returns null until a caller sets a culture, which makes the lookups follow each
            // thread's CurrentUICulture.
            get {
                return resourceCulture;
            }
            // Assigning null restores the default of following the thread's CurrentUICulture. The
            // value is read at lookup time, so a change affects later property reads but not
            // strings callers have already stored.
            set {
                // Any CultureInfo is accepted without checks, and a culture without matching
                // satellite resources falls back through its parent cultures to the neutral
                // resources. For example, with de-AT set and only German resources present, a
                // lookup tries de-AT, then de, then the neutral set.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each caption property reads the key spelled exactly as the property name and passes the
        /// shared culture; GetString returns null when the key exists in no culture of the fallback
        /// chain, so callers get null rather than an exception for a missing entry. The three A128
        /// keys are separate entries, so A128_Title1, A128_Title2 and A128_Title_2U can hold
        /// unrelated texts.
        /// </summary>
        public static string A128_Title_2U {
            get {
                return ResourceManager.GetString("A128_Title_2U", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal is not derived from the property name; renaming the property alone keeps
        /// the lookup working, while renaming the resource entry without editing the literal makes
        /// the getter return null.
        /// </summary>
        public static string A128_Title1 {
            get {
                return ResourceManager.GetString("A128_Title1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Lookups are case-sensitive under ResourceManager's default IgnoreCase setting of false,
        /// so the literal must match the resource entry's casing letter for letter.
        /// </summary>
        public static string A128_Title2 {
            get {
                return ResourceManager.GetString("A128_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Acc_ properties are plain lookups with no caching of their own; each read asks the
        /// manager again, which serves the string from the resource set it keeps for that culture
        /// after the first load.
        /// </summary>
        public static string Acc_AccountType {
            get {
                return ResourceManager.GetString("Acc_AccountType", resourceCulture);
            }
        }
        
        /// <summary>
        /// Acc_Adr2 and Acc_Adr3 are distinct keys; nothing here relates the two numbered entries,
        /// so each is translated and looked up independently.
        /// </summary>
        public static string Acc_Adr2 {
            get {
                return ResourceManager.GetString("Acc_Adr2", resourceCulture);
            }
        }
        
        public static string Acc_Adr3 {
            get {
                return ResourceManager.GetString("Acc_Adr3", resourceCulture);
            }
        }
        
        public static string Acc_Alias {
            get {
                return ResourceManager.GetString("Acc_Alias", resourceCulture);
            }
        }
        
        public static string Acc_Bankname {
            get {
                return ResourceManager.GetString("Acc_Bankname", resourceCulture);
            }
        }
        
        /// <summary>
        /// Casing in the key follows the property exactly, e.g. "Acc_BIC" with capitals; an entry
        /// named Acc_Bic would not be found and this getter would return null.
        /// </summary>
        public static string Acc_BIC {
            get {
                return ResourceManager.GetString("Acc_BIC", resourceCulture);
            }
        }
        
        public static string Acc_BLZ {
            get {
                return ResourceManager.GetString("Acc_BLZ", resourceCulture);
            }
        }
        
        /// <summary>
        /// Short names such as Acc_Bpd or Acc_HbciId are used verbatim as keys; the getter attaches
        /// no meaning to them and returns whatever text the resource entry holds.
        /// </summary>
        public static string Acc_Bpd {
            get {
                return ResourceManager.GetString("Acc_Bpd", resourceCulture);
            }
        }
        
        public static string Acc_HbciId {
            get {
                return ResourceManager.GetString("Acc_HbciId", resourceCulture);
            }
        }
        
        public static string Acc_IBAN {
            get {
                return ResourceManager.GetString("Acc_IBAN", resourceCulture);
            }
        }
        
        /// <summary>
        /// Acc_Inhaber and Acc_Kategorie are key names, not display text; the text returned is
        /// whatever the entry holds for the culture the lookup resolves to.
        /// </summary>
        public static string Acc_Inhaber {
            get {
                return ResourceManager.GetString("Acc_Inhaber", resourceCulture);
            }
        }
        
        public static string Acc_Kategorie {
            get {
                return ResourceManager.GetString("Acc_Kategorie", resourceCulture);
            }
        }
        
        public static string Acc_KtoNr {
            get {
                return ResourceManager.GetString("Acc_KtoNr", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked lookup: with Culture left null and the thread's CurrentUICulture set to de-DE,
        /// reading Acc_Nr asks for "Acc_Nr" in the de-DE resources, then de, then the neutral
        /// resources, and returns the first value found, or null if none holds the key.
        /// </summary>
        public static string Acc_Nr {
            get {
                return ResourceManager.GetString("Acc_Nr", resourceCulture);
            }
        }
        
        public static string Acc_WKZ {
            get {
                return ResourceManager.GetString("Acc_WKZ", resourceCulture);
            }
        }
        
        public static string Acc_Zusatz {
            get {
                return ResourceManager.GetString("Acc_Zusatz", resourceCulture);
            }
        }
        
        /// <summary>
        /// Account_Caption is a standalone key; nothing links it to the Acc_ entries above, so
        /// changing one entry does not change another.
        /// </summary>
        public static string Account_Caption {
            get {
                return ResourceManager.GetString("Account_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The AccountList_ group returns raw strings; any placeholder the resource text may
        /// contain is not filled in here, so callers that format the result must pass matching
        /// arguments.
        /// </summary>
        public static string AccountList_DeleteAccount {
            get {
                return ResourceManager.GetString("AccountList_DeleteAccount", resourceCulture);
            }
        }
        
        public static string AccountList_DeleteAccountHeader {
            get {
                return ResourceManager.GetString("AccountList_DeleteAccountHeader", resourceCulture);
            }
        }
        
        public static string AccountList_DeleteAccountQuestion {
            get {
                return ResourceManager.GetString("AccountList_DeleteAccountQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        /// Singular and plural delete questions are separate keys; this class inspects no count, so
        /// choosing between DeleteAccountQuestion and DeleteAccountsQuestion is up to the caller.
        /// </summary>
        public static string AccountList_DeleteAccountsQuestion {
            get {
                return ResourceManager.GetString("AccountList_DeleteAccountsQuestion", resourceCulture);
            }
        }
        
        public static string AccountList_Print_Document_Title {
            get {
                return ResourceManager.GetString("AccountList_Print_Document_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Status texts are fetched at read time, so a caller that reads one again after Culture
        /// changes gets the text for the new culture, while a copy it kept earlier stays in the old
        /// language.
        /// </summary>
        public static string AccountListItem_Status_SavingVaBalance {
            get {
                return ResourceManager.GetString("AccountListItem_Status_SavingVaBalance", resourceCulture);
            }
        }
        
        public static string AccountListItem_Status_VaBalanceDone {
            get {
                return ResourceManager.GetString("AccountListItem_Status_VaBalanceDone", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each of the three AccountPreferenceSelection_ properties resolves only its own key; they
        /// share the prefix in name only and are not loaded together.
        /// </summary>
        public static string AccountPreferenceSelection_AvailableAccounts {
            get {
                return ResourceManager.GetString("AccountPreferenceSelection_AvailableAccounts", resourceCulture);
            }
        }
        
        public static string AccountPreferenceSelection_Caption {
            get {
                return ResourceManager.GetString("AccountPreferenceSelection_Caption", resourceCulture);
            }
        }
        
        public static string AccountPreferenceSelection_SelectedAccounts {
            get {
                return ResourceManager.GetString("AccountPreferenceSelection_SelectedAccounts", resourceCulture);
            }
        }
        
        /// <summary>
        /// Print document titles such as this one are separate keys per view, so the same wording
        /// can exist under several keys and each must be updated on its own.
        /// </summary>
        public static string AccountPreview_Print_Document_Title {
            get {
                return ResourceManager.GetString("AccountPreview_Print_Document_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Agrp_ properties follow the same pattern: one key per property, resolved through the
        /// shared manager and culture, with null as the result for a key that no resource set
        /// contains.
        /// </summary>
        public static string Agrp_Art {
            get {
                return ResourceManager.GetString("Agrp_Art", resourceCulture);
            }
        }
        
        public static string Agrp_Beginn {
            get {
                return ResourceManager.GetString("Agrp_Beginn", resourceCulture);
            }
        }
        
        /// <summary>
        /// Agrp_BeginnEnde has its own entry rather than being built from Agrp_Beginn and
        /// Agrp_Ende; editing those two leaves this combined caption unchanged.
        /// </summary>
        public static string Agrp_BeginnEnde {
            get {
                return ResourceManager.GetString("Agrp_BeginnEnde", resourceCulture);
            }
        }
        
        public static string Agrp_Betrag {
            get {
                return ResourceManager.GetString("Agrp_Betrag", resourceCulture);
            }
        }
        
        public static string Agrp_Ende {
            get {
                return ResourceManager.GetString("Agrp_Ende", resourceCulture);
            }
        }
        
        public static string Agrp_Entgelt {
            get {
                return ResourceManager.GetString("Agrp_Entgelt", resourceCulture);
            }
        }
        
        public static string Agrp_GruppeNrName {
            get {
                return ResourceManager.GetString("Agrp_GruppeNrName", resourceCulture);
            }
        }
        
        public static string Agrp_Name {
            get {
                return ResourceManager.GetString("Agrp_Name", resourceCulture);
            }
        }
        
        public static string Agrp_Nr {
            get {
                return ResourceManager.GetString("Agrp_Nr", resourceCulture);
            }
        }
        
        /// <summary>
        /// Agrp_Print_Document_Title has the same shape as the other print titles but is its own
        /// entry.
        /// </summary>
        public static string Agrp_Print_Document_Title {
            get {
                return ResourceManager.GetString("Agrp_Print_Document_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// The RibbonButton keys end in upper-case suffixes such as EDIT and NEW; because matching
        /// is case-sensitive, those suffixes must stay upper-case in the resource file too.
        /// </summary>
        public static string Agrp_RibbonButton_EDIT {
            get {
                return ResourceManager.GetString("Agrp_RibbonButton_EDIT", resourceCulture);
            }
        }
        
        public static string Agrp_RibbonButton_NEW {
            get {
                return ResourceManager.GetString("Agrp_RibbonButton_NEW", resourceCulture);
            }
        }
        
        public static string Agrp_RibbonButton_PRINT_EXPORT {
            get {
                return ResourceManager.GetString("Agrp_RibbonButton_PRINT_EXPORT", resourceCulture);
            }
        }
        
        public static string Agrp_Turnus {
            get {
                return ResourceManager.GetString("Agrp_Turnus", resourceCulture);
            }
        }
        
        public static string Agrp_Verwendungszweck {
            get {
                return ResourceManager.GetString("Agrp_Verwendungszweck", resourceCulture);
            }
        }
        
        public static string Agrp_Weisungsschluessel {
            get {
                return ResourceManager.GetString("Agrp_Weisungsschluessel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Agrp_Zweck1 and Agrp_Zweck2 are numbered but independent keys, and the property names
        /// carry the numbering exactly as the resource entries do.
        /// </summary>
        public static string Agrp_Zweck1 {
            get {
                return ResourceManager.GetString("Agrp_Zweck1", resourceCulture);
            }
        }
        
        public static string Agrp_Zweck2 {
            get {
                return ResourceManager.GetString("Agrp_Zweck2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The AHis_ group contains one property per key; the second part of each name, such as
        /// HisAbsId, is the resource entry name used as it stands and carries no meaning in this
        /// code.
        /// </summary>
        public static string AHis_HisAbsId {
            get {
                return ResourceManager.GetString("AHis_HisAbsId", resourceCulture);
            }
        }
        
        public static string AHis_HisAbsKt {
            get {
                return ResourceManager.GetString("AHis_HisAbsKt", resourceCulture);
            }
        }
        
        public static string AHis_HisAuflfd {
            get {
                return ResourceManager.GetString("AHis_HisAuflfd", resourceCulture);
            }
        }
        
        public static string AHis_HisBetr {
            get {
                return ResourceManager.GetString("AHis_HisBetr", resourceCulture);
            }
        }
        
        public static string AHis_HisEmpId {
            get {
                return ResourceManager.GetString("AHis_HisEmpId", resourceCulture);
            }
        }
        
        public static string AHis_HisEmpKt {
            get {
                return ResourceManager.GetString("AHis_HisEmpKt", resourceCulture);
            }
        }
        
        public static string AHis_HisEmpNa {
            get {
                return ResourceManager.GetString("AHis_HisEmpNa", resourceCulture);
            }
        }
        
        public static string AHis_HisEmpSw {
            get {
                return ResourceManager.GetString("AHis_HisEmpSw", resourceCulture);
            }
        }
        
        public static string AHis_HisEurGeg {
            get {
                return ResourceManager.GetString("AHis_HisEurGeg", resourceCulture);
            }
        }
        
        public static string AHis_HisFaell {
            get {
                return ResourceManager.GetString("AHis_HisFaell", resourceCulture);
            }
        }
        
        public static string AHis_HisGrp {
            get {
                return ResourceManager.GetString("AHis_HisGrp", resourceCulture);
            }
        }
        
        public static string AHis_HisLfd {
            get {
                return ResourceManager.GetString("AHis_HisLfd", resourceCulture);
            }
        }
        
        public static string AHis_HisWkz {
            get {
                return ResourceManager.GetString("AHis_HisWkz", resourceCulture);
            }
        }
        
        /// <summary>
        /// AHis_Title and AHis_Typ go through the same lookup as the entries around them; this
        /// class makes no distinction between titles and other captions.
        /// </summary>
        public static string AHis_Title {
            get {
                return ResourceManager.GetString("AHis_Title", resourceCulture);
            }
        }
        
        public static string AHis_Typ {
            get {
                return ResourceManager.GetString("AHis_Typ", resourceCulture);
            }
        }
        
        public static string AHis_Zweck {
            get {
                return ResourceManager.GetString("AHis_Zweck", resourceCulture);
            }
        }
        
        /// <summary>
        /// AmountCaption, ApplicationAlreadyRunning and ApplicationName have no group prefix, which
        /// makes no difference to the lookup: the key is still the property name spelled exactly.
        /// </summary>
        public static string AmountCaption {
            get {
                return ResourceManager.GetString("AmountCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The message text is returned as stored; if it is read before Culture is set, it follows
        /// the thread's CurrentUICulture at that moment.
        /// </summary>
        public static string ApplicationAlreadyRunning {
            get {
                return ResourceManager.GetString("ApplicationAlreadyRunning", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property here, this reads resources on each access, so a caller that needs
        /// the name early still triggers the lazy creation of the manager on first use.
        /// </summary>
        public static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Apr_ group mixes lower-case names such as Apr_aendern1 and Apr_gesperrt with
        /// capitalised ones; the keys must keep that exact casing because lookups do not ignore
        /// case.
        /// </summary>
        public static string Apr_aendern1 {
            get {
                return ResourceManager.GetString("Apr_aendern1", resourceCulture);
            }
        }
        
        public static string Apr_aendern2 {
            get {
                return ResourceManager.GetString("Apr_aendern2", resourceCulture);
            }
        }
        
        public static string Apr_Anwender {
            get {
                return ResourceManager.GetString("Apr_Anwender", resourceCulture);
            }
        }
        
        public static string Apr_Auftragsart {
            get {
                return ResourceManager.GetString("Apr_Auftragsart", resourceCulture);
            }
        }
        
        public static string Apr_Einstellungsvorlage {
            get {
                return ResourceManager.GetString("Apr_Einstellungsvorlage", resourceCulture);
            }
        }
        
        public static string Apr_FktProf {
            get {
                return ResourceManager.GetString("Apr_FktProf", resourceCulture);
            }
        }
        
        public static string Apr_FktZuord {
            get {
                return ResourceManager.GetString("Apr_FktZuord", resourceCulture);
            }
        }
        
        /// <summary>
        /// Apr_gesperrt, Apr_sperren1 and Apr_sperren2 are three distinct keys; the getters do not
        /// combine them.
        /// </summary>
        public static string Apr_gesperrt {
            get {
                return ResourceManager.GetString("Apr_gesperrt", resourceCulture);
            }
        }
        
        public static string Apr_Kto_Prof {
            get {
                return ResourceManager.GetString("Apr_Kto_Prof", resourceCulture);
            }
        }
        
        public static string Apr_KtoZuord {
            get {
                return ResourceManager.GetString("Apr_KtoZuord", resourceCulture);
            }
        }
        
        public static string Apr_Loeschen {
            get {
                return ResourceManager.GetString("Apr_Loeschen", resourceCulture);
            }
        }
        
        public static string Apr_Neu {
            get {
                return ResourceManager.GetString("Apr_Neu", resourceCulture);
            }
        }
        
        public static string Apr_Ohne_Pruefung {
            get {
                return ResourceManager.GetString("Apr_Ohne_Pruefung", resourceCulture);
            }
        }
        
        /// <summary>
        /// Apr_PassReset, Apr_Passwort and Apr_Startpasswort return caption text only; the getters
        /// take no input and return nothing but the resource string.
        /// </summary>
        public static string Apr_PassReset {
            get {
                return ResourceManager.GetString("Apr_PassReset", resourceCulture);
            }
        }
        
        public static string Apr_Passwort {
            get {
                return ResourceManager.GetString("Apr_Passwort", resourceCulture);
            }
        }
        
        public static string Apr_sperren1 {
            get {
                return ResourceManager.GetString("Apr_sperren1", resourceCulture);
            }
        }
        
        public static string Apr_sperren2 {
            get {
                return ResourceManager.GetString("Apr_sperren2", resourceCulture);
            }
        }
        
        public static string Apr_Startpasswort {
            get {
                return ResourceManager.GetString("Apr_Startpasswort", resourceCulture);
            }
        }
        
        public static string Apr_Umbenennen {
            get {
                return ResourceManager.GetString("Apr_Umbenennen", resourceCulture);
            }
        }
        
        /// <summary>
        /// Apr_UserNotSavedMessage is returned unformatted; any placeholders are filled by the
        /// caller, if at all.
        /// </summary>
        public static string Apr_UserNotSavedMessage {
            get {
                return ResourceManager.GetString("Apr_UserNotSavedMessage", resourceCulture);
            }
        }
        
        public static string Apr_Zuord {
            get {
                return ResourceManager.GetString("Apr_Zuord", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four arrow properties are string lookups like the rest; whatever the entries hold is
        /// returned unchanged and may differ per culture.
        /// </summary>
        public static string ArrowDown {
            get {
                return ResourceManager.GetString("ArrowDown", resourceCulture);
            }
        }
        
        public static string ArrowLeft {
            get {
                return ResourceManager.GetString("ArrowLeft", resourceCulture);
            }
        }
        
        public static string ArrowRight {
            get {
                return ResourceManager.GetString("ArrowRight", resourceCulture);
            }
        }
        
        public static string ArrowUp {
            get {
                return ResourceManager.GetString("ArrowUp", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Assignment_ group is resolved one key at a time; each property reads only its own
        /// key, and reading Assignment_Category does not return or cache Assignment_Criteria or any
        /// other entry here.
        /// </summary>
        public static string Assignment_Category {
            get {
                return ResourceManager.GetString("Assignment_Category", resourceCulture);
            }
        }
        
        public static string Assignment_ContentColumn {
            get {
                return ResourceManager.GetString("Assignment_ContentColumn", resourceCulture);
            }
        }
        
        public static string Assignment_Criteria {
            get {
                return ResourceManager.GetString("Assignment_Criteria", resourceCulture);
            }
        }
        
        public static string Assignment_EditDialogHeader {
            get {
                return ResourceManager.GetString("Assignment_EditDialogHeader", resourceCulture);
            }
        }
        
        public static string Assignment_FieldColumn {
            get {
                return ResourceManager.GetString("Assignment_FieldColumn", resourceCulture);
            }
        }
        
        public static string Assignment_Info {
            get {
                return ResourceManager.GetString("Assignment_Info", resourceCulture);
            }
        }
        
        public static string Assignment_NumberColumn {
            get {
                return ResourceManager.GetString("Assignment_NumberColumn", resourceCulture);
            }
        }
        
        public static string Assignment_Print_Document_Title {
            get {
                return ResourceManager.GetString("Assignment_Print_Document_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// The question and its header are separate keys; a dialog needs both properties, and a
        /// missing entry yields null for that part only.
        /// </summary>
        public static string Assignment_SaveCatQuestion {
            get {
                return ResourceManager.GetString("Assignment_SaveCatQuestion", resourceCulture);
            }
        }
        
        public static string Assignment_SaveCatQuestionHeader {
            get {
                return ResourceManager.GetString("Assignment_SaveCatQuestionHeader", resourceCulture);
            }
        }
        
        public static string Assignment_SaveSubCatQuestion {
            get {
                return ResourceManager.GetString("Assignment_SaveSubCatQuestion", resourceCulture);
            }
        }
        
        public static string Assignment_SaveSubCatQuestionHeader {
            get {
                return ResourceManager.GetString("Assignment_SaveSubCatQuestionHeader", resourceCulture);
            }
        }
        
        public static string Assignment_SubCategory {
            get {
                return ResourceManager.GetString("Assignment_SubCategory", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Assignment_Ums_ properties share a prefix but are independent lookups;
        /// Assignment_Ums_OnlyCamt and Assignment_Ums_OnlyMt940 are two different entries, not
        /// variants chosen by any setting here.
        /// </summary>
        public static string Assignment_Ums_ABlzBic {
            get {
                return ResourceManager.GetString("Assignment_Ums_ABlzBic", resourceCulture);
            }
        }
        
        public static string Assignment_Ums_AktoIban {
            get {
                return ResourceManager.GetString("Assignment_Ums_AktoIban", resourceCulture);
            }
        }
        
        public static string Assignment_Ums_Beliebig {
            get {
                return ResourceManager.GetString("Assignment_Ums_Beliebig", resourceCulture);
            }
        }
        
        public static string Assignment_Ums_CredId {
            get {
                return ResourceManager.GetString("Assignment_Ums_CredId", resourceCulture);
            }
        }
        
        public static string Assignment_Ums_OnlyCamt {
            get {
                return ResourceManager.GetString("Assignment_Ums_OnlyCamt", resourceCulture);
            }
        }
        
        public static string Assignment_Ums_OnlyMt940 {
            get {
                return ResourceManager.GetString("Assignment_Ums_OnlyMt940", resourceCulture);
            }
        }
        
        public static string Assignment_Zuordnung {
            get {
                return ResourceManager.GetString("Assignment_Zuordnung", resourceCulture);
            }
        }
        
        /// <summary>
        /// Assist_CreateEbicsJobLabel and Assist_CreateHbciJobLabel are separate keys; this class
        /// does not pick between them, so a caller decides which label applies.
        /// </summary>
        public static string Assist_CreateEbicsJobLabel {
            get {
                return ResourceManager.GetString("Assist_CreateEbicsJobLabel", resourceCulture);
            }
        }
        
        public static string Assist_CreateHbciJobLabel {
            get {
                return ResourceManager.GetString("Assist_CreateHbciJobLabel", resourceCulture);
            }
        }
        
        public static string Assist_CreateJobCaption {
            get {
                return ResourceManager.GetString("Assist_CreateJobCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Auf_ properties mirror the AHis_ ones in naming, yet each resolves its own key, so
        /// changing a text in one group does not change its counterpart in the other.
        /// </summary>
        public static string Auf_AufAbsId {
            get {
                return ResourceManager.GetString("Auf_AufAbsId", resourceCulture);
            }
        }
        
        public static string Auf_AufAbsKt {
            get {
                return ResourceManager.GetString("Auf_AufAbsKt", resourceCulture);
            }
        }
        
        public static string Auf_AufBetr {
            get {
                return ResourceManager.GetString("Auf_AufBetr", resourceCulture);
            }
        }
        
        public static string Auf_AufEmpId {
            get {
                return ResourceManager.GetString("Auf_AufEmpId", resourceCulture);
            }
        }
        
        public static string Auf_AufEmpKt {
            get {
                return ResourceManager.GetString("Auf_AufEmpKt", resourceCulture);
            }
        }
        
        public static string Auf_AufEmpName {
            get {
                return ResourceManager.GetString("Auf_AufEmpName", resourceCulture);
            }
        }
        
        public static string Auf_AufEmpSw {
            get {
                return ResourceManager.GetString("Auf_AufEmpSw", resourceCulture);
            }
        }
        
        public static string Auf_AufEurGeg {
            get {
                return ResourceManager.GetString("Auf_AufEurGeg", resourceCulture);
            }
        }
        
        public static string Auf_AufFaell {
            get {
                return ResourceManager.GetString("Auf_AufFaell", resourceCulture);
            }
        }
        
        public static string Auf_AufGrp {
            get {
                return ResourceManager.GetString("Auf_AufGrp", resourceCulture);
            }
        }
        
        public static string Auf_AufLfd {
            get {
                return ResourceManager.GetString("Auf_AufLfd", resourceCulture);
            }
        }
        
        /// <summary>
        /// Auf_AufNFael has no AHis_ counterpart in this class; its key is spelled as it stands and
        /// must match the resource entry exactly.
        /// </summary>
        public static string Auf_AufNFael {
            get {
                return ResourceManager.GetString("Auf_AufNFael", resourceCulture);
            }
        }
        
        public static string Auf_AufWkz {
            get {
                return ResourceManager.GetString("Auf_AufWkz", resourceCulture);
            }
        }
        
        /// <summary>
        /// Auf_ShowOrder and Auf_Title break the AufXxx naming within the group; the lookup is the
        /// same, only the key literal differs.
        /// </summary>
        public static string Auf_ShowOrder {
            get {
                return ResourceManager.GetString("Auf_ShowOrder", resourceCulture);
            }
        }
        
        public static string Auf_Title {
            get {
                return ResourceManager.GetString("Auf_Title", resourceCulture);
            }
        }
        
        public static string Auf_Typ {
            get {
                return ResourceManager.GetString("Auf_Typ", resourceCulture);
            }
        }
        
        public static string Auf_Zweck {
            get {
                return ResourceManager.GetString("Auf_Zweck", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Awv_ group follows the same pattern of one exact key per property, resolved through
        /// the shared manager and culture.
        /// </summary>
        public static string Awv_Antrag {
            get {
                return ResourceManager.GetString("Awv_Antrag", resourceCulture);
            }
        }
        
        public static string Awv_Erst {
            get {
                return ResourceManager.GetString("Awv_Erst", resourceCulture);
            }
        }
        
        public static string Awv_ErstReg {
            get {
                return ResourceManager.GetString("Awv_ErstReg", resourceCulture);
            }
        }
        
        public static string Awv_Gew {
            get {
                return ResourceManager.GetString("Awv_Gew", resourceCulture);
            }
        }
        
        public static string Awv_LndSchl {
            get {
                return ResourceManager.GetString("Awv_LndSchl", resourceCulture);
            }
        }
        
        public static string Awv_MeldNr {
            get {
                return ResourceManager.GetString("Awv_MeldNr", resourceCulture);
            }
        }
        
        public static string Awv_New {
            get {
                return ResourceManager.GetString("Awv_New", resourceCulture);
            }
        }
        
        /// <summary>
        /// Awv_Titel uses that spelling, so an entry named Awv_Title would not be found and the
        /// getter would return null.
        /// </summary>
        public static string Awv_Titel {
            get {
                return ResourceManager.GetString("Awv_Titel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Awv_UrlAws returns whatever string the entry holds for the resolved culture; the getter
        /// does no parsing or validation of it.
        /// </summary>
        public static string Awv_UrlAws {
            get {
                return ResourceManager.GetString("Awv_UrlAws", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each BackstageButton_ caption is its own entry, and every property repeats the key in a
        /// literal, so a typo in one literal yields null for that button alone without any error.
        /// </summary>
        public static string BackstageButton_Administration {
            get {
                return ResourceManager.GetString("BackstageButton_Administration", resourceCulture);
            }
        }
        
        public static string BackstageButton_Backup {
            get {
                return ResourceManager.GetString("BackstageButton_Backup", resourceCulture);
            }
        }
        
        public static string BackstageButton_BackupDatabase {
            get {
                return ResourceManager.GetString("BackstageButton_BackupDatabase", resourceCulture);
            }
        }
        
        public static string BackstageButton_CompanyConfiguration {
            get {
                return ResourceManager.GetString("BackstageButton_CompanyConfiguration", resourceCulture);
            }
        }
        
        public static string BackstageButton_DeleteCompany {
            get {
                return ResourceManager.GetString("BackstageButton_DeleteCompany", resourceCulture);
            }
        }
        
        public static string BackstageButton_EditAccountProfile {
            get {
                return ResourceManager.GetString("BackstageButton_EditAccountProfile", resourceCulture);
            }
        }
        
        public static string BackstageButton_EditMenuProfile {
            get {
                return ResourceManager.GetString("BackstageButton_EditMenuProfile", resourceCulture);
            }
        }
        
        public static string BackstageButton_EditUser {
            get {
                return ResourceManager.GetString("BackstageButton_EditUser", resourceCulture);
            }
        }
        
        public static string BackstageButton_ImportPCI {
            get {
                return ResourceManager.GetString("BackstageButton_ImportPCI", resourceCulture);
            }
        }
        
        public static string BackstageButton_ImportVRNWS {
            get {
                return ResourceManager.GetString("BackstageButton_ImportVRNWS", resourceCulture);
            }
        }
        
        /// <summary>
        /// BackstageButton_LicenseInfoCaption and BackstageButton_LoggedInUserCaption return fixed
        /// captions only; they do not include any user or licence values.
        /// </summary>
        public static string BackstageButton_LicenseInfoCaption {
            get {
                return ResourceManager.GetString("BackstageButton_LicenseInfoCaption", resourceCulture);
            }
        }
        
        public static string BackstageButton_LoggedInUserCaption {
            get {
                return ResourceManager.GetString("BackstageButton_LoggedInUserCaption", resourceCulture);
            }
        }
        
        public static string BackstageButton_MaintenanceMode {
            get {
                return ResourceManager.GetString("BackstageButton_MaintenanceMode", resourceCulture);
            }
        }
        
        public static string BackstageButton_PrinterSetup {
            get {
                return ResourceManager.GetString("BackstageButton_PrinterSetup", resourceCulture);
            }
        }
        
        public static string BackstageButton_ProgramInfo {
            get {
                return ResourceManager.GetString("BackstageButton_ProgramInfo", resourceCulture);
            }
        }
        
        public static string BackstageButton_ProgramUpdate {
            get {
                return ResourceManager.GetString("BackstageButton_ProgramUpdate", resourceCulture);
            }
        }
        
        public static string BackstageButton_Protocols {
            get {
                return ResourceManager.GetString("BackstageButton_Protocols", resourceCulture);
            }
        }
        
        public static string BackstageButton_ReorganizeCompany {
            get {
                return ResourceManager.GetString("BackstageButton_ReorganizeCompany", resourceCulture);
            }
        }
        
        public static string BackstageButton_RepeatPrint {
            get {
                return ResourceManager.GetString("BackstageButton_RepeatPrint", resourceCulture);
            }
        }
        
        public static string BackstageButton_RestoreDatabase {
            get {
                return ResourceManager.GetString("BackstageButton_RestoreDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        /// Properties can be reordered freely; each one is self-contained, and lookup does not
        /// depend on declaration order.
        /// </summary>
        public static string BackstageButton_ShowApplicantAccounts {
            get {
                return ResourceManager.GetString("BackstageButton_ShowApplicantAccounts", resourceCulture);
            }
        }
        
        public static string BackstageButton_ShowBankAccountsChartView {
            get {
                return ResourceManager.GetString("BackstageButton_ShowBankAccountsChartView", resourceCulture);
            }
        }
        
        public static string BackstageButton_ShowBankAccountsTableOverview {
            get {
                return ResourceManager.GetString("BackstageButton_ShowBankAccountsTableOverview", resourceCulture);
            }
        }
        
        public static string BackstageButton_ShowDashboard {
            get {
                return ResourceManager.GetString("BackstageButton_ShowDashboard", resourceCulture);
            }
        }
        
        public static string BackstageButton_ShowDueForeignPaymentOrders {
            get {
                return ResourceManager.GetString("BackstageButton_ShowDueForeignPaymentOrders", resourceCulture);
            }
        }
        
        public static string BackstageButton_ShowDueJobs {
            get {
                return ResourceManager.GetString("BackstageButton_ShowDueJobs", resourceCulture);
            }
        }
        
        public static string BackstageButton_ShowDuePaymentOrders {
            get {
                return ResourceManager.GetString("BackstageButton_ShowDuePaymentOrders", resourceCulture);
            }
        }
        
        public static string BackstageButton_ShowEbicsProtocol {
            get {
                return ResourceManager.GetString("BackstageButton_ShowEbicsProtocol", resourceCulture);
            }
        }
        
        public static string BackstageButton_ShowFavorites {
            get {
                return ResourceManager.GetString("BackstageButton_ShowFavorites", resourceCulture);
            }
        }
        
        public static string BackstageButton_ShowHbciProtocol {
            get {
                return ResourceManager.GetString("BackstageButton_ShowHbciProtocol", resourceCulture);
            }
        }
        
        public static string BackstageButton_ShowInfoFile {
            get {
                return ResourceManager.GetString("BackstageButton_ShowInfoFile", resourceCulture);
            }
        }
        
        public static string BackstageButton_ShowLogbook {
            get {
                return ResourceManager.GetString("BackstageButton_ShowLogbook", resourceCulture);
            }
        }
        
        public static string BackstageButton_Windows {
            get {
                return ResourceManager.GetString("BackstageButton_Windows", resourceCulture);
            }
        }
        
        /// <summary>
        /// BalanceOverview_ properties end in Caption except the print title; the suffix is part of
        /// the key and must appear in the resource entry name as well.
        /// </summary>
        public static string BalanceOverview_AccountCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_AccountCaption", resourceCulture);
            }
        }
        
        public static string BalanceOverview_AccountOwnerCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_AccountOwnerCaption", resourceCulture);
            }
        }
        
        public static string BalanceOverview_BLZCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_BLZCaption", resourceCulture);
            }
        }
        
        public static string BalanceOverview_BuchCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_BuchCaption", resourceCulture);
            }
        }
        
        public static string BalanceOverview_Caption {
            get {
                return ResourceManager.GetString("BalanceOverview_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        /// DateBuchCaption and DateValutaCaption are independent of BuchCaption and ValutaCaption;
        /// each of the four is its own lookup.
        /// </summary>
        public static string BalanceOverview_DateBuchCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_DateBuchCaption", resourceCulture);
            }
        }
        
        public static string BalanceOverview_DateValutaCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_DateValutaCaption", resourceCulture);
            }
        }
        
        public static string BalanceOverview_DueDateCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_DueDateCaption", resourceCulture);
            }
        }
        
        public static string BalanceOverview_IBANCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_IBANCaption", resourceCulture);
            }
        }
        
        public static string BalanceOverview_Print_Document_Title {
            get {
                return ResourceManager.GetString("BalanceOverview_Print_Document_Title", resourceCulture);
            }
        }
        
        public static string BalanceOverview_ShowOnlyBalancedAccountsCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_ShowOnlyBalancedAccountsCaption", resourceCulture);
            }
        }
        
        public static string BalanceOverview_ValutaCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_ValutaCaption", resourceCulture);
            }
        }
        
        public static string BalanceOverview_WKZCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_WKZCaption", resourceCulture);
            }
        }
        
        public static string BalanceOverview_ZusatzCaption {
            get {
                return ResourceManager.GetString("BalanceOverview_ZusatzCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Beenden has no prefix and is looked up under exactly that key.
        /// </summary>
        public static string Beenden {
            get {
                return ResourceManager.GetString("Beenden", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Bnk_ keys resemble Acc_BIC and Acc_BLZ but are separate entries, so each pair can
        /// carry different wording.
        /// </summary>
        public static string Bnk_BIC {
            get {
                return ResourceManager.GetString("Bnk_BIC", resourceCulture);
            }
        }
        
        public static string Bnk_BLZ {
            get {
                return ResourceManager.GetString("Bnk_BLZ", resourceCulture);
            }
        }
        
        public static string Bnk_Name {
            get {
                return ResourceManager.GetString("Bnk_Name", resourceCulture);
            }
        }
        
        public static string Bnk_Ort {
            get {
                return ResourceManager.GetString("Bnk_Ort", resourceCulture);
            }
        }
        
        public static string Bnk_Print_Document_Title {
            get {
                return ResourceManager.GetString("Bnk_Print_Document_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// CancelCaption, CancelFinancial_Caption and CancelProcessing are three unrelated lookups
        /// despite the shared start of their names.
        /// </summary>
        public static string CancelCaption {
            get {
                return ResourceManager.GetString("CancelCaption", resourceCulture);
            }
        }
        
        public static string CancelFinancial_Caption {
            get {
                return ResourceManager.GetString("CancelFinancial_Caption", resourceCulture);
            }
        }
        
        public static string CancelProcessing {
            get {
                return ResourceManager.GetString("CancelProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        /// Caption_ErrorsAndWarnings puts the word Caption first, unlike most keys here; the lookup
        /// depends on no naming scheme, only on the exact literal.
        /// </summary>
        public static string Caption_ErrorsAndWarnings {
            get {
                return ResourceManager.GetString("Caption_ErrorsAndWarnings", resourceCulture);
            }
        }
        
        public static string Category_Caption {
            get {
                return ResourceManager.GetString("Category_Caption", resourceCulture);
            }
        }
        
        public static string Change_Caption {
            get {
                return ResourceManager.GetString("Change_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Charge_Account_ keys use upper-case suffixes such as ACCOUNT_NR and WKZ; these must
        /// keep that casing in the resource file for the case-sensitive lookup to succeed.
        /// </summary>
        public static string Charge_Account_ACCOUNT_NR {
            get {
                return ResourceManager.GetString("Charge_Account_ACCOUNT_NR", resourceCulture);
            }
        }
        
        public static string Charge_Account_ACCOUNT_SHORT_DESC {
            get {
                return ResourceManager.GetString("Charge_Account_ACCOUNT_SHORT_DESC", resourceCulture);
            }
        }
        
        public static string Charge_Account_BLZ {
            get {
                return ResourceManager.GetString("Charge_Account_BLZ", resourceCulture);
            }
        }
        
        public static string Charge_Account_CLEAR {
            get {
                return ResourceManager.GetString("Charge_Account_CLEAR", resourceCulture);
            }
        }
        
        public static string Charge_Account_TITLE {
            get {
                return ResourceManager.GetString("Charge_Account_TITLE", resourceCulture);
            }
        }
        
        public static string Charge_Account_WKZ {
            get {
                return ResourceManager.GetString("Charge_Account_WKZ", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CheckDeposit_ properties behave like all the others: the key equals the property
        /// name, the culture is the shared override or the thread's UI culture, and a missing key
        /// returns null.
        /// </summary>
        public static string CheckDeposit_BetragInEur {
            get {
                return ResourceManager.GetString("CheckDeposit_BetragInEur", resourceCulture);
            }
        }
        
        public static string CheckDeposit_Einrichtungskonto {
            get {
                return ResourceManager.GetString("CheckDeposit_Einrichtungskonto", resourceCulture);
            }
        }
        
        /// <summary>
        /// CheckDeposit_Schecklaeufe returns its text exactly as stored; the getter neither adds
        /// nor removes anything.
        /// </summary>
        public static string CheckDeposit_Schecklaeufe {
            get {
                return ResourceManager.GetString("CheckDeposit_Schecklaeufe", resourceCulture);
            }
        }
    }
}
