/*
 * Item contract for one IForeignHistory record, saveable through ISaveViewModel. Its settable
 * members are nullable and carry length limits, and HisLfd is the only one marked Required. After
 * them come get-only members: Model, eight strings and the bool IsSepa. Callers cannot assign any
 * of these through this interface.
 */
using System;

using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IForeignHistoryItemViewModel : IBaseItemViewModel<IForeignHistory>, ISaveViewModel
    {
        /// <summary>
        /// Declared long? because a limit of 10 places can exceed int: 9,999,999,999 is larger than
        /// int.MaxValue, 2,147,483,647. HisAuflfd and HisKtoGeb use long? for the same width.
        /// </summary>
        [Required]
        [MaxLength(10)]
        long? HisLfd { get; set; }
        
        [MaxLength(35)]
        String HisAbsId { get; set; }

        [MaxLength(35)]
        String HisAbsNa { get; set; }

        [MaxLength(3)]
        String HisAbsLk { get; set; }

        [MaxLength(35)]
        String HisAbsSw { get; set; }

        [MaxLength(30)]
        String HisAbsKt { get; set; }

        [MaxLength(3)]
        String HisAbsB1 { get; set; }

        [MaxLength(3)]
        String HisAbsB2 { get; set; }

        [MaxLength(35)]
        String HisAbsB3 { get; set; }

        /// <summary>
        /// A single-place member stored as a string, unlike int? members such as HisLfdBan that
        /// have the same limit of 1.
        /// </summary>
        [MaxLength(1)]
        String HisOption { get; set; }

        [MaxLength(35)]
        String HisEmpId { get; set; }

        [MaxLength(35)]
        String HisEmpNa { get; set; }

        [MaxLength(3)]
        String HisEmpLk { get; set; }

        [MaxLength(35)]
        String HisEmpSw { get; set; }

        [MaxLength(30)]
        String HisEmpKt { get; set; }

        [MaxLength(3)]
        String HisEmpB1 { get; set; }

        [MaxLength(3)]
        String HisEmpB2 { get; set; }

        [MaxLength(35)]
        String HisEmpB3 { get; set; }

        /// <summary>
        /// Date members, from HisFaell through Dat_Mandat, take MaxLength(8) even though DateTime?
        /// has no length of its own.
        /// </summary>
        [MaxLength(8)]
        DateTime? HisFaell { get; set; }

        [MaxLength(35)]
        String HisArt { get; set; }
        
        [MaxLength(30)]
        String HisZusa { get; set; }

        /// <summary>
        /// The second MaxLength argument varies: 2 here and on HisGeb, HisNetto, HisEurGeg,
        /// HisBetr95 and HisKurs95, 3 on HisKurs, and 6 on HisKursEur. HisKursEur and HisKurs95
        /// also use 12 rather than 16 as the first argument.
        /// </summary>
        [MaxLength(16, 2)]
        decimal? HisBetr { get; set; }

        [MaxLength(16, 3)]
        decimal? HisKurs { get; set; }

        [MaxLength(16, 2)]
        decimal? HisGeb { get; set; }

        [MaxLength(16, 2)]
        decimal? HisNetto { get; set; }

        [MaxLength(35)]
        String HisZweck1 { get; set; }

        [MaxLength(35)]
        String HisZweck2 { get; set; }

        [MaxLength(35)]
        String HisZweck3 { get; set; }

        [MaxLength(35)]
        String HisZweck4 { get; set; }

        [MaxLength(8)]
        DateTime? HisDatAus1 { get; set; }

        [MaxLength(16)]
        String HisAbsRef { get; set; }

        [MaxLength(5)]
        String HisTrCode { get; set; }

        [MaxLength(8)]
        DateTime? HisDatRec1 { get; set; }

        [MaxLength(16)]
        String HisEmpRef { get; set; }

        [MaxLength(8)]
        DateTime? HisDatAus2 { get; set; }

        [MaxLength(3)]
        String HisWkz { get; set; }

        /// <summary>
        /// A nullable bool with a limit of 1, like HisAbr and HisRW1, so null can be assigned as
        /// well as true and false.
        /// </summary>
        [MaxLength(1)]
        bool? HisMeldkz { get; set; }

        [MaxLength(3)]
        String HisMeldAnz { get; set; }

        [MaxLength(1)]
        String HisNeu { get; set; }

        [MaxLength(35)]
        String HisGebZuL { get; set; }

        [MaxLength(4)]
        int? HisJobnr { get; set; }

        [MaxLength(2)]
        int? HisW1 { get; set; }

        [MaxLength(2)]
        int? HisW2 { get; set; }

        [MaxLength(2)]
        int? HisW3 { get; set; }

        [MaxLength(2)]
        int? HisW4 { get; set; }

        [MaxLength(25)]
        String HisWText { get; set; }

        [MaxLength(35)]
        String HisOrd1 { get; set; }

        [MaxLength(35)]
        String HisOrd2 { get; set; }

        [MaxLength(1)]
        int? HisLfdBan { get; set; }

        [MaxLength(3)]
        int? HisGrp { get; set; }

        [MaxLength(5)]
        String HisTurnus { get; set; }

        [MaxLength(8)]
        DateTime? HisEnde { get; set; }

        [MaxLength(8)]
        DateTime? HisLAusf { get; set; }

        [MaxLength(8)]
        DateTime? HisBegin { get; set; }

        [MaxLength(1)]
        bool? HisAbr { get; set; }

        [MaxLength(16, 2)]
        decimal? HisEurGeg { get; set; }

        [MaxLength(35)]
        String HisStell { get; set; }

        [MaxLength(12, 6)]
        decimal? HisKursEur { get; set; }

        [MaxLength(16, 2)]
        decimal? HisBetr95 { get; set; }

        [MaxLength(12, 2)]
        decimal? HisKurs95 { get; set; }

        [MaxLength(1)]
        bool? HisRW1 { get; set; }

        [MaxLength(10)]
        long? HisAuflfd { get; set; }

        [MaxLength(14)]
        String HisBelegNr { get; set; }

        [MaxLength(35)]
        String HisAbsIdGe { get; set; }

        [MaxLength(10)]
        long? HisKtoGeb { get; set; }

        /// <summary>
        /// An int? is enough here because 8 places top out at 99,999,999, far below int.MaxValue,
        /// while the 10-place members need long.
        /// </summary>
        [MaxLength(8)]
        int? HisBLZGeb { get; set; }

        [MaxLength(3)]
        String HisWKZGeb { get; set; }

        [MaxLength(2)]
        int? HisHBCIkz { get; set; }

        [MaxLength(3)]
        int? HisHBCIlkz { get; set; }

        [MaxLength(35)]
        String Ref_Auftr { get; set; }

        [MaxLength(35)]
        String Ref_Mandat { get; set; }

        [MaxLength(8)]
        DateTime? Dat_Mandat { get; set; }

        [MaxLength(1)]
        int? LS_Art { get; set; }

        /// <summary>
        /// Get-only, so the model instance cannot be replaced through this interface.
        /// </summary>
        IForeignHistory Model { get; }
        string Typ { get; }
        string Zweck { get; }
        string Fees { get; }
        string FeesText { get; }
        /// <summary>
        /// Unlike the settable bools above, IsSepa is non-nullable, so it always yields true or
        /// false.
        /// </summary>
        bool IsSepa { get; }
        string W1Text { get; }
        string W2Text { get; }
        string W3Text { get; }
        string W4Text { get; }

    }
}
