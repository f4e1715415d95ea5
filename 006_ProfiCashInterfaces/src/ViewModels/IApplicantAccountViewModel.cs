using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Interfaces.ViewModels
{
	/// <summary>
	/// Interface for the ApplicantAccountViewModel.
	/// </summary>
	public interface IApplicantAccountViewModel : IDragableItem
	{
		/// <summary>
		/// The account model wrapped by this draggable item.
		/// </summary>
		IApplicantAccount ApplicantAccount { get; set; }
	}
}
