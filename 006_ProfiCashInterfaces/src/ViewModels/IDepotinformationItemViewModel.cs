/*
 * Declares the editable row contract for one depot entry, tied to the IDepotinformation model
 * through IBaseItemViewModel and to saving through ISaveViewModel. Every settable member is
 * nullable and carries a length limit, and five are also marked Required: ALIAS, LFDNR, WPREFCODE,
 * WPREFART and STATUS. Three get-only, non-nullable decimals close the contract.
 */
using System;

using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IDepotinformationItemViewModel : IBaseItemViewModel<IDepotinformation>, ISaveViewModel
    {
        [Required]
        [MaxLength(35)]
        String ALIAS { get; set; }

        /// <summary>
        /// Declared long? rather than int? because a 10-place limit can exceed int: 9,999,999,999
        /// is larger than int.MaxValue, 2,147,483,647. Since the type is nullable, null can still
        /// be assigned, so only the Required marking asks for a value.
        /// </summary>
        [Required]
        [MaxLength(10)]
        long? LFDNR { get; set; }
        
        /// <summary>
        /// The second MaxLength argument on decimal members varies: 2 here and on STCKZINS_N,
        /// STCKZINS_P, WPWERT and KAUFSUMME, 3 on WPANZAHL and WPKURS, and 7 on DEVKURS and
        /// BASISPREIS.
        /// </summary>
        [MaxLength(15, 2)]
        decimal? GESAMTWERT { get; set; }
        
        [MaxLength(3)]
        String GESAMTWKZ { get; set; }
        
        [MaxLength(8)]
        DateTime? STICHTAG { get; set; }
        
        [MaxLength(35)]
        String WPNAME { get; set; }
        
        [Required]
        [MaxLength(30)]
        String WPREFCODE { get; set; }
        
        [Required]
        [MaxLength(1)]
        int? WPREFART { get; set; }
        
        [MaxLength(15, 3)]
        decimal? WPANZAHL { get; set; }
        
        [MaxLength(15, 3)]
        decimal? WPKURS { get; set; }
        
        [MaxLength(3)]
        String KURSWKZ { get; set; }
        
        [MaxLength(8)]
        DateTime? KURSDATUM { get; set; }
        
        [MaxLength(15, 2)]
        decimal? STCKZINS_N { get; set; }
        
        [MaxLength(3)]
        int? ZINSTAGE_N { get; set; }
        
        [MaxLength(3)]
        String ZINSWKZ_N { get; set; }
        
        [MaxLength(15, 2)]
        decimal? STCKZINS_P { get; set; }
        
        [MaxLength(3)]
        int? ZINSTAGE_P { get; set; }
        
        [MaxLength(3)]
        String ZINSWKZ_P { get; set; }
        
        [MaxLength(15, 7)]
        decimal? DEVKURS { get; set; }
        
        [MaxLength(15, 2)]
        decimal? WPWERT { get; set; }
        
        [MaxLength(3)]
        String WERTWKZ { get; set; }
        
        [MaxLength(36)]
        String CODEWORT { get; set; }
        
        [MaxLength(3)]
        String DEPOTWKZ { get; set; }
        
        [MaxLength(3)]
        int? WPART { get; set; }
        
        [MaxLength(1)]
        int? ABRECHART { get; set; }
        
        [MaxLength(2)]
        String LAGERLAND { get; set; }
        
        [MaxLength(2)]
        int? VERWAHRART { get; set; }
        
        [MaxLength(5)]
        int? BRANCHE { get; set; }
        
        [MaxLength(2)]
        String EMITLAND { get; set; }
        
        [MaxLength(8)]
        int? EMITKEY { get; set; }
        
        [MaxLength(8)]
        DateTime? SPERRE { get; set; }
        
        [MaxLength(111)]
        String SPERRTEXT { get; set; }
        
        [MaxLength(8)]
        DateTime? FAELLIG { get; set; }
        
        [MaxLength(4)]
        String SYMBOL { get; set; }
        
        [MaxLength(1)]
        String SCHLUESSEL { get; set; }
        
        [MaxLength(4)]
        String VERFALL { get; set; }
        
        [MaxLength(15, 7)]
        decimal? BASISPREIS { get; set; }
        
        [MaxLength(3)]
        String BASISWKZ { get; set; }
        
        [MaxLength(1)]
        int? BUCHVERS { get; set; }
        
        [MaxLength(8)]
        String UNIT { get; set; }
        
        [MaxLength(18)]
        String UNDERLYING { get; set; }
        
        /// <summary>
        /// A nullable bool with a limit of 1, so null, true and false can all be assigned.
        /// </summary>
        [MaxLength(1)]
        bool? KAUFKURS_J { get; set; }
        
        [MaxLength(15, 2)]
        decimal? KAUFSUMME { get; set; }
        
        [MaxLength(8)]
        DateTime? KAUFDATUM { get; set; }
        
        [MaxLength(27)]
        String KAT { get; set; }
        
        [MaxLength(27)]
        String UKAT { get; set; }
        
        [MaxLength(35)]
        String INFO { get; set; }
        
        [Required]
        [MaxLength(1)]
        int? STATUS { get; set; }

        /// <summary>
        /// These three are get-only and non-nullable, unlike the stored members, so an
        /// implementation must return a decimal in every case, even when other members are null.
        /// They carry no attributes, so no limits apply to them.
        /// </summary>
        decimal WP_PURCHASE_PRICE { get; }

        decimal WPCHANGE_IN_EUR { get; }

        decimal WPCHANGE_IN_PERCENT { get; }
        
    }
}
