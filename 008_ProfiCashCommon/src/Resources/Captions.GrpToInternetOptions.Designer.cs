namespace ProfiCash.Common.Resources
{
    public partial class Captions
    {

        public static string Grp_Referenz
        {
            get
            {
                return ResourceManager.GetString("Grp_Referenz", resourceCulture);
            }
        }

        public static string Grp_RibbonButton_EDIT
        {
            get
            {
                return ResourceManager.GetString("Grp_RibbonButton_EDIT", resourceCulture);
            }
        }

        public static string Grp_RibbonButton_NEW
        {
            get
            {
                return ResourceManager.GetString("Grp_RibbonButton_NEW", resourceCulture);
            }
        }

        public static string Grp_RibbonButton_PRINT_EXPORT
        {
            get
            {
                return ResourceManager.GetString("Grp_RibbonButton_PRINT_EXPORT", resourceCulture);
            }
        }

        public static string Grp_Skontoabs
        {
            get
            {
                return ResourceManager.GetString("Grp_Skontoabs", resourceCulture);
            }
        }

        public static string Grp_Skontopro
        {
            get
            {
                return ResourceManager.GetString("Grp_Skontopro", resourceCulture);
            }
        }

        public static string Grp_SkontoProzentAbsolut
        {
            get
            {
                return ResourceManager.GetString("Grp_SkontoProzentAbsolut", resourceCulture);
            }
        }

        public static string Grp_Turnus
        {
            get
            {
                return ResourceManager.GetString("Grp_Turnus", resourceCulture);
            }
        }

        public static string Grp_TurnusText
        {
            get
            {
                return ResourceManager.GetString("Grp_TurnusText", resourceCulture);
            }
        }

        public static string Grp_TxtSchl
        {
            get
            {
                return ResourceManager.GetString("Grp_TxtSchl", resourceCulture);
            }
        }

        public static string Grp_TxtSchlBezeichnung
        {
            get
            {
                return ResourceManager.GetString("Grp_TxtSchlBezeichnung", resourceCulture);
            }
        }

        public static string Grp_UKategorie
        {
            get
            {
                return ResourceManager.GetString("Grp_UKategorie", resourceCulture);
            }
        }

        public static string Grp_Verwendungszweck
        {
            get
            {
                return ResourceManager.GetString("Grp_Verwendungszweck", resourceCulture);
            }
        }

        public static string Grp_VerwSchl
        {
            get
            {
                return ResourceManager.GetString("Grp_VerwSchl", resourceCulture);
            }
        }

        public static string Grp_VerwSchlText
        {
            get
            {
                return ResourceManager.GetString("Grp_VerwSchlText", resourceCulture);
            }
        }

        public static string Grp_WKZ
        {
            get
            {
                return ResourceManager.GetString("Grp_WKZ", resourceCulture);
            }
        }

        public static string HandledErrorMessageTitleCaption
        {
            get
            {
                return ResourceManager.GetString("HandledErrorMessageTitleCaption", resourceCulture);
            }
        }

        public static string Help
        {
            get
            {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }

        public static string His_AAlias
        {
            get
            {
                return ResourceManager.GetString("His_AAlias", resourceCulture);
            }
        }

        public static string His_abweichAG
        {
            get
            {
                return ResourceManager.GetString("His_abweichAG", resourceCulture);
            }
        }

        public static string His_abweichKnd
        {
            get
            {
                return ResourceManager.GetString("His_abweichKnd", resourceCulture);
            }
        }

        public static string His_Auftraggeber
        {
            get
            {
                return ResourceManager.GetString("His_Auftraggeber", resourceCulture);
            }
        }

        public static string His_AuftrGruppe
        {
            get
            {
                return ResourceManager.GetString("His_AuftrGruppe", resourceCulture);
            }
        }

        public static string His_BelegNr
        {
            get
            {
                return ResourceManager.GetString("His_BelegNr", resourceCulture);
            }
        }

        public static string His_Betrag
        {
            get
            {
                return ResourceManager.GetString("His_Betrag", resourceCulture);
            }
        }

        public static string His_Brutto
        {
            get
            {
                return ResourceManager.GetString("His_Brutto", resourceCulture);
            }
        }

        public static string His_Dat_Mandat
        {
            get
            {
                return ResourceManager.GetString("His_Dat_Mandat", resourceCulture);
            }
        }

        public static string His_EIBAN
        {
            get
            {
                return ResourceManager.GetString("His_EIBAN", resourceCulture);
            }
        }

        public static string His_EName
        {
            get
            {
                return ResourceManager.GetString("His_EName", resourceCulture);
            }
        }

        public static string His_faellig
        {
            get
            {
                return ResourceManager.GetString("His_faellig", resourceCulture);
            }
        }

        public static string His_FaelligBis
        {
            get
            {
                return ResourceManager.GetString("His_FaelligBis", resourceCulture);
            }
        }

        public static string His_FaelligVon
        {
            get
            {
                return ResourceManager.GetString("His_FaelligVon", resourceCulture);
            }
        }

        public static string His_Fibu
        {
            get
            {
                return ResourceManager.GetString("His_Fibu", resourceCulture);
            }
        }

        public static string His_Gruppe
        {
            get
            {
                return ResourceManager.GetString("His_Gruppe", resourceCulture);
            }
        }

        public static string His_Kategorie
        {
            get
            {
                return ResourceManager.GetString("His_Kategorie", resourceCulture);
            }
        }

        public static string His_LfdNr
        {
            get
            {
                return ResourceManager.GetString("His_LfdNr", resourceCulture);
            }
        }

        public static string His_LfdNrIZV
        {
            get
            {
                return ResourceManager.GetString("His_LfdNrIZV", resourceCulture);
            }
        }

        public static string His_Mwstabs
        {
            get
            {
                return ResourceManager.GetString("His_Mwstabs", resourceCulture);
            }
        }

        public static string His_Mwstpro
        {
            get
            {
                return ResourceManager.GetString("His_Mwstpro", resourceCulture);
            }
        }

        public static string His_PurpCodeText
        {
            get
            {
                return ResourceManager.GetString("His_PurpCodeText", resourceCulture);
            }
        }

        public static string His_Ref_Auftr
        {
            get
            {
                return ResourceManager.GetString("His_Ref_Auftr", resourceCulture);
            }
        }

        public static string His_Ref_Mandat
        {
            get
            {
                return ResourceManager.GetString("His_Ref_Mandat", resourceCulture);
            }
        }

        public static string His_Skontoabs
        {
            get
            {
                return ResourceManager.GetString("His_Skontoabs", resourceCulture);
            }
        }

        public static string His_Skontopro
        {
            get
            {
                return ResourceManager.GetString("His_Skontopro", resourceCulture);
            }
        }

        public static string His_Title
        {
            get
            {
                return ResourceManager.GetString("His_Title", resourceCulture);
            }
        }

        public static string His_Typ
        {
            get
            {
                return ResourceManager.GetString("His_Typ", resourceCulture);
            }
        }

        public static string His_UKategorie
        {
            get
            {
                return ResourceManager.GetString("His_UKategorie", resourceCulture);
            }
        }

        public static string His_Wiederkehrend
        {
            get
            {
                return ResourceManager.GetString("His_Wiederkehrend", resourceCulture);
            }
        }

        public static string His_WKZ
        {
            get
            {
                return ResourceManager.GetString("His_WKZ", resourceCulture);
            }
        }

        public static string His_Zweck
        {
            get
            {
                return ResourceManager.GetString("His_Zweck", resourceCulture);
            }
        }

        public static string Hist_ActivateOrder
        {
            get
            {
                return ResourceManager.GetString("Hist_ActivateOrder", resourceCulture);
            }
        }

        public static string Hist_CloseCaption
        {
            get
            {
                return ResourceManager.GetString("Hist_CloseCaption", resourceCulture);
            }
        }

        public static string Hist_CreateSplitEntriesCaption
        {
            get
            {
                return ResourceManager.GetString("Hist_CreateSplitEntriesCaption", resourceCulture);
            }
        }

        public static string Hist_KontoauszugAnzeigen
        {
            get
            {
                return ResourceManager.GetString("Hist_KontoauszugAnzeigen", resourceCulture);
            }
        }

        public static string Hist_MeldedatenBearbeiten
        {
            get
            {
                return ResourceManager.GetString("Hist_MeldedatenBearbeiten", resourceCulture);
            }
        }

        public static string Hist_MeldedatenErfassen
        {
            get
            {
                return ResourceManager.GetString("Hist_MeldedatenErfassen", resourceCulture);
            }
        }

        public static string Hist_Print_Document_Title
        {
            get
            {
                return ResourceManager.GetString("Hist_Print_Document_Title", resourceCulture);
            }
        }

        public static string Hist_ShowOrder
        {
            get
            {
                return ResourceManager.GetString("Hist_ShowOrder", resourceCulture);
            }
        }

        public static string IBAN_Caption
        {
            get
            {
                return ResourceManager.GetString("IBAN_Caption", resourceCulture);
            }
        }

        public static string IbanCaption
        {
            get
            {
                return ResourceManager.GetString("IbanCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_Anzzeil
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_Anzzeil", resourceCulture);
            }
        }

        public static string ImpExpDesc_AvailableFieldsCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_AvailableFieldsCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_DefaultsCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_DefaultsCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_DescriptionAlreadyExistsMessage
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_DescriptionAlreadyExistsMessage", resourceCulture);
            }
        }

        public static string ImpExpDesc_DescriptionCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_DescriptionCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_DescriptionTypeHeader
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_DescriptionTypeHeader", resourceCulture);
            }
        }

        public static string ImpExpDesc_EncodingANSI
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_EncodingANSI", resourceCulture);
            }
        }

        public static string ImpExpDesc_EncodingASCII
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_EncodingASCII", resourceCulture);
            }
        }

        public static string ImpExpDesc_EncodingHeader
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_EncodingHeader", resourceCulture);
            }
        }

        public static string ImpExpDesc_ErrorOpeningPreviewDataFile
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_ErrorOpeningPreviewDataFile", resourceCulture);
            }
        }

        public static string ImpExpDesc_ExampleFilePickerCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_ExampleFilePickerCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_ExampleHeader
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_ExampleHeader", resourceCulture);
            }
        }

        public static string ImpExpDesc_FieldMappingDefaultFormat
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_FieldMappingDefaultFormat", resourceCulture);
            }
        }

        public static string ImpExpDesc_FieldMappingFieldnameHeader
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_FieldMappingFieldnameHeader", resourceCulture);
            }
        }

        public static string ImpExpDesc_FieldMappingFormatHeader
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_FieldMappingFormatHeader", resourceCulture);
            }
        }

        public static string ImpExpDesc_FieldMappingHeader
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_FieldMappingHeader", resourceCulture);
            }
        }

        public static string ImpExpDesc_FieldMappingLengthHeader
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_FieldMappingLengthHeader", resourceCulture);
            }
        }

        public static string ImpExpDesc_FieldMappingPositionHeader
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_FieldMappingPositionHeader", resourceCulture);
            }
        }

        public static string ImpExpDesc_Header
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_Header", resourceCulture);
            }
        }

        public static string ImpExpDesc_Lensatz
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_Lensatz", resourceCulture);
            }
        }

        public static string ImpExpDesc_Lenzeil
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_Lenzeil", resourceCulture);
            }
        }

        public static string ImpExpDesc_Mitcrlf
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_Mitcrlf", resourceCulture);
            }
        }

        public static string ImpExpDesc_Mithoch
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_Mithoch", resourceCulture);
            }
        }

        public static string ImpExpDesc_Mitname
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_Mitname", resourceCulture);
            }
        }

        public static string ImpExpDesc_MitVorzeichen
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_MitVorzeichen", resourceCulture);
            }
        }

        public static string ImpExpDesc_NameCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_NameCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_NewDescriptionPlaceholderCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_NewDescriptionPlaceholderCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_OpenExampleFileBtn
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_OpenExampleFileBtn", resourceCulture);
            }
        }

        public static string ImpExpDesc_SaveDialogCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_SaveDialogCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_SaveDialogMessage
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_SaveDialogMessage", resourceCulture);
            }
        }

        public static string ImpExpDesc_SelectedFieldsCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_SelectedFieldsCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_SetSelectionHeader
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_SetSelectionHeader", resourceCulture);
            }
        }

        public static string ImpExpDesc_SetTypeFields
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_SetTypeFields", resourceCulture);
            }
        }

        public static string ImpExpDesc_SetTypeFixedLength
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_SetTypeFixedLength", resourceCulture);
            }
        }

        public static string ImpExpDesc_SetTypeHeader
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_SetTypeHeader", resourceCulture);
            }
        }

        public static string ImpExpDesc_Startsa
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_Startsa", resourceCulture);
            }
        }

        public static string ImpExpDesc_Trfeld
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_Trfeld", resourceCulture);
            }
        }

        public static string ImpExpDesc_Trsatz
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_Trsatz", resourceCulture);
            }
        }

        public static string ImpExpDesc_TypeExportBalancesCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_TypeExportBalancesCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_TypeExportBanksCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_TypeExportBanksCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_TypeExportCustomersCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_TypeExportCustomersCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_TypeExportHistoryCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_TypeExportHistoryCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_TypeExportJobsCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_TypeExportJobsCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_TypeExportTransactionVolumesCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_TypeExportTransactionVolumesCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_TypeImportBanksCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_TypeImportBanksCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_TypeImportCustomersCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_TypeImportCustomersCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_TypeImportJobsCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_TypeImportJobsCaption", resourceCulture);
            }
        }

        public static string ImpExpDesc_TypeImportJobsQuickCaption
        {
            get
            {
                return ResourceManager.GetString("ImpExpDesc_TypeImportJobsQuickCaption", resourceCulture);
            }
        }

        public static string ImputedPaymentEntriesCaption
        {
            get
            {
                return ResourceManager.GetString("ImputedPaymentEntriesCaption", resourceCulture);
            }
        }

        public static string ImputedPaymentOrderEditorEditCaption
        {
            get
            {
                return ResourceManager.GetString("ImputedPaymentOrderEditorEditCaption", resourceCulture);
            }
        }

        public static string ImputedPaymentOrderEditorNewCaption
        {
            get
            {
                return ResourceManager.GetString("ImputedPaymentOrderEditorNewCaption", resourceCulture);
            }
        }

        public static string Inf_Info
        {
            get
            {
                return ResourceManager.GetString("Inf_Info", resourceCulture);
            }
        }

        public static string Inf_Print_Document_Title
        {
            get
            {
                return ResourceManager.GetString("Inf_Print_Document_Title", resourceCulture);
            }
        }

        public static string Info_Caption
        {
            get
            {
                return ResourceManager.GetString("Info_Caption", resourceCulture);
            }
        }

        public static string Ino_APass
        {
            get
            {
                return ResourceManager.GetString("Ino_APass", resourceCulture);
            }
        }

        public static string Ino_Ask
        {
            get
            {
                return ResourceManager.GetString("Ino_Ask", resourceCulture);
            }
        }

        public static string Ino_AUser
        {
            get
            {
                return ResourceManager.GetString("Ino_AUser", resourceCulture);
            }
        }

        public static string Ino_Auth
        {
            get
            {
                return ResourceManager.GetString("Ino_Auth", resourceCulture);
            }
        }

        public static string Ino_Cancel
        {
            get
            {
                return ResourceManager.GetString("Ino_Cancel", resourceCulture);
            }
        }

        public static string Ino_ConType
        {
            get
            {
                return ResourceManager.GetString("Ino_ConType", resourceCulture);
            }
        }

        public static string Ino_DFUE
        {
            get
            {
                return ResourceManager.GetString("Ino_DFUE", resourceCulture);
            }
        }

        public static string Ino_Dial
        {
            get
            {
                return ResourceManager.GetString("Ino_Dial", resourceCulture);
            }
        }

        public static string Ino_Msg
        {
            get
            {
                return ResourceManager.GetString("Ino_Msg", resourceCulture);
            }
        }

        public static string Ino_NoMsg
        {
            get
            {
                return ResourceManager.GetString("Ino_NoMsg", resourceCulture);
            }
        }

        public static string Ino_NoProxy
        {
            get
            {
                return ResourceManager.GetString("Ino_NoProxy", resourceCulture);
            }
        }

        public static string Ino_OK
        {
            get
            {
                return ResourceManager.GetString("Ino_OK", resourceCulture);
            }
        }

        public static string Ino_PAdr
        {
            get
            {
                return ResourceManager.GetString("Ino_PAdr", resourceCulture);
            }
        }

        public static string Ino_PPort
        {
            get
            {
                return ResourceManager.GetString("Ino_PPort", resourceCulture);
            }
        }

        public static string Ino_Proxy
        {
            get
            {
                return ResourceManager.GetString("Ino_Proxy", resourceCulture);
            }
        }

        public static string Ino_SAdr
        {
            get
            {
                return ResourceManager.GetString("Ino_SAdr", resourceCulture);
            }
        }

        public static string Ino_Socks5
        {
            get
            {
                return ResourceManager.GetString("Ino_Socks5", resourceCulture);
            }
        }

        public static string Ino_SPort
        {
            get
            {
                return ResourceManager.GetString("Ino_SPort", resourceCulture);
            }
        }

        public static string Ino_Titel
        {
            get
            {
                return ResourceManager.GetString("Ino_Titel", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_ACCOUNT_DESC
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_ACCOUNT_DESC", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_ACCOUNT_NR
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_ACCOUNT_NR", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_ACCOUNT_SHORT_DESC
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_ACCOUNT_SHORT_DESC", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_AMOUNT
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_AMOUNT", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BANKNAME
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BANKNAME", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BIC
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BIC", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BLZ
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BLZ", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BTN_ABBRECHEN
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BTN_ABBRECHEN", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BTN_AENDERN
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BTN_AENDERN", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BTN_BEENDEN
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BTN_BEENDEN", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BTN_LEEREN
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BTN_LEEREN", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BTN_LOESCHEN
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BTN_LOESCHEN", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BTN_MELDEDATEN
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BTN_MELDEDATEN", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BTN_NEW_PAYEE
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BTN_NEW_PAYEE", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BTN_OK
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BTN_OK", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BTN_SPEICHERN
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BTN_SPEICHERN", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_BTN_SUCHEN
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_BTN_SUCHEN", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CB_ITEM_00
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CB_ITEM_00", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CB_ITEM_02
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CB_ITEM_02", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CB_ITEM_04
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CB_ITEM_04", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CB_ITEM_06
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CB_ITEM_06", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CB_ITEM_07
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CB_ITEM_07", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CB_ITEM_09
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CB_ITEM_09", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CB_ITEM_10
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CB_ITEM_10", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CB_ITEM_11
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CB_ITEM_11", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CB_ITEM_12
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CB_ITEM_12", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CB_ITEM_91
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CB_ITEM_91", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CHARGE_ACCOUNT
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CHARGE_ACCOUNT", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_COURSE
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_COURSE", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CREDIT_INSTITUTION
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CREDIT_INSTITUTION", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CURRENCY
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CURRENCY", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CUSTOMER
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CUSTOMER", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_CUSTOMER_BANK_ACCOUNT
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_CUSTOMER_BANK_ACCOUNT", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_DUE_DATE
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_DUE_DATE", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_ID
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_ID", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_KEY
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_KEY", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_KEY_DESC
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_KEY_DESC", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_KEY_TEXT
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_KEY_TEXT", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_MELDEDATEN
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_MELDEDATEN", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_NAME_PHONE
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_NAME_PHONE", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_ORDERGROUP
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_ORDERGROUP", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_PAYEE
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_PAYEE", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_PAYEE_IBAN
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_PAYEE_IBAN", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_PAYMENT
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_PAYMENT", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_PURPOSE
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_PURPOSE", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_TARGET_COUNTRY
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_TARGET_COUNTRY", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_TITLE_1
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_TITLE_1", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_TITLE_2
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_TITLE_2", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_TITLE_3
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_TITLE_3", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_TITLE_4
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_TITLE_4", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_TTAuftraggeber
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_TTAuftraggeber", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_TURNUS
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_TURNUS", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_TYPE
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_TYPE", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_VALUE_IN_EUR
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_VALUE_IN_EUR", resourceCulture);
            }
        }

        public static string InternationalPaymentOrder_WKZ
        {
            get
            {
                return ResourceManager.GetString("InternationalPaymentOrder_WKZ", resourceCulture);
            }
        }

        public static string InternetOptions_Entry
        {
            get
            {
                return ResourceManager.GetString("InternetOptions_Entry", resourceCulture);
            }
        }

        public static string InternetOptions_Msg_Between
        {
            get
            {
                return ResourceManager.GetString("InternetOptions_Msg_Between", resourceCulture);
            }
        }

        public static string InternetOptions_Msg_Numeric
        {
            get
            {
                return ResourceManager.GetString("InternetOptions_Msg_Numeric", resourceCulture);
            }
        }

        public static string InternetOptions_Msg_Required
        {
            get
            {
                return ResourceManager.GetString("InternetOptions_Msg_Required", resourceCulture);
            }
        }

        public static string InternetOptions_Msg_Unknown
        {
            get
            {
                return ResourceManager.GetString("InternetOptions_Msg_Unknown", resourceCulture);
            }
        }

        public static string InternetOptions_Proxyadresse
        {
            get
            {
                return ResourceManager.GetString("InternetOptions_Proxyadresse", resourceCulture);
            }
        }
    }
}
