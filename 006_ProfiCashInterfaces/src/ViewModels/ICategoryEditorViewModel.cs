using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	/// <summary>
	/// Interface for the CategoryEditorViewModel.
	/// This view-model is used to edit the categories.
	/// </summary>
	public interface ICategoryEditorViewModel : IBaseEditorViewModel<ICategoryItemViewModel, ICategory>
	{
		/// <summary>
		/// An empty t is the default, so callers may call this with no argument.
		/// </summary>
		void InitFromModel(string t = "");
    }
}
