/*
 * Declares the editable fields of a bank item, with BLZ as the only required field.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	/// <summary>
	/// Represents the view model for a bank item.
	/// </summary>
	public interface IBankItemViewModel : IBaseItemViewModel<IBank>, IViewModelItemBase<IBank>
	{
        #region Properties

        [Required]
        [MaxLength(8)]
        int? BLZ { get; set; }

        [MaxLength(30)]
        string Name { get; set; }

        [MaxLength(30)]
        string Ort { get; set; }

        [MaxLength(2)]
        string PZV { get; set; }

        /// <summary>
        /// The limit of 11 matches BIC on the applicant account item view model.
        /// </summary>
        [MaxLength(11)]
        string BIC { get; set; }

        /// <summary>
        /// SBLZ has no setter and no validation attributes, unlike every other member here.
        /// </summary>
        string SBLZ { get; }

        #endregion
    }
}
