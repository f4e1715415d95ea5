/*
 * Declares the editable fields of a balance item. Validation attributes give required flags and
 * maximum lengths, and the amount fields pass a second argument to MaxLength.
 */
using System;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	/// <summary>
	/// Interface for the BalanceItemViewModel.
	/// </summary>
	public interface IBalanceItemViewModel : IBaseItemViewModel<IBalance>, IViewModelItemBase<IBalance>
	{
        #region Properties

        /// <summary>
        /// Alias, Sort and Datum are the only members here marked Required.
        /// </summary>
        [Required]
        [MaxLength(35)]
        string Alias { get; set; }

        /// <summary>
        /// Gets or sets the Sort property of the IBalanceItemViewModel.
        /// </summary>
        [Required]
        [MaxLength(1)]
        string Sort { get; set; }

        [MaxLength(5)]
        int? AuszugsNr { get; set; }

        /// <summary>
        /// Datum is nullable even though it is marked Required.
        /// </summary>
        [Required]
        [MaxLength(8)]
        DateTime? Datum { get; set; }

        /// <summary>
        /// SumHaben, SumSoll, StartSld and EndSld all use MaxLength(12, 2).
        /// </summary>
        [MaxLength(12, 2)]
        decimal? SumHaben { get; set; }

        [MaxLength(12, 2)]
        decimal? SumSoll { get; set; }

        [MaxLength(12, 2)]
        decimal? StartSld { get; set; }

        /// <summary>
        /// StartSH and EndSH are strings of at most two characters, each following the amount it
        /// belongs with.
        /// </summary>
        [MaxLength(2)]
        string StartSH { get; set; }

        [MaxLength(12, 2)]
        decimal? EndSld { get; set; }

        [MaxLength(2)]
        string EndSH { get; set; }

        [MaxLength(1)]
        int? Typ { get; set; }

        [MaxLength(3)]
        string WKZ { get; set; }

        [MaxLength(8)]
        int? BLZ { get; set; }

        [MaxLength(10)]
        long? KontoNr { get; set; }

        #endregion
    }
}
