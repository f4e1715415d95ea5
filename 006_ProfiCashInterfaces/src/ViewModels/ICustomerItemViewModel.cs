/*
 * Declares the cloneable item view model for one customer over IBaseItemViewModel<ICustomer>.
 * Alias is its only Required property, and every property except GroupNrAndName carries a
 * MaxLength width.
 */
using System;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Common.Attributes;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface ICustomerItemViewModel : IBaseItemViewModel<ICustomer>, ICloneable
    {
        /// <summary>
        /// GroupNrAndName is read-only and has no attributes, so it is not edited through this
        /// interface like the properties below.
        /// </summary>
        string GroupNrAndName { get; }

		[Required]
		[MaxLength(70, 0)]
		String Alias { get; set; }

		[MaxLength(70, 0)]
		String Name { get; set; }

		[MaxLength(35, 0)]
		String Zusatz { get; set; }

		[MaxLength(35, 0)]
		String Addr1 { get; set; }

		[MaxLength(35, 0)]
		String Addr2 { get; set; }

		[MaxLength(27, 0)]
		String Kndnr { get; set; }

		[MaxLength(10, 0)]
		String Fibu { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> StKnd { get; set; }

		[MaxLength(1, 0)]
		Nullable<Boolean> LS { get; set; }

		/// <summary>
		/// Skonto is the only decimal here and the only property whose second MaxLength argument is
		/// nonzero.
		/// </summary>
		[MaxLength(4, 2)]
		Nullable<Decimal> Skonto { get; set; }

		/// <summary>
		/// Zweck to Zweck4 give four separate lines of up to 35 characters each.
		/// </summary>
		[MaxLength(35, 0)]
		String Zweck { get; set; }

		[MaxLength(35, 0)]
		String Zweck2 { get; set; }

		[MaxLength(35, 0)]
		String Zweck3 { get; set; }

		[MaxLength(35, 0)]
		String Zweck4 { get; set; }

		[MaxLength(3, 0)]
		Nullable<Int32> Gruppe { get; set; }

		[MaxLength(15, 0)]
		String Kategorie { get; set; }

		[MaxLength(15, 0)]
		String UKategorie { get; set; }

		[MaxLength(2, 0)]
		Nullable<Int32> ZahlgsZiel { get; set; }

		[MaxLength(35, 0)]
		String Referenz { get; set; }

		[MaxLength(70, 0)]
		String Anschrift { get; set; }
    }
}
