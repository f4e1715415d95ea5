/*
 * Declares the cloneable currency item view model, where RegularExpression attributes add format
 * patterns beside the widths.
 */
using System;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Common.Attributes;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface ICurrencyItemViewModel : IBaseItemViewModel<ICurrency>, ICloneable
    {
		/// <summary>
		/// The pattern asks for exactly three uppercase letters, as in EUR.
		/// </summary>
		[Required]
		[MaxLength(3, 0)]
		[RegularExpression(@"[A-Z]{3,3}")]
		String WaehKz { get; set; }

		[MaxLength(35, 0)]
		[RegularExpression(@".{1,35}")]
		String WaehBez { get; set; }

		[Required]
		[MaxLength(1, 0)]
		[RegularExpression(@"[0-9]{1,1}")]
		Nullable<Int32> WaehNk { get; set; }

		/// <summary>
		/// The pattern expects one to ten digits, a comma, then exactly two digits, as in 1250,00.
		/// </summary>
		[MaxLength(17, 3)]
		[RegularExpression(@"[0-9]{1,10},[0-9]{2,2}")]
		Nullable<Decimal> WaehBet { get; set; }

		[MaxLength(8, 0)]
		Nullable<DateTime> WaehDat { get; set; }

    }
}
