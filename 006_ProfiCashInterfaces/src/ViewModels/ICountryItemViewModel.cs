/*
 * Declares the cloneable item view model for one country record over IBaseItemViewModel<ICountry>.
 * LanCode is its only Required property, and every property carries a MaxLength width.
 */
using System;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Common.Attributes;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface ICountryItemViewModel : IBaseItemViewModel<ICountry>, ICloneable
    {
		[Required]
		[MaxLength(3, 0)]
		Nullable<Int32> LanCode { get; set; }

		[MaxLength(35, 0)]
		String LanBez { get; set; }

		[MaxLength(7, 0)]
		String LanKurzBez { get; set; }

		/// <summary>
		/// LanWae1 to LanWae3 take three characters each, the same width as WaehKz in the currency
		/// item view model.
		/// </summary>
		[MaxLength(3, 0)]
		String LanWae1 { get; set; }

		[MaxLength(3, 0)]
		String LanWae2 { get; set; }

		[MaxLength(3, 0)]
		String LanWae3 { get; set; }

		[MaxLength(35, 0)]
		String LanLeit { get; set; }

		[MaxLength(2, 0)]
		String LanIso { get; set; }

		[MaxLength(3, 0)]
		Nullable<Int32> Lan3611 { get; set; }

		[MaxLength(200, 0)]
		String LanZus { get; set; }

		[MaxLength(8, 0)]
		Nullable<DateTime> LanDat { get; set; }

    }
}
