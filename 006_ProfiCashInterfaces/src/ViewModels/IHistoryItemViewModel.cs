/*
 * Declares the contract for a view model that exposes one IHistory record as settable properties,
 * extending IBaseItemViewModel<IHistory>. Each stored field carries a MaxLength attribute from
 * ProfiCash.Common.Attributes with two arguments that differ per field; the second is 2 on every
 * Decimal property and 0 on all others. Value-type fields are declared Nullable, so any of them
 * can be left unset. The closing members, including the get-only Model, carry no attributes.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;
using System;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IHistoryItemViewModel : IBaseItemViewModel<IHistory>
    {
        /// <summary>
        /// LfdNr is the only member marked Required; every other stored field has just a MaxLength
        /// attribute.
        /// </summary>
        [Required()]
        [MaxLength(10, 0)]
        Nullable<Int64> LfdNr { get; set; }

        [MaxLength(35, 0)]
        String AAlias { get; set; }

        [MaxLength(8, 0)]
        Nullable<Int32> ABLZ { get; set; }

        [MaxLength(10, 0)]
        Nullable<Int64> AKtoNr { get; set; }

        [MaxLength(70, 0)]
        String EName { get; set; }

        [MaxLength(8, 0)]
        Nullable<Int32> EBLZ { get; set; }

        [MaxLength(10, 0)]
        Nullable<Int64> EKtoNr { get; set; }

        [MaxLength(35, 0)]
        String Zweck1 { get; set; }

        [MaxLength(35, 0)]
        String Zweck2 { get; set; }

        /// <summary>
        /// The pair 12, 2 recurs on Brutto, Skontoabs, Mwstabs and Netto, while Skontopro and
        /// Mwstpro use 4, 2 and Summe is one wider at 13, 2.
        /// </summary>
        [MaxLength(12, 2)]
        Nullable<Decimal> Betrag { get; set; }

        /// <summary>
        /// faellig, UmsBuDat and Dat_Mandat are the three DateTime properties, and each is tagged
        /// 8, 0 although its type is not a string.
        /// </summary>
        [MaxLength(8, 0)]
        Nullable<DateTime> faellig { get; set; }

        [MaxLength(5, 0)]
        String Turnus { get; set; }

        [MaxLength(3, 0)]
        Nullable<Int32> Gruppe { get; set; }

        [MaxLength(2, 0)]
        String TxtSchl { get; set; }

        [MaxLength(1, 0)]
        String Jahr { get; set; }

        [MaxLength(12, 2)]
        Nullable<Decimal> Brutto { get; set; }

        [MaxLength(4, 2)]
        Nullable<Decimal> Skontopro { get; set; }

        [MaxLength(12, 2)]
        Nullable<Decimal> Skontoabs { get; set; }

        [MaxLength(35, 0)]
        String Zweck3 { get; set; }

        [MaxLength(35, 0)]
        String Zweck4 { get; set; }

        /// <summary>
        /// Zweck1 to Zweck4 are tagged 35 while Zweck5 to Zweck14 are tagged 27, so code that moves
        /// text between these slots has to respect the smaller limit on the later ones.
        /// </summary>
        [MaxLength(27, 0)]
        String Zweck5 { get; set; }

        [MaxLength(27, 0)]
        String Zweck6 { get; set; }

        [MaxLength(27, 0)]
        String Zweck7 { get; set; }

        [MaxLength(27, 0)]
        String Zweck8 { get; set; }

        [MaxLength(27, 0)]
        String Zweck9 { get; set; }

        [MaxLength(27, 0)]
        String Zweck10 { get; set; }

        [MaxLength(27, 0)]
        String Zweck11 { get; set; }

        [MaxLength(27, 0)]
        String Zweck12 { get; set; }

        [MaxLength(27, 0)]
        String Zweck13 { get; set; }

        [MaxLength(27, 0)]
        String Zweck14 { get; set; }

        [MaxLength(35, 0)]
        String Absname { get; set; }

        [MaxLength(35, 0)]
        String Empname { get; set; }

        [MaxLength(4, 0)]
        Nullable<Int32> Jobnr { get; set; }

        [MaxLength(13, 2)]
        Nullable<Decimal> Summe { get; set; }

        [MaxLength(14, 0)]
        String BelegNr { get; set; }

        [MaxLength(8, 0)]
        Nullable<DateTime> UmsBuDat { get; set; }

        [MaxLength(4, 0)]
        Nullable<Int32> UmsZeit { get; set; }

        [MaxLength(10, 0)]
        Nullable<Int64> UmsLfdnr { get; set; }

        [MaxLength(5, 0)]
        Nullable<Int32> SplLfdnr { get; set; }

        [MaxLength(15, 0)]
        String Kategorie { get; set; }

        [MaxLength(15, 0)]
        String UKategorie { get; set; }

        [MaxLength(10, 0)]
        String Fibu { get; set; }

        [MaxLength(4, 2)]
        Nullable<Decimal> Mwstpro { get; set; }

        [MaxLength(12, 2)]
        Nullable<Decimal> Mwstabs { get; set; }

        [MaxLength(12, 2)]
        Nullable<Decimal> Netto { get; set; }

        [MaxLength(10, 0)]
        String EFibu { get; set; }

        [MaxLength(10, 0)]
        String AFibu { get; set; }

        [MaxLength(10, 0)]
        String StFibu { get; set; }

        [MaxLength(10, 0)]
        String SkFibu { get; set; }

        [MaxLength(10, 0)]
        Nullable<Int64> LfdNrIZV { get; set; }

        [MaxLength(3, 0)]
        String WKZ { get; set; }

        [MaxLength(35, 0)]
        String EIBAN { get; set; }

        [MaxLength(11, 0)]
        String ESwift { get; set; }

        /// <summary>
        /// bank_vw is the only Boolean property, yet it still carries MaxLength 1, 0, the same pair
        /// used on the string Jahr and on LS_Art.
        /// </summary>
        [MaxLength(1, 0)]
        Nullable<Boolean> bank_vw { get; set; }

        [MaxLength(35, 0)]
        String AIBAN { get; set; }

        [MaxLength(11, 0)]
        String ABIC { get; set; }

        [MaxLength(35, 0)]
        String Ref_Auftr { get; set; }

        [MaxLength(35, 0)]
        String Ref_Mandat { get; set; }

        [MaxLength(8, 0)]
        Nullable<DateTime> Dat_Mandat { get; set; }

        [MaxLength(1, 0)]
        Nullable<Int32> LS_Art { get; set; }

        [MaxLength(4, 0)]
        String VerwSchl { get; set; }

        [MaxLength(35, 0)]
        String abweichAG { get; set; }

        [MaxLength(35, 0)]
        String abweichKnd { get; set; }

        /// <summary>
        /// Model returns the underlying IHistory through a getter only, so this interface offers no
        /// way to replace the wrapped record.
        /// </summary>
        IHistory Model { get; }

        /// <summary>
        /// Typ, Wiederkehrend, Zweck and AuftrGruppe are get-only and carry no attributes, so they
        /// cannot be assigned through this interface.
        /// </summary>
        String Typ { get; }
        String Wiederkehrend { get; }
        String Zweck { get; }
        String AuftrGruppe { get; }
        /// <summary>
        /// PurpCodeText differs from the four members above it: it has a setter, but like them it
        /// has no MaxLength attribute.
        /// </summary>
        String PurpCodeText { get; set; }
    }
}
