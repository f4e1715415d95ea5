/*
 * Item view model over one IPaymentOrder that exposes its stored fields one by one as properties,
 * plus a few read-only display strings. The column properties carry Required and MaxLength
 * attributes from ProfiCash.Common.Attributes, so validation takes its limits from those
 * attributes and not from the property types. Most value types are nullable, so an unset column
 * stays distinct from zero or false.
 */
using System;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.PaymentOrder
{
    public interface IPaymentOrderItemViewModel : IBaseItemViewModel<IPaymentOrder>
    {
        #region Standardfelder - wie Excel (Kopie vom Backend)

        /// <summary>
        /// LfdNr is the only property in this interface marked Required.
        /// </summary>
        [Required]
        [MaxLength(10)]
        Int64? LfdNr { get; set; }

        [MaxLength(35)]
        String AAlias { get; set; }

        /// <summary>
        /// ABLZ and EBLZ are Int32? with MaxLength(8), and the account numbers are Int64? with
        /// MaxLength(10); the attribute's own code decides how a number is measured against these
        /// limits.
        /// </summary>
        [MaxLength(8)]
        Int32? ABLZ { get; set; }

        [MaxLength(10)]
        Int64? AKtoNr { get; set; }

        [MaxLength(70)]
        String EAlias { get; set; }

        [MaxLength(8)]
        Int32? EBLZ { get; set; }

        [MaxLength(10)]
        Int64? EKtoNr { get; set; }

        [MaxLength(35)]
        String EIBAN { get; set; }

        [MaxLength(3)]
        String WKZ { get; set; }

        /// <summary>
        /// Decimal amounts take a two-argument MaxLength, such as (12,2) here and (4,2) on
        /// Skontopro and Mwstpro, and the attribute's code reads the second number as a separate
        /// limit.
        /// </summary>
        [MaxLength(12,2)]
        Decimal? Betrag { get; set; }

        [MaxLength(8)]
        DateTime? faellig { get; set; }

        [MaxLength(8)]
        DateTime? Beginn { get; set; }

        [MaxLength(8)]
        DateTime? Ende { get; set; }

        [MaxLength(5)]
        String Turnus { get; set; }

        [MaxLength(3)]
        Int32? Gruppe { get; set; }

        [MaxLength(2)]
        String TxtSchl { get; set; }

        [MaxLength(1)]
        String Jahr { get; set; }

        [MaxLength(12,2)]
        Decimal? Brutto { get; set; }

        [MaxLength(4,2)]
        Decimal? Skontopro { get; set; }

        [MaxLength(12,2)]
        Decimal? Skontoabs { get; set; }

        [MaxLength(35)]
        String Zweck1 { get; set; }

        [MaxLength(35)]
        String Zweck2 { get; set; }

        [MaxLength(35)]
        String Zweck3 { get; set; }

        [MaxLength(35)]
        String Zweck4 { get; set; }

        /// <summary>
        /// From Zweck5 through Zweck14 the limit drops from 35 to 27, so a value that is valid for
        /// Zweck1 can be too long here.
        /// </summary>
        [MaxLength(27)]
        String Zweck5 { get; set; }

        [MaxLength(27)]
        String Zweck6 { get; set; }

        [MaxLength(27)]
        String Zweck7 { get; set; }

        [MaxLength(27)]
        String Zweck8 { get; set; }

        [MaxLength(27)]
        String Zweck9 { get; set; }

        [MaxLength(27)]
        String Zweck10 { get; set; }

        [MaxLength(27)]
        String Zweck11 { get; set; }

        [MaxLength(27)]
        String Zweck12 { get; set; }

        [MaxLength(27)]
        String Zweck13 { get; set; }

        [MaxLength(27)]
        String Zweck14 { get; set; }

        [MaxLength(35)]
        String Absname { get; set; }

        [MaxLength(35)]
        String Empname { get; set; }

        [MaxLength(35)]
        String Absname_1 { get; set; }

        [MaxLength(35)]
        String Empname_1 { get; set; }

        [MaxLength(14)]
        String BelegNr { get; set; }

        [MaxLength(15)]
        String Kategorie { get; set; }

        [MaxLength(15)]
        String UKategorie { get; set; }

        [MaxLength(10)]
        String Fibu { get; set; }

        [MaxLength(4,2)]
        Decimal? Mwstpro { get; set; }

        [MaxLength(12,2)]
        Decimal? Mwstabs { get; set; }

        [MaxLength(1)]
        Boolean? bank_vw { get; set; }

        [MaxLength(35)]
        String Ref_Auftr { get; set; }

        [MaxLength(35)]
        String Ref_Mandat { get; set; }

        [MaxLength(8)]
        DateTime? Dat_Mandat { get; set; }

        [MaxLength(1)]
        Int32? LS_Art { get; set; }

        [MaxLength(4)]
        String PurpCode { get; set; }

        [MaxLength(35)]
        String abweichAG { get; set; }

        [MaxLength(35)]
        String abweichKnd { get; set; }

        [MaxLength(1)]
        String XXX { get; set; }

        /// <summary>
        /// DueDate is a non-nullable DateTime without attributes, placed beside the nullable
        /// faellig, so it cannot hold a missing date the way faellig can.
        /// </summary>
        DateTime DueDate { get; set; }

        #endregion


        /// <summary>
        /// Model and the strings below have only getters, so the implementation supplies them and a
        /// bound view cannot write to them.
        /// </summary>
        IPaymentOrder Model { get; }
        String Name { get; }
        String Zusatz { get; }
        String AuftrGruppe { get; }
        String Wiederkehrend { get; }
        String Typ { get; }
        String Zweck { get; }

        //GetPurposeCodeText kann abhängig von einem Attribut oder einer Proxyklasse eine Übersetzung laden
        String PurpCodeText { get; set; }
    }
}
