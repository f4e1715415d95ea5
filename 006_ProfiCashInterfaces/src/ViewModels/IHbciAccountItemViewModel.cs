/*
 * Editor bindings for an HBCI account item over IHbciAccount; KTOID and USER are required.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	public interface IHbciAccountItemViewModel : IBaseItemViewModel<IHbciAccount>
	{
        #region Binding Properties (for editor)

		[Required, MaxLength(35)] string KTOID { get; set; }
		/// <summary>
		/// USER and HBCIID use the same limits, 20 and 18, as in IHbciUserItemViewModel.
		/// </summary>
		[Required, MaxLength(20)] string USER { get; set; }
		[MaxLength(18)] string HBCIID { get; set; }

        #endregion

	}
}
