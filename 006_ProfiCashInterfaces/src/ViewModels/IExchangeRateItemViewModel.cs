/*
 * Item contract for one IExchangeRate row, saveable through ISaveViewModel, in which KurFremd is
 * the only Required member.
 */
using System;

using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IExchangeRateItemViewModel : IBaseItemViewModel<IExchangeRate>, ISaveViewModel
    {
        /// <summary>
        /// A get-only nullable decimal that sits beside KurEur, which is stored as a string of at
        /// most 12.
        /// </summary>
        decimal? KurEurAsDecimal { get; }
        [Required]
        [MaxLength(3)]
        String KurFremd { get; set; }

        [MaxLength(3)]
        String KurLand { get; set; }

        [MaxLength(10, 6)]
        decimal? KurKurs { get; set; }

        [MaxLength(8)]
        DateTime? KurDatum { get; set; }

        [MaxLength(12)]
        String KurEur { get; set; }

    }
}
