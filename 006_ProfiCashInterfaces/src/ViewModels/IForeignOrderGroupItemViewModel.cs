/*
 * Declares the editor binding properties for one foreign order group item, which wraps an
 * IForeignOrderGroup through IBaseItemViewModel; each property carries validation attributes for
 * the editor to check.
 */
using System;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	public interface IForeignOrderGroupItemViewModel : IBaseItemViewModel<IForeignOrderGroup>
	{
		#region Binding Properties (for editor)

		/// <summary>
		/// Nr is the only Required field here; the nullable value types let every field hold no
		/// value until it is entered.
		/// </summary>
		[Required, MaxLength(3)] int? Nr { get; set; }
		[MaxLength(27)] string Name { get; set; }
		[MaxLength(35)] string Zweck1 { get; set; }
		[MaxLength(35)] string Zweck2 { get; set; }
		[MaxLength(12, 2)] decimal? Betrag { get; set; }
		[MaxLength(8)] DateTime? Beginn { get; set; }
		[MaxLength(8)] DateTime? Ende { get; set; }
		[MaxLength(5)] string Turnus { get; set; }
		[MaxLength(35)] string Art { get; set; }
		[MaxLength(35)] string Gebzul { get; set; }
		[MaxLength(2)] int? W1 { get; set; }
		[MaxLength(14)] string BelegNr { get; set; }

        #endregion
    }
}
