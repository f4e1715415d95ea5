using System.Collections.Generic;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	/// <summary>
	/// Interface for the view model of the ApplicantAccount main view.
	/// </summary>
	public interface IApplicantAccountMainViewModel : IDockingViewModel, IDragable, ILoadDataViewModel
	{
		/// <summary>
		/// An ObservableRangeCollection, so it can be updated in bulk; the getter only, since
		/// callers change its contents rather than replace it.
		/// </summary>
		ObservableRangeCollection<IApplicantAccountViewModel> ApplicantAccounts { get; }
		/// <summary>
		/// Column metadata for the account grid.
		/// </summary>
		IEnumerable<IColumnInfo> Columns { get; }
	}
}
