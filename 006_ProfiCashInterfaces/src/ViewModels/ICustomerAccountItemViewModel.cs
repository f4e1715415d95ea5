/*
 * Declares the cloneable, draggable item view model for one customer account, adding IDragableItem
 * beside IBaseItemViewModel<ICustomerAccount>. Alias, BLZ, KtoNr and IBAN are marked Required.
 */
using System;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Common.Attributes;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface ICustomerAccountItemViewModel : IBaseItemViewModel<ICustomerAccount>, ICloneable, IDragableItem
    {
		[Required]
		[MaxLength(70, 0)]
		String Alias { get; set; }

		/// <summary>
		/// An 8-digit value peaks at 99999999, well inside Int32, while the 10-digit KtoNr below
		/// needs Int64.
		/// </summary>
		[Required]
		[MaxLength(8, 0)]
		Nullable<Int32> BLZ { get; set; }

		[Required]
		[MaxLength(10, 0)]
		Nullable<Int64> KtoNr { get; set; }

		[MaxLength(2, 0)]
		Nullable<Int32> Nr { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> LS { get; set; }

		[MaxLength(35, 0)]
		String Bezeichng { get; set; }

		[Required]
		[MaxLength(35, 0)]
		String IBAN { get; set; }

		[MaxLength(2, 0)]
		String ISOLKZ { get; set; }

		[MaxLength(11, 0)]
		String Swift { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> IBAN_ok { get; set; }

    }
}
