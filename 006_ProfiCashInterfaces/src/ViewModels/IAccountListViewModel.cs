using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	/// <summary>
	/// Interface for the account list view model.
	/// Represents the view model for managing a list of accounts.
	/// </summary>
	public interface IAccountListViewModel : IDockingViewModel
	{
		/// <summary>
		/// Must run before the view is used, so the list is filled.
		/// </summary>
		void Init();
        /// <summary>
        /// Starts creating an account from the list view.
        /// </summary>
        void NewAccount();
    }
}
