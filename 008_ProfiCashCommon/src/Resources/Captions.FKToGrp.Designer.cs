namespace ProfiCash.Common.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von 
    ///   lokalisierten Zeichenfolgen usw.
    /// </summary>
    public partial class Captions {

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Begleitzettel in Kurzform&gt; ähnelt.
        /// </summary>
        public static string FK_BegleitzettelInKurzform {
            get {
                return ResourceManager.GetString("FK_BegleitzettelInKurzform", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Bei Datensicherung für alle Firmen sichern&gt; ähnelt.
        /// </summary>
        public static string FK_BeiDatensicherungAlleFirmenSic {  
            get {
                return ResourceManager.GetString("FK_BeiDatensicherungAlleFirmenSic", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Belegnummer&gt; ähnelt.
        /// </summary>
        public static string FK_Belegnummer {
            get {
                return ResourceManager.GetString("FK_Belegnummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;CAMT-Ausgabeverzeichnis&gt; ähnelt.
        /// </summary>
        public static string FK_CamtAusgabeverzeichnis {
            get {
                return ResourceManager.GetString("FK_CamtAusgabeverzeichnis", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Mit CAMT/TORDEREL-Mt940-Ausgabe&gt; ähnelt.
        /// </summary>
        public static string FK_CamtTorderelMt940Ausgabe {
            get {
                return ResourceManager.GetString("FK_CamtTorderelMt940Ausgabe", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Dateiendung&gt; ähnelt.
        /// </summary>
        public static string FK_DateiExtension {
            get {
                return ResourceManager.GetString("FK_DateiExtension", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Dateiname &gt; ähnelt.
        /// </summary>
        public static string FK_Dateiname {
            get {
                return ResourceManager.GetString("FK_Dateiname", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Finanzgruppe&gt; ähnelt.
        /// </summary>
        public static string FK_DatenFinanzgruppe {
            get {
                return ResourceManager.GetString("FK_DatenFinanzgruppe", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Finanzgruppennummer als Kontonummer hervorheben&gt; ähnelt.
        /// </summary>
        public static string FK_DatenFinanzgruppeAlsKontoSpeic {
            get {
                return ResourceManager.GetString("FK_DatenFinanzgruppeAlsKontoSpeic", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Datensicherung vorschlagen nach ... Tage&gt; ähnelt.
        /// </summary>
        public static string FK_Datensicherung {
            get {
                return ResourceManager.GetString("FK_Datensicherung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Begleitzettel in Langform&gt; ähnelt.
        /// </summary>
        public static string FK_Dtaus {
            get {
                return ResourceManager.GetString("FK_Dtaus", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Dateien nach Einlesen löschen&gt; ähnelt.
        /// </summary>
        public static string FK_EingeleseneDateienLöschen {
            get {
                return ResourceManager.GetString("FK_EingeleseneDateienLöschen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Einstellungsvorlage&gt; ähnelt.
        /// </summary>
        public static string FK_Einstellungsvorlage {
            get {
                return ResourceManager.GetString("FK_Einstellungsvorlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Einzelaufträge in Sepa-Dateien&gt; ähnelt.
        /// </summary>
        public static string FK_EinzelaufträgeSepaDateienEbics {
            get {
                return ResourceManager.GetString("FK_EinzelaufträgeSepaDateienEbics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Erinnerungsmeldungen&gt; ähnelt.
        /// </summary>
        public static string FK_Erinnerungsmeldungen {
            get {
                return ResourceManager.GetString("FK_Erinnerungsmeldungen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Experteneinstellungen&gt; ähnelt.
        /// </summary>
        public static string FK_Experteneinstellungen {
            get {
                return ResourceManager.GetString("FK_Experteneinstellungen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Zum Erstellen einer Fehleranalyse …&gt; ähnelt.
        /// </summary>
        public static string FK_Fehleranalyse {
            get {
                return ResourceManager.GetString("FK_Fehleranalyse", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Einstellungen für Finanzbuchführung&gt; ähnelt.
        /// </summary>
        public static string FK_FibuEinstellungen {
            get {
                return ResourceManager.GetString("FK_FibuEinstellungen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Firma&gt; ähnelt.
        /// </summary>
        public static string FK_Firma {
            get {
                return ResourceManager.GetString("FK_Firma", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Verzeichnis&gt; ähnelt.
        /// </summary>
        public static string FK_FolderCamt {
            get {
                return ResourceManager.GetString("FK_FolderCamt", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Verzeichnis&gt; ähnelt.
        /// </summary>
        public static string FK_FolderMt940 {
            get {
                return ResourceManager.GetString("FK_FolderMt940", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Verzeichnis&gt; ähnelt.
        /// </summary>
        public static string FK_FolderSepa {
            get {
                return ResourceManager.GetString("FK_FolderSepa", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Verzeichnis&gt; ähnelt.
        /// </summary>
        public static string FK_FolderSicherheit {
            get {
                return ResourceManager.GetString("FK_FolderSicherheit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;ID beim Zahlungsempfänger Auftragszentrale&gt; ähnelt.
        /// </summary>
        public static string FK_IdAzvZahlungsempfänger {
            get {
                return ResourceManager.GetString("FK_IdAzvZahlungsempfänger", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;ID vom Zahlungspflichtigen beim Zahlungsempfänger&gt; ähnelt.
        /// </summary>
        public static string FK_IdZpflZempf {
            get {
                return ResourceManager.GetString("FK_IdZpflZempf", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Immer&gt; ähnelt.
        /// </summary>
        public static string FK_Immer {
            get {
                return ResourceManager.GetString("FK_Immer", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;In eine Datei ausgeben&gt; ähnelt.
        /// </summary>
        public static string FK_InEineDateiAusgeben {
            get {
                return ResourceManager.GetString("FK_InEineDateiAusgeben", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Jedes Konto in eine eigene Datei ausgeben&gt; ähnelt.
        /// </summary>
        public static string FK_InMehrereDateienAusgeben {
            get {
                return ResourceManager.GetString("FK_InMehrereDateienAusgeben", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Kategorien&gt; ähnelt.
        /// </summary>
        public static string FK_Kategorien {
            get {
                return ResourceManager.GetString("FK_Kategorien", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Kontrolliste für Zahlungsverkehr&gt; ähnelt.
        /// </summary>
        public static string FK_KontrollisteZahlungsverkehr {
            get {
                return ResourceManager.GetString("FK_KontrollisteZahlungsverkehr", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;mit VOP-Aktiv&gt; ähnelt.
        /// </summary>
        public static string FK_Label_Vopaktiv {
            get {
                return ResourceManager.GetString("FK_Label_Vopaktiv", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Letzte Rechnungsnr.&gt; ähnelt.
        /// </summary>
        public static string FK_LetzteRechnungsnummer {
            get {
                return ResourceManager.GetString("FK_LetzteRechnungsnummer", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Löschung von Daten&gt; ähnelt.
        /// </summary>
        public static string FK_LöschungVonDaten {
            get {
                return ResourceManager.GetString("FK_LöschungVonDaten", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Auch bei manuellen Aufträgen&gt; ähnelt.
        /// </summary>
        public static string FK_MandatsreferenzAuchBeiManuelle {
            get {
                return ResourceManager.GetString("FK_MandatsreferenzAuchBeiManuelle", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Fester Teil&gt; ähnelt.
        /// </summary>
        public static string FK_MandatsreferenzFesterTeil {
            get {
                return ResourceManager.GetString("FK_MandatsreferenzFesterTeil", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Variabler Teil &gt; ähnelt.
        /// </summary>
        public static string FK_MandatsreferenzVariablerTeil {
            get {
                return ResourceManager.GetString("FK_MandatsreferenzVariablerTeil", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Meldewesen ...&gt; ähnelt.
        /// </summary>
        public static string FK_Meldewesen {
            get {
                return ResourceManager.GetString("FK_Meldewesen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Mit CAMT.053-Ausgabe&gt; ähnelt.
        /// </summary>
        public static string FK_MitCamtAusgabe {
            get {
                return ResourceManager.GetString("FK_MitCamtAusgabe", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Mit TORDEREL Mt940-Format-Ausgabe&gt; ähnelt.
        /// </summary>
        public static string FK_MitTorderelMt940Ausgabe {
            get {
                return ResourceManager.GetString("FK_MitTorderelMt940Ausgabe", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Mit Saldenausgabe&gt; ähnelt.
        /// </summary>
        public static string FK_MitSaldenausgabe {
            get {
                return ResourceManager.GetString("FK_MitSaldenausgabe", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;nach Lastschrift-Steuereinstellungen kürzen&gt; ähnelt.
        /// </summary>
        public static string FK_MitSteuerKürzen {
            get {
                return ResourceManager.GetString("FK_MitSteuerKürzen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Mt940-Ausgabeverzeichnis&gt; ähnelt.
        /// </summary>
        public static string FK_Mt940Ausgabeverzeichnis {
            get {
                return ResourceManager.GetString("FK_Mt940Ausgabeverzeichnis", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;In SEPA-Zahlungsverkehr nachfragen&gt; ähnelt.
        /// </summary>
        public static string FK_NachRückfrage {
            get {
                return ResourceManager.GetString("FK_NachRückfrage", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;nächste Mandatsreferenz&gt; ähnelt.
        /// </summary>
        public static string FK_NächsteMandatsreferenz {
            get {
                return ResourceManager.GetString("FK_NächsteMandatsreferenz", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Name&gt; ähnelt.
        /// </summary>
        public static string FK_Name {
            get {
                return ResourceManager.GetString("FK_Name", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Nicht zugeordnete Verwendungsschlüsse :{0}&gt; ähnelt.
        /// </summary>
        public static string FK_NichtZugeordneteVerwendungssch {
            get {
                return ResourceManager.GetString("FK_NichtZugeordneteVerwendungssch", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Nie&gt; ähnelt.
        /// </summary>
        public static string FK_Nie {
            get {
                return ResourceManager.GetString("FK_Nie", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Nr.&gt; ähnelt.
        /// </summary>
        public static string FK_Nr {
            get {
                return ResourceManager.GetString("FK_Nr", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Öffnen&gt; ähnelt.
        /// </summary>
        public static string FK_Öffnen {
            get {
                return ResourceManager.GetString("FK_Öffnen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Optionale Programmfunktionen&gt; ähnelt.
        /// </summary>
        public static string FK_OptionaleProgrammfunktionen {
            get {
                return ResourceManager.GetString("FK_OptionaleProgrammfunktionen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Andere geöffnete Fenster&gt; ähnelt.
        /// </summary>
        public static string FK_OtherOpenedViews {
            get {
                return ResourceManager.GetString("FK_OtherOpenedViews", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Die folgenden Fenster sind derzeit in ProfiCash geöffnet:&gt; ähnelt.
        /// </summary>
        public static string FK_OtherOpenedViewsTitle {
            get {
                return ResourceManager.GetString("FK_OtherOpenedViewsTitle", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Druckzusätze&gt; ähnelt.
        /// </summary>
        public static string FK_PrintText {
            get {
                return ResourceManager.GetString("FK_PrintText", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Saldenausgabe&gt; ähnelt.
        /// </summary>
        public static string FK_Saldenausgabe {
            get {
                return ResourceManager.GetString("FK_Saldenausgabe", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Bezeichnung&gt; ähnelt.
        /// </summary>
        public static string FK_SaldenausgabeBezeichnung {
            get {
                return ResourceManager.GetString("FK_SaldenausgabeBezeichnung", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Dateiname (*.csv)&gt; ähnelt.
        /// </summary>
        public static string FK_SaldenausgabeDateiname {
            get {
                return ResourceManager.GetString("FK_SaldenausgabeDateiname", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Saldenausgabeverzeichnis&gt; ähnelt.
        /// </summary>
        public static string FK_Saldenausgabeverzeichnis {
            get {
                return ResourceManager.GetString("FK_Saldenausgabeverzeichnis", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Mit Änderungen in &apos;Global.ini&apos; und &apos;wpc.ini&apos;konnte programmweit nicht gespeichert werden.&gt; ähnelt.
        /// </summary>
        public static string FK_SaveNOK {
            get {
                return ResourceManager.GetString("FK_SaveNOK", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Alle Änderungen in der Datei &apos;Global.ini&apos; und &apos;wpc.ini&apos; wurden programmweit gespeichert.&gt; ähnelt.
        /// </summary>
        public static string FK_SaveOK {
            get {
                return ResourceManager.GetString("FK_SaveOK", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Laufwerk/Pfad für XML&lt;/Pfad&gt; ähnelt.
        /// </summary>
        public static string FK_SepaXmlDateiLaufwerkPfad {
            get {
                return ResourceManager.GetString("FK_SepaXmlDateiLaufwerkPfad", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Sepa XML-Dateiname&gt; ähnelt.
        /// </summary>
        public static string FK_SepaXmlDateiName {
            get {
                return ResourceManager.GetString("FK_SepaXmlDateiName", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Sicherheit&gt; ähnelt.
        /// </summary>
        public static string FK_Sicherheit {
            get {
                return ResourceManager.GetString("FK_Sicherheit", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Sicherheitsabfragen&gt; ähnelt.
        /// </summary>
        public static string FK_Sicherheitsabfragen {
            get {
                return ResourceManager.GetString("FK_Sicherheitsabfragen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Sicherheitsdateien ...&gt; ähnelt.
        /// </summary>
        public static string FK_Sicherheitsdateien {
            get {
                return ResourceManager.GetString("FK_Sicherheitsdateien", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Skonto&gt; ähnelt.
        /// </summary>
        public static string FK_Skonto {
            get {
                return ResourceManager.GetString("FK_Skonto", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Skontoaufwandkonto&gt; ähnelt.
        /// </summary>
        public static string FK_Skontoaufwandkonto {
            get {
                return ResourceManager.GetString("FK_Skontoaufwandkonto", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Skontoertragkonto&gt; ähnelt.
        /// </summary>
        public static string FK_Skontoertragkonto {
            get {
                return ResourceManager.GetString("FK_Skontoertragkonto", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Steuern - Finanzbuchführung&gt; ähnelt.
        /// </summary>
        public static string FK_SteuernFibu {
            get {
                return ResourceManager.GetString("FK_SteuernFibu", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Steuersatz&gt; ähnelt.
        /// </summary>
        public static string FK_Steuersatz {
            get {
                return ResourceManager.GetString("FK_Steuersatz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Umsatzsteuer und Finanzbuchführung aktivieren&gt; ähnelt.
        /// </summary>
        public static string FK_SteuerUndFibuAktivieren {
            get {
                return ResourceManager.GetString("FK_SteuerUndFibuAktivieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;...Tage bis zur Datensicherungsabfrage&gt; ähnelt.
        /// </summary>
        public static string FK_TageBisDatensicherungsabfrage {
            get {
                return ResourceManager.GetString("FK_TageBisDatensicherungsabfrage", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;... Tage bis zur Löschung der Historie&gt; ähnelt.
        /// </summary>
        public static string FK_TageBisZurLöschungDerHistorie {
            get {
                return ResourceManager.GetString("FK_TageBisZurLöschungDerHistorie", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;... Tage bis zur Löschung von Protokollen&gt; ähnelt.
        /// </summary>
        public static string FK_TageBisZurLöschungVonProtokoll {
            get {
                return ResourceManager.GetString("FK_TageBisZurLöschungVonProtokoll", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;... Tage bis zur Löschung von Umsätzen&gt; ähnelt.
        /// </summary>
        public static string FK_TageBisZurLöschungVonUmsätzen {
            get {
                return ResourceManager.GetString("FK_TageBisZurLöschungVonUmsätzen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;...Tage bis zur Löschung von Vormerkposten&gt; ähnelt.
        /// </summary>
        public static string FK_TageBisZurLöschungVonVormerkpo {
            get {
                return ResourceManager.GetString("FK_TageBisZurLöschungVonVormerkpo", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Temporäre XML/DTAZV-Dateien nach Senden löschen&gt; ähnelt.
        /// </summary>
        public static string FK_TemporäreSepaXmlUndDtazvDateie {
            get {
                return ResourceManager.GetString("FK_TemporäreSepaXmlUndDtazvDateie", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Übertragungsprotokolle zur Fehleranalyse aufbewahren&gt; ähnelt.
        /// </summary>
        public static string FK_ÜbertragungsprotokolleZurFehle {
            get {
                return ResourceManager.GetString("FK_ÜbertragungsprotokolleZurFehle", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Ust-Konto&gt; ähnelt.
        /// </summary>
        public static string FK_UstKonto {
            get {
                return ResourceManager.GetString("FK_UstKonto", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Variablen Teil der Mandatsreferenz mit Nullen auffüllen&gt; ähnelt.
        /// </summary>
        public static string FK_VariablenTeilMitNullenAuffülle {
            get {
                return ResourceManager.GetString("FK_VariablenTeilMitNullenAuffülle", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Verwendungsschlüssel&gt; ähnelt.
        /// </summary>
        public static string FK_Verwendungsschlüssel {
            get {
                return ResourceManager.GetString("FK_Verwendungsschlüssel", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Verwendungsschlüssel konfigurieren&gt; ähnelt.
        /// </summary>
        public static string FK_VerwendungsschlüsselKonfigurie {
            get {
                return ResourceManager.GetString("FK_VerwendungsschlüsselKonfigurie", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;konfigurieren&gt; ähnelt.
        /// </summary>
        public static string FK_VerwendungsschlüsselKonfigurienBtn {
            get {
                return ResourceManager.GetString("FK_VerwendungsschlüsselKonfigurienBtn", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Verzeichnis für Sicherheitsdatei&gt; ähnelt.
        /// </summary>
        public static string FK_VerzeichnisFürSicherheitsdatei {
            get {
                return ResourceManager.GetString("FK_VerzeichnisFürSicherheitsdatei", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Voreinstellung Auftragsart für Dta-Datenträgeraustausch&gt; ähnelt.
        /// </summary>
        public static string FK_VorbelegungAuftragsartFürDenMa {
            get {
                return ResourceManager.GetString("FK_VorbelegungAuftragsartFürDenMa", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Voreinstellung Auftragsart Auftragszentrale&gt; ähnelt.
        /// </summary>
        public static string FK_VorbelegungAuftragserfassungAz {
            get {
                return ResourceManager.GetString("FK_VorbelegungAuftragserfassungAz", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Voreinstellung Auftragsart Sepa&gt; ähnelt.
        /// </summary>
        public static string FK_VorbelegungAuftragserfassungSe {
            get {
                return ResourceManager.GetString("FK_VorbelegungAuftragserfassungSe", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Vorbelegungen&gt; ähnelt.
        /// </summary>
        public static string FK_Vorbelegungen {
            get {
                return ResourceManager.GetString("FK_Vorbelegungen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Vorbelegungen zum Lastschriftmandat erfassen&gt; ähnelt.
        /// </summary>
        public static string FK_VorbelegungenLastschriftmandat {
            get {
                return ResourceManager.GetString("FK_VorbelegungenLastschriftmandat", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Vormerkposten bei Umsätzen anzeigen im Zeitraum&gt; ähnelt.
        /// </summary>
        public static string FK_VormerkpostenBeiUmsätzenAnzeig {
            get {
                return ResourceManager.GetString("FK_VormerkpostenBeiUmsätzenAnzeig", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;VSt-Konto&gt; ähnelt.
        /// </summary>
        public static string FK_VstKonto {
            get {
                return ResourceManager.GetString("FK_VstKonto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Workflow-Assistent&gt; ähnelt.
        /// </summary>
        public static string FK_WorkflowAssistent {
            get {
                return ResourceManager.GetString("FK_WorkflowAssistent", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;XML-Datei ProfiCash bearbeiten&gt; ähnelt.
        /// </summary>
        public static string FK_WpcIniDateiBearbeiten {
            get {
                return ResourceManager.GetString("FK_WpcIniDateiBearbeiten", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Zahlungserinnerung in Windows Taskleiste anzeigen&gt; ähnelt.
        /// </summary>
        public static string FK_ZahlungserinnerungBeiWindowsSt {
            get {
                return ResourceManager.GetString("FK_ZahlungserinnerungBeiWindowsSt", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Zahlungsverkehr&gt; ähnelt.
        /// </summary>
        public static string FK_Zahlungsverkehr {
            get {
                return ResourceManager.GetString("FK_Zahlungsverkehr", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Zeichensatz&gt; ähnelt.
        /// </summary>
        public static string FK_Zeichensatz {
            get {
                return ResourceManager.GetString("FK_Zeichensatz", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Zugeordnete Verwendungsschlüssel: &gt; ähnelt.
        /// </summary>
        public static string FK_ZugeordneteVerwendungsschlüsse {
            get {
                return ResourceManager.GetString("FK_ZugeordneteVerwendungsschlüsse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Wählen Sie einen Ordner aus...&gt; ähnelt.
        /// </summary>
        public static string FolderBrowserDescription {
            get {
                return ResourceManager.GetString("FolderBrowserDescription", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Anzahl der Aufträge&gt; ähnelt.
        /// </summary>
        public static string Foreign_Historical_Count {
            get {
                return ResourceManager.GetString("Foreign_Historical_Count", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Abrechnung in Ausführungswährung&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_AbrechnungInWaehrung {
            get {
                return ResourceManager.GetString("ForeignHis_AbrechnungInWaehrung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Alias&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Alias {
            get {
                return ResourceManager.GetString("ForeignHis_Alias", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Art&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Art {
            get {
                return ResourceManager.GetString("ForeignHis_Art", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Auftragsgruppe&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Auftragsgruppe {
            get {
                return ResourceManager.GetString("ForeignHis_Auftragsgruppe", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Ausgeführt am&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_AusgefuehrtAm {
            get {
                return ResourceManager.GetString("ForeignHis_AusgefuehrtAm", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Begünstigerbank BIC&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_BeguenstigerBIC {
            get {
                return ResourceManager.GetString("ForeignHis_BeguenstigerBIC", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Begünstigter IBAN / Konto&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_BeguenstigerIbanKto {
            get {
                return ResourceManager.GetString("ForeignHis_BeguenstigerIbanKto", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Begünstigerbank&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_BeguenstigerInstitut {
            get {
                return ResourceManager.GetString("ForeignHis_BeguenstigerInstitut", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Begünstigerbank (1 - In 3 Z.)&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_BeguenstigerInstitut2 {
            get {
                return ResourceManager.GetString("ForeignHis_BeguenstigerInstitut2", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Begünstigter Nr.&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_BeguenstigterId {
            get {
                return ResourceManager.GetString("ForeignHis_BeguenstigterId", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Belegnr.&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_BelegNr {
            get {
                return ResourceManager.GetString("ForeignHis_BelegNr", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Betrag&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Betrag {
            get {
                return ResourceManager.GetString("ForeignHis_Betrag", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;BIC&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_BIC {
            get {
                return ResourceManager.GetString("ForeignHis_BIC", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;BLZ&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_BLZ {
            get {
                return ResourceManager.GetString("ForeignHis_BLZ", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Entgelt&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Entgelt {
            get {
                return ResourceManager.GetString("ForeignHis_Entgelt", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;EUR-Gegenwert&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_EURGegenwert {
            get {
                return ResourceManager.GetString("ForeignHis_EURGegenwert", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Fälligkeit&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Faelligkeit {
            get {
                return ResourceManager.GetString("ForeignHis_Faelligkeit", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Gebührenkonto oder in IBAN&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Gebuehrenkonto {
            get {
                return ResourceManager.GetString("ForeignHis_Gebuehrenkonto", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Gebühren zu Lasten&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_GebuehrenZuLasten {
            get {
                return ResourceManager.GetString("ForeignHis_GebuehrenZuLasten", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Kontonr.&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Kontonr {
            get {
                return ResourceManager.GetString("ForeignHis_Kontonr", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Kurs&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Kurs {
            get {
                return ResourceManager.GetString("ForeignHis_Kurs", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Name, Vorname-Firma&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_NameVornameFirma {
            get {
                return ResourceManager.GetString("ForeignHis_NameVornameFirma", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;** Keine Daten vorhanden **&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Nothing {
            get {
                return ResourceManager.GetString("ForeignHis_Nothing", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Ordervermerk&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Ordervermerk {
            get {
                return ResourceManager.GetString("ForeignHis_Ordervermerk", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Stellvertreter&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Stellvertreter {
            get {
                return ResourceManager.GetString("ForeignHis_Stellvertreter", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Währung&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Waehrung {
            get {
                return ResourceManager.GetString("ForeignHis_Waehrung", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Weisung&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Weisung {
            get {
                return ResourceManager.GetString("ForeignHis_Weisung", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Weisungsschlüssel&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Weisungsschluessel {
            get {
                return ResourceManager.GetString("ForeignHis_Weisungsschluessel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Zahlungsempfänger&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_ZahlEmpf {
            get {
                return ResourceManager.GetString("ForeignHis_ZahlEmpf", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Zielland&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Zielland {
            get {
                return ResourceManager.GetString("ForeignHis_Zielland", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Zusatz&gt; ähnelt.
        /// </summary>
        public static string ForeignHis_Zusatz {
            get {
                return ResourceManager.GetString("ForeignHis_Zusatz", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Nicht ausgewählt!&gt; ähnelt.
        /// </summary>
        public static string ForeignOrdersGridMessageBoxText {
            get {
                return ResourceManager.GetString("ForeignOrdersGridMessageBoxText", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Information&gt; ähnelt.
        /// </summary>
        public static string ForeignOrdersGridMessageBoxTitle {
            get {
                return ResourceManager.GetString("ForeignOrdersGridMessageBoxTitle", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Konto&gt; ähnelt.
        /// </summary>
        public static string ForeignPayer_Account_Title {
            get {
                return ResourceManager.GetString("ForeignPayer_Account_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;CustId&gt; ähnelt.
        /// </summary>
        public static string ForeignPayer_CustID_Title {
            get {
                return ResourceManager.GetString("ForeignPayer_CustID_Title", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Löschen&gt; ähnelt.
        /// </summary>
        public static string ForeignPayer_Delete {
            get {
                return ResourceManager.GetString("ForeignPayer_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Löschen Bestätigung&gt; ähnelt.
        /// </summary>
        public static string ForeignPayer_DeleteMultipleHeader {
            get {
                return ResourceManager.GetString("ForeignPayer_DeleteMultipleHeader", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Aufträge wurden gelöscht&gt; ähnelt.
        /// </summary>
        public static string ForeignPayer_DeleteMultipleOK {
            get {
                return ResourceManager.GetString("ForeignPayer_DeleteMultipleOK", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Möchten Sie die markierten Dauerauftrage vom Anlagedatum {0} en wirklich löschen?&gt; ähnelt.
        /// </summary>
        public static string ForeignPayer_DeleteMultipleQuestion {
            get {
                return ResourceManager.GetString("ForeignPayer_DeleteMultipleQuestion", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Auftrag löschen Bestätigung&gt; ähnelt.
        /// </summary>
        public static string ForeignPayer_DeleteSingleHeader {
            get {
                return ResourceManager.GetString("ForeignPayer_DeleteSingleHeader", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Möchten Sie den Dauerauftrag vom Anlagedatum {0} wirklich löschen?&gt; ähnelt.
        /// </summary>
        public static string ForeignPayer_DeleteSingleQuestion {
            get {
                return ResourceManager.GetString("ForeignPayer_DeleteSingleQuestion", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Die Aufträge wurden gelöscht.&gt; ähnelt.
        /// </summary>
        public static string ForeignPayer_MultipleDeletedMessage {
            get {
                return ResourceManager.GetString("ForeignPayer_MultipleDeletedMessage", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Dauerauftragsliste&gt; ähnelt.
        /// </summary>
        public static string ForeignPayer_Print_Document_Title {
            get {
                return ResourceManager.GetString("ForeignPayer_Print_Document_Title", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Der Auftrag wurde gelöscht.&gt; ähnelt.
        /// </summary>
        public static string ForeignPayer_SingleDeletedMessage {
            get {
                return ResourceManager.GetString("ForeignPayer_SingleDeletedMessage", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Alles auswählen&gt; ähnelt.
        /// </summary>
        public static string Fpr_Alles_Waehlen {
            get {
                return ResourceManager.GetString("Fpr_Alles_Waehlen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Beenden&gt; ähnelt.
        /// </summary>
        public static string Fpr_Beenden {
            get {
                return ResourceManager.GetString("Fpr_Beenden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;erlaubt&gt; ähnelt.
        /// </summary>
        public static string Fpr_erlaubt {
            get {
                return ResourceManager.GetString("Fpr_erlaubt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Fehler&gt; ähnelt.
        /// </summary>
        public static string Fpr_Fehler {
            get {
                return ResourceManager.GetString("Fpr_Fehler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;ID geändert&gt; ähnelt.
        /// </summary>
        public static string Fpr_ID_aendern {
            get {
                return ResourceManager.GetString("Fpr_ID_aendern", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Geben Sie eine ID (Pfad) ein!&gt; ähnelt.
        /// </summary>
        public static string Fpr_ID_eingeben {
            get {
                return ResourceManager.GetString("Fpr_ID_eingeben", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Löschen&gt; ähnelt.
        /// </summary>
        public static string Fpr_Loeschen {
            get {
                return ResourceManager.GetString("Fpr_Loeschen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Möchten Sie die Funktionsebene wirklich löschen?&gt; ähnelt.
        /// </summary>
        public static string Fpr_Msg1 {
            get {
                return ResourceManager.GetString("Fpr_Msg1", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Löschung nicht möglich, weil die Funktionsebene aktuell verwendet wird.&gt; ähnelt.
        /// </summary>
        public static string Fpr_Msg2 {
            get {
                return ResourceManager.GetString("Fpr_Msg2", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Wenn die aktuelle Funktionsebene gelöscht wird, wird die Funktionsebene &lt; Alles &gt; aktiviert. Löschen beenden?&gt; ähnelt.
        /// </summary>
        public static string Fpr_Msg3 {
            get {
                return ResourceManager.GetString("Fpr_Msg3", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Die Funktionsebene wird geändert. Möchten Sie an den anderen Arbeitsplätzen auch aktiviert werden?&gt; ähnelt.
        /// </summary>
        public static string Fpr_Msg4 {
            get {
                return ResourceManager.GetString("Fpr_Msg4", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Wenn sie geänderte Funktionsebene aktiv ist darf diese nicht ohne Speicherung wieder gelöscht werden!  Parameter exportieren?&gt; ähnelt.
        /// </summary>
        public static string Fpr_Msg5 {
            get {
                return ResourceManager.GetString("Fpr_Msg5", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Eine der angegebenen Funktionsgruppen ist zuviel / falsch!&gt; ähnelt.
        /// </summary>
        public static string Fpr_Msg6 {
            get {
                return ResourceManager.GetString("Fpr_Msg6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Geben Sie einen Funktionsebenen-Namen ein!&gt; ähnelt.
        /// </summary>
        public static string Fpr_Msg7 {
            get {
                return ResourceManager.GetString("Fpr_Msg7", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Neu&gt; ähnelt.
        /// </summary>
        public static string Fpr_Neu {
            get {
                return ResourceManager.GetString("Fpr_Neu", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Nichts auswählen&gt; ähnelt.
        /// </summary>
        public static string Fpr_Nichts_Waehlen {
            get {
                return ResourceManager.GetString("Fpr_Nichts_Waehlen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Speichern&gt; ähnelt.
        /// </summary>
        public static string Fpr_Speichern {
            get {
                return ResourceManager.GetString("Fpr_Speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Bank wird für Finanzbuchführung aufgeteilt (Split)&gt; ähnelt.
        /// </summary>
        public static string Fpr_Split_erl {
            get {
                return ResourceManager.GetString("Fpr_Split_erl", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Funktionsebene für Mitarbeiter bearbeiten&gt; ähnelt.
        /// </summary>
        public static string Fpr_Title {
            get {
                return ResourceManager.GetString("Fpr_Title", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Funktionsgruppe&gt; ähnelt.
        /// </summary>
        public static string Fpr_Tree_Header {
            get {
                return ResourceManager.GetString("Fpr_Tree_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Umbenennen&gt; ähnelt.
        /// </summary>
        public static string Fpr_Umbenennen {
            get {
                return ResourceManager.GetString("Fpr_Umbenennen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Regel für Kontenzuordnung mit übernehmen?&gt; ähnelt.
        /// </summary>
        public static string Fpr_Zuord_uebernehmen {
            get {
                return ResourceManager.GetString("Fpr_Zuord_uebernehmen", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Möchten sie die Standard-Voreinstellung verwenden?&gt; ähnelt.
        /// </summary>
        public static string GlNo_DefaultPortsText {
            get {
                return ResourceManager.GetString("GlNo_DefaultPortsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Information&gt; ähnelt.
        /// </summary>
        public static string GlNo_DefaultPortsTitle {
            get {
                return ResourceManager.GetString("GlNo_DefaultPortsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Aktueller Filter: &gt; ähnelt.
        /// </summary>
        public static string GridWrapperControl_CurrentFilterLabel {
            get {
                return ResourceManager.GetString("GridWrapperControl_CurrentFilterLabel", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Löschen&gt; ähnelt.
        /// </summary>
        public static string GridWrapperControl_DeleteLabel {
            get {
                return ResourceManager.GetString("GridWrapperControl_DeleteLabel", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Kein Filter ausgewählt&gt; ähnelt.
        /// </summary>
        public static string GridWrapperControl_NoSelectedFilterLabel {
            get {
                return ResourceManager.GetString("GridWrapperControl_NoSelectedFilterLabel", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Filter speichern&gt; ähnelt.
        /// </summary>
        public static string GridWrapperControl_SaveFilterDialogTitle {
            get {
                return ResourceManager.GetString("GridWrapperControl_SaveFilterDialogTitle", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Speichern&gt; ähnelt.
        /// </summary>
        public static string GridWrapperControl_SaveLabel {
            get {
                return ResourceManager.GetString("GridWrapperControl_SaveLabel", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Summe: &gt; ähnelt.
        /// </summary>
        public static string GroupSum_BalanceOverviewSumLabel {
            get {
                return ResourceManager.GetString("GroupSum_BalanceOverviewSumLabel", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Anzahl: &gt; ähnelt.
        /// </summary>
        public static string GroupSum_CountLabel {
            get {
                return ResourceManager.GetString("GroupSum_CountLabel", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Gesamtbetrag der ArTen Lastschrift&gt; ähnelt.
        /// </summary>
        public static string GroupSum_PaymentOrderSumDebitLabel {
            get {
                return ResourceManager.GetString("GroupSum_PaymentOrderSumDebitLabel", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Gesamtbetrag Überweisung&gt; ähnelt.
        /// </summary>
        public static string GroupSum_PaymentOrderSumTransferLabel {
            get {
                return ResourceManager.GetString("GroupSum_PaymentOrderSumTransferLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Auftraggeber Alias beim Auftragsempfänger&gt; ähnelt.
        /// </summary>
        public static string Grp_AAlias {
            get {
                return ResourceManager.GetString("Grp_AAlias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Abw. Kündigung&gt; ähnelt.
        /// </summary>
        public static string Grp_abweichKnd {
            get {
                return ResourceManager.GetString("Grp_abweichKnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Beginn/Ende&gt; ähnelt.
        /// </summary>
        public static string Grp_BeginEnde {
            get {
                return ResourceManager.GetString("Grp_BeginEnde", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Beginn&gt; ähnelt.
        /// </summary>
        public static string Grp_Beginn {
            get {
                return ResourceManager.GetString("Grp_Beginn", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Belegnr.&gt; ähnelt.
        /// </summary>
        public static string Grp_BelegNr {
            get {
                return ResourceManager.GetString("Grp_BelegNr", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Betrag&gt; ähnelt.
        /// </summary>
        public static string Grp_Betrag {
            get {
                return ResourceManager.GetString("Grp_Betrag", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Betrag (ohne Steuer)&gt; ähnelt.
        /// </summary>
        public static string Grp_BetragOhneSteuer {
            get {
                return ResourceManager.GetString("Grp_BetragOhneSteuer", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Brutto&gt; ähnelt.
        /// </summary>
        public static string Grp_Brutto {
            get {
                return ResourceManager.GetString("Grp_Brutto", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Löschen&gt; ähnelt.
        /// </summary>
        public static string Grp_BtnDelete {
            get {
                return ResourceManager.GetString("Grp_BtnDelete", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Beginn: &gt; ähnelt.
        /// </summary>
        public static string Grp_Chk_Beginn {
            get {
                return ResourceManager.GetString("Grp_Chk_Beginn", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Ende&gt; ähnelt.
        /// </summary>
        public static string Grp_Ende {
            get {
                return ResourceManager.GetString("Grp_Ende", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge zum Schlüssel Grp_Faellig.
        /// </summary>
        public static string Grp_Faellig {
            get {
                return ResourceManager.GetString("Grp_Faellig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Fälligkeit&gt; ähnelt.
        /// </summary>
        public static string Grp_Faelligkeit {
            get {
                return ResourceManager.GetString("Grp_Faelligkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Fibu&gt; ähnelt.
        /// </summary>
        public static string Grp_Fibu {
            get {
                return ResourceManager.GetString("Grp_Fibu", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Gruppe&gt; ähnelt.
        /// </summary>
        public static string Grp_Gruppe {
            get {
                return ResourceManager.GetString("Grp_Gruppe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Gruppe - Nr., Name &gt; ähnelt.
        /// </summary>
        public static string Grp_GruppeNrName {
            get {
                return ResourceManager.GetString("Grp_GruppeNrName", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Kategorie&gt; ähnelt.
        /// </summary>
        public static string Grp_Kategorie {
            get {
                return ResourceManager.GetString("Grp_Kategorie", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Kategorie/Unterkategorie&gt; ähnelt.
        /// </summary>
        public static string Grp_KategorieUnterkategorie {
            get {
                return ResourceManager.GetString("Grp_KategorieUnterkategorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Prozent oder Absolut&gt; ähnelt.
        /// </summary>
        public static string Grp_MwstProzentAbsolut {
            get {
                return ResourceManager.GetString("Grp_MwstProzentAbsolut", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Name&gt; ähnelt.
        /// </summary>
        public static string Grp_Name {
            get {
                return ResourceManager.GetString("Grp_Name", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Nicht verwenden&gt; ähnelt.
        /// </summary>
        public static string Grp_NICHT_VERWENDEN {
            get {
                return ResourceManager.GetString("Grp_NICHT_VERWENDEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Nr. &gt; ähnelt.
        /// </summary>
        public static string Grp_Nr {
            get {
                return ResourceManager.GetString("Grp_Nr", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Kein &gt; ähnelt.
        /// </summary>
        public static string Grp_NullText {
            get {
                return ResourceManager.GetString("Grp_NullText", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Auftrag bzw. Auftragswert ist bereits in Auftragsgruppe {0} enthalten!&gt; ähnelt.
        /// </summary>
        public static string Grp_OrderGroupAlreadyExists {
            get {
                return ResourceManager.GetString("Grp_OrderGroupAlreadyExists", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Gehen Sie bitte sicher, das Sie alle Aufträge einer Auftragsgruppe zuweisen, da es sonst zu Fehlern bei der Verarbeitung kommen kann!&gt; ähnelt.
        /// </summary>
        public static string Grp_OrderGroupIDMissing {
            get {
                return ResourceManager.GetString("Grp_OrderGroupIDMissing", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Auftragsgruppe&gt; ähnelt.
        /// </summary>
        public static string Grp_Print_Document_Title {
            get {
                return ResourceManager.GetString("Grp_Print_Document_Title", resourceCulture);
            }
        }
                
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Zweck&gt; ähnelt.
        /// </summary>
        public static string Grp_Purpose {
            get {
                return ResourceManager.GetString("Grp_Purpose", resourceCulture);
            }
        }
    }
}
