/*
 * Declares an editor view model that exposes assignment criteria items as observable collections,
 * with one single selection and one multi-selection.
 */
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.ViewModels.AssignmentCriteria;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Represents the view model for the assignment criteria editor.
    /// </summary>
    public interface IAssignmentCriteriaEditorViewModel : IDockingViewModel, ILoadDataViewModel
	{
        void Init();
        ObservableRangeCollection<IAssignmentCriteriaItemViewModel> ItemViewModels { get; }
		/// <summary>
		/// Settable, unlike the two collections, which expose only getters.
		/// </summary>
		IAssignmentCriteriaItemViewModel SelectedItemViewModel { get; set; }
		ObservableRangeCollection<IAssignmentCriteriaItemViewModel> SelectedItemViewModels { get; }
	}
}
