using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	/// <summary>
	/// Represents the view model for the Ask5Dialog.
	/// </summary>
	public interface IAsk5DialogViewModel : IDockingViewModel
	{
		/// <summary>
		/// ButtonPressed and CheckBoxIsChecked are read back after the dialog closes; both are
		/// ints.
		/// </summary>
		int ButtonPressed { get; }
		int CheckBoxIsChecked { get; }
		/// <summary>
		/// Five button labels, the message text, an action code and the checkbox label with its
		/// initial state.
		/// </summary>
		void Init(string defaultButtonText, string button1Text, string button2Text, string button3Text, string button4Text, string text, int action, string textCheckBox, int isChecked);
    }
}
