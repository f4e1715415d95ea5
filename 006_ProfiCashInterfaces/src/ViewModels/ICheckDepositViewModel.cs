using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Represents the view model for the check deposit functionality.
    /// </summary>
    public interface ICheckDepositViewModel : IDockingViewModel
	{
        /// <summary>
        /// Same optional-string initializer signature as the category editor.
        /// </summary>
        void InitFromModel(string t = "");
	}
}
