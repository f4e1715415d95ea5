/*
 * Defines a fixed catalogue of transaction fields that assignment criteria can refer to, each with
 * a numeric Id, a display caption built from Captions resources, a value type and a maximum
 * length. The entries are public static readonly instances created once when the class is first
 * initialized. Values then collects them by reflection into one list, and FromId looks an entry up
 * in that list by its Id. Callers therefore share the same instances, and a field becomes
 * reachable through Values and FromId just by being declared here as a public static
 * TransactionField.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models.AssignmentCriteria;
using ProfiCash.Models.AssignmentCriteria;
using System;

namespace ProfiCash.Services.AssignmentCriteria
{
    /// <summary>
    /// Holds no instance state: every member is static, so the catalogue is shared across the
    /// process and built once during type initialization.
    /// </summary>
    public class TransactionFields
    {
        #region constants
        /// <summary>
        /// Each Id must stay distinct, because FromId returns the first entry in Values with a
        /// matching Id, and a duplicate that comes later in Values could never be looked up.
        /// Captions are evaluated once here, so the text is whatever the Captions resources return
        /// at type initialization. Entries marked OnlyMt940 or OnlyCamt get that suffix appended
        /// after a space, and a few such as NAME_2_NUR_CAMT also insert a literal 2 before it. To
        /// add a field, declare another public static TransactionField here; Values picks it up
        /// without further registration.
        /// </summary>
        public static readonly TransactionField
            BUCHUNGSTEXT = new TransactionField {
                Id = 42010, Caption = Captions.Ums_BuText, Type = TransactionFieldType.StringType, MaxLength = 125 },
            NAME = new TransactionField {
                Id = 42020, Caption = Captions.Ums_Name, Type = TransactionFieldType.StringType, MaxLength = 35 },
            ZUSATZ_MT940 = new TransactionField {
                Id = 42021, Caption = $"{Captions.Ums_Zusatz} {Captions.Assignment_Ums_OnlyMt940}", Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK1 = new TransactionField {
                Id = 42022, Caption = Captions.Ums_Zweck1, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK2 = new TransactionField {
                Id = 42023, Caption = Captions.Ums_Zweck2, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK3 = new TransactionField {
                Id = 42025, Caption = Captions.Ums_Zweck3, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK4 = new TransactionField {
                Id = 42026, Caption = Captions.Ums_Zweck4, Type = TransactionFieldType.StringType, MaxLength = 27 },
            BETRAG = new TransactionField {
                Id = 42005, Caption = Captions.Ums_Betrag, Type = TransactionFieldType.DecimalType, MaxLength = 10 },
            PLUS_MINUS = new TransactionField {
                Id = 42006, Caption = Captions.Ums_SH, Type = TransactionFieldType.StringType, MaxLength = 2 },
            REFERENZ = new TransactionField {
                Id = 42009, Caption = Captions.Ums_Ref, Type = TransactionFieldType.StringType, MaxLength = 35 },
			GLAUEBIGER_ID_NUR_CAMT = new TransactionField {
				Id = 42051, Caption = $"{Captions.Assignment_Ums_CredId} {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 35 },
			ENDE_ZU_ENDE_REFERENZ_NUR_CAMT = new TransactionField {
				Id = 42052, Caption = $"{Captions.Ums_Ref_E2E} {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 35 },
			MANDATSREFERENZ_NUR_CAMT = new TransactionField {
				Id = 42053, Caption = $"{Captions.Ums_Ref_Mandat} {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 35 },
			VERWENDUNGSSCHLÜSSEL_NUR_CAMT = new TransactionField {
				Id = 42054, Caption = $"{Captions.Ums_PurpCode} {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 4 },
			BUCHDATUM = new TransactionField {
                Id = 42001, Caption = Captions.Ums_BuDat, Type = TransactionFieldType.DateTimeType, MaxLength = 12 },
            VALUTENDATUM = new TransactionField {
                Id = 42002, Caption = Captions.Ums_ValDat, Type = TransactionFieldType.DateTimeType, MaxLength = 12 },
            WÄHRUNGSKENNZEICHEN = new TransactionField {
                Id = 42007, Caption = Captions.Ums_WKZ, Type = TransactionFieldType.StringType, MaxLength = 3 },
            BUCHUNGSSCHLÜSSEL = new TransactionField {
                Id = 42008, Caption = Captions.Ums_BuSchl, Type = TransactionFieldType.StringType, MaxLength = 4 },
            TEXTSCHLÜSSELEREGÄNZUNG = new TransactionField {
                Id = 42015, Caption = Captions.Ums_TSchlErg, Type = TransactionFieldType.StringType, MaxLength = 3 },
            PRIMANOTA = new TransactionField {
                Id = 42011, Caption = Captions.Ums_PriNota, Type = TransactionFieldType.StringType, MaxLength = 10 },
            GV_CODE = new TransactionField {
                Id = 42012, Caption = Captions.Ums_GVCode, Type = TransactionFieldType.StringType, MaxLength = 10 },
            BLZ_BIC_AG = new TransactionField {
                Id = 42013, Caption = Captions.Assignment_Ums_ABlzBic, Type = TransactionFieldType.StringType, MaxLength = 12 },
            KTO_IBAN_AG = new TransactionField {
                Id = 42014, Caption = Captions.Assignment_Ums_AktoIban, Type = TransactionFieldType.StringType, MaxLength = 35 },
            BANKREFERENZ = new TransactionField {
                Id = 42019, Caption = Captions.Ums_BnkRef, Type = TransactionFieldType.StringType, MaxLength = 35 },
            ZWECK5 = new TransactionField {
                Id = 42027, Caption = Captions.Ums_Zweck5, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK6 = new TransactionField {
                Id = 42028, Caption = Captions.Ums_Zweck6, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK7 = new TransactionField {
                Id = 42029, Caption = Captions.Ums_Zweck7, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK8 = new TransactionField {
                Id = 42030, Caption = Captions.Ums_Zweck8, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK9 = new TransactionField {
                Id = 42031, Caption = Captions.Ums_Zweck9, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK10 = new TransactionField {
                Id = 42032, Caption = Captions.Ums_Zweck10, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK11 = new TransactionField {
                Id = 42033, Caption = Captions.Ums_Zweck11, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK12 = new TransactionField {
                Id = 42034, Caption = Captions.Ums_Zweck12, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK13 = new TransactionField {
                Id = 42035, Caption = Captions.Ums_Zweck13, Type = TransactionFieldType.StringType, MaxLength = 27 },
            ZWECK14 = new TransactionField {
                Id = 42036, Caption = Captions.Ums_Zweck14, Type = TransactionFieldType.StringType, MaxLength = 27 },
			GRUNDBUCHNUMMER_NUR_MT940 = new TransactionField {
                Id = 42016, Caption = $"{Captions.Ums_GrBuNr} {Captions.Assignment_Ums_OnlyMt940}", Type = TransactionFieldType.StringType, MaxLength = 10 },
            ANZAHL_POSTEN = new TransactionField {
                Id = 42017, Caption = Captions.Ums_AnzPos, Type = TransactionFieldType.StringType, MaxLength = 5 },
            BTX_TAN_NUR_MT940 = new TransactionField {
                Id = 42018, Caption = $"{Captions.Ums_BtxTAN} {Captions.Assignment_Ums_OnlyMt940}", Type = TransactionFieldType.StringType, MaxLength = 12 },
            AUSZUG_BLATT = new TransactionField {
                Id = 42039, Caption = Captions.Ums_Feld_28, Type = TransactionFieldType.StringType, MaxLength = 15 },
			ABW_NAME_NUR_CAMT = new TransactionField {
				Id = 42047, Caption = $"{Captions.Ums_U_Name} {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 35 },
			NAME_2_NUR_CAMT = new TransactionField {
				Id = 42048, Caption = $"{Captions.Ums_Name_2} 2 {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 35 },
			ABW_NAME_2_NUR_CAMT = new TransactionField {
				Id = 42049, Caption = $"{Captions.Ums_U_Name_2} 2 {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 35 },
			IBAN_2_NUR_CAMT = new TransactionField {
				Id = 42050, Caption = $"{Captions.Ums_IBAN_2} 2 {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 35 },
			SCHECKNUMMER_NUR_CAMT = new TransactionField {
				Id = 42055, Caption = $"{Captions.Ums_ScheckNr} {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 35 },
			RUECKGABECODE_NUR_CAMT = new TransactionField {
				Id = 42056, Caption = $"{Captions.Ums_RetCode} {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 4 },
			RUECKGABEGRUND_NUR_CAMT = new TransactionField {
				Id = 42057, Caption = $"{Captions.Ums_RetInfo} {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 105 },
			CAMT54_REFERENZ_NUR_CAMT = new TransactionField {
				Id = 42058, Caption = $"{Captions.Ums_Ref_C54} {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 35 },
			SAMMLER_ID_NUR_CAMT = new TransactionField {
				Id = 42059, Caption = $"{Captions.Ums_PayInf_ID} {Captions.Assignment_Ums_OnlyCamt}", Type = TransactionFieldType.StringType, MaxLength = 35 },
			BELIEBIGES_FELD = new TransactionField {
                Id = 99999, Caption = Captions.Assignment_Ums_Beliebig, Type = TransactionFieldType.StringType, MaxLength = 27 };

        #endregion

        /// <summary>
        /// Gathers every public static field whose declared type is exactly TransactionField and
        /// reads its value with GetValue(null), which works because the fields are static. Values
        /// is itself a List, so the type filter leaves it out. This initializer must stay below the
        /// field declarations: static field initializers run in textual order, so placed above them
        /// it would read the fields before they are assigned and collect nulls. The list is built
        /// only once. Because it is a public List, anything callers add to it or remove from it
        /// also changes what FromId finds.
        /// </summary>
        public static readonly List<TransactionField> Values = typeof(TransactionFields)
            .GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.FieldType == typeof(TransactionField))
            .Select(f => (TransactionField) f.GetValue(null))
            .ToList();

        /// <summary>
        /// Maps a stored numeric Id back to its shared TransactionField instance by a linear scan
        /// of Values. For example, FromId(42005) returns BETRAG and FromId(99999) returns
        /// BELIEBIGES_FELD, while an Id not declared above, such as 42003, throws.
        /// </summary>
        public static TransactionField FromId(int id)
        {
            // List.Find returns the first element that matches the predicate, or null when none
            // matches, which the check below relies on.
            var result = Values.Find(c => c.Id == id);
            if (result == null)
            {
                // An unknown Id is treated as a caller error rather than being mapped to a
                // fallback entry such as BELIEBIGES_FELD. The German message includes the rejected
                // Id so the failing value can be traced.
                throw new ArgumentException(string.Format("Umsatzfeld mit der ID '{0}' nichr bekannt", id));
            }
            return result;
        }
    }
}
