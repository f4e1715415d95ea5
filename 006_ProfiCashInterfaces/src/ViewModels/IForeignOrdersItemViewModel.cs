/*
 * Describes one foreign order row as a flat set of grid binding properties, each tagged with
 * MaxLength, over an IForeignOrders model. Read-only helpers (Model, Zweck, Fees, FeesText,
 * IsSepa) sit beside the bindings and have getters only.
 */
using System;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	public interface IForeignOrdersItemViewModel : IBaseItemViewModel<IForeignOrders>
	{
		#region Binding Properties (for grid view)

		/// <summary>
		/// AufLfd is the only binding property marked Required; every other property may stay null
		/// or empty.
		/// </summary>
		[Required, MaxLength(10)] long? AufLfd { get; set; }
        [MaxLength(35)] string AufAbsId { get; set; }
        [MaxLength(35)] string AufEmpId { get; set; }
        [MaxLength(35)] string AufEmpSw { get; set; }
        [MaxLength(34)] string AufEmpKt { get; set; }
        [MaxLength(8)] DateTime? AufFaell { get; set; }
        [MaxLength(35)] string AufArt { get; set; }
        [MaxLength(30)] string AufZusa { get; set; }
        /// <summary>
        /// The two-argument MaxLength form appears only on decimal amounts and rates in this
        /// interface; AufKurs and AufKursEur use 6 as the second argument, and the others use 2.
        /// </summary>
        [MaxLength(16, 2)] decimal? AufBetr { get; set; }
        [MaxLength(16, 6)] decimal? AufKurs { get; set; }
        [MaxLength(16, 2)] decimal? AufGeb { get; set; }
        [MaxLength(16, 2)] decimal? AufNetto { get; set; }
        /// <summary>
        /// AufZweck1 to AufZweck4 each keep their own limit of 35, so the joined Zweck value has no
        /// length attribute of its own.
        /// </summary>
        [MaxLength(35)] string AufZweck1 { get; set; }
        [MaxLength(35)] string AufZweck2 { get; set; }
        [MaxLength(35)] string AufZweck3 { get; set; }
        [MaxLength(35)] string AufZweck4 { get; set; }
        [MaxLength(8)] DateTime? AufDatAus1 { get; set; }
        [MaxLength(16)] string AufAbsRef { get; set; }
        [MaxLength(5)] string AufTrCode { get; set; }
        [MaxLength(8)] DateTime? AufDatRec1 { get; set; }
        [MaxLength(16)] string AufEmpRef { get; set; }
        [MaxLength(8)] DateTime? AufDatAus2 { get; set; }
        [MaxLength(3)] string AufWkz { get; set; }
        /// <summary>
        /// MaxLength(1) is also put on bool? flags such as this one and AufAbr, so the attribute
        /// appears on every binding property whatever its type.
        /// </summary>
        [MaxLength(1)] bool? AufMeldkz { get; set; }
        [MaxLength(3)] string AufMeldAnz { get; set; }
        [MaxLength(1)] string AufNeu { get; set; }
        [MaxLength(35)] string AufGebZuL { get; set; }
        /// <summary>
        /// AufW1 to AufW4 are four nullable int slots of the same width.
        /// </summary>
        [MaxLength(2)] int? AufW1 { get; set; }
        [MaxLength(2)] int? AufW2 { get; set; }
        [MaxLength(2)] int? AufW3 { get; set; }
        [MaxLength(2)] int? AufW4 { get; set; }
        [MaxLength(25)] string AufWText { get; set; }
        [MaxLength(35)] string AufOrd1 { get; set; }
        [MaxLength(35)] string AufOrd2 { get; set; }
        [MaxLength(1)] int? AufLfdBan { get; set; }
        [MaxLength(1)] int? AufRW1 { get; set; }
        [MaxLength(3)] int? AufGrp { get; set; }
        [MaxLength(5)] string AufTurnus { get; set; }
        [MaxLength(8)] DateTime? AufEnde { get; set; }
        [MaxLength(8)] DateTime? AufLAusf { get; set; }
        [MaxLength(8)] DateTime? AufBegin { get; set; }
        [MaxLength(8)] DateTime? AufNFael { get; set; }
        [MaxLength(1)] bool? AufAbr { get; set; }
        [MaxLength(16, 2)] decimal? AufEurGeg { get; set; }
        [MaxLength(35)] string AufStell { get; set; }
        [MaxLength(12, 6)] decimal? AufKursEur { get; set; }
        [MaxLength(16, 2)] decimal? AufBetr95 { get; set; }
        [MaxLength(12, 2)] decimal? AufKurs95 { get; set; }
        [MaxLength(1)] string AufUPD { get; set; }
        [MaxLength(14)] string AufBelegNr { get; set; }
        [MaxLength(35)] string AufAbsIdGe { get; set; }
        [MaxLength(10)] long? AufKtoGeb { get; set; }
        [MaxLength(8)] int? AufBLZGeb { get; set; }
        [MaxLength(3)] string AufWKZGeb { get; set; }
        [MaxLength(2)] int? AufHBCIkz { get; set; }
        [MaxLength(3)] int? AufHBCIlkz { get; set; }
        /// <summary>
        /// Ref_Auftr, Ref_Mandat, Dat_Mandat and LS_Art drop the Auf prefix but are bound the same
        /// way.
        /// </summary>
        [MaxLength(35)] string Ref_Auftr { get; set; }
        [MaxLength(35)] string Ref_Mandat { get; set; }
        [MaxLength(8)] DateTime? Dat_Mandat { get; set; }
        [MaxLength(1)] int? LS_Art { get; set; }

        #endregion


        #region Non Binding Properties (Helper)

        /// <summary>
        /// Model is get-only and typed as IForeignOrders, the same type argument given to the base
        /// interface, so callers can reach the wrapped model without a cast.
        /// </summary>
        IForeignOrders Model { get; }

        // Dieser String repräsentiert das E/A/T-Symbol
        string Typ { get; set; }

        // Verwendungszweck als ein String (Concenation von AufZweck1 bis AufZweck4)
        string Zweck { get; }

        // Gebühren als ein String in der Form Betrag + " " + Currency
        string Fees { get; }

        // Gibt den Text der Gebühren zurück
        string FeesText { get; }

        /// <summary>
        /// IsSepa is read-only here; how it is decided is left to the implementing class.
        /// </summary>
        bool IsSepa { get; }


        // Nur zum Editieren der Abbuchungsaufträge verwendet
        string AufEmpName { get; set; }

        #endregion
	}
}
