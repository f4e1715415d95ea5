using System.Windows.Controls;

namespace ProfiCash.Views
{
	/// <summary>
	/// Interaktionslogik für HbciProtocolView.xaml
	/// </summary>
	public partial class HbciProtocolView : UserControl
	{
		/// <summary>
		/// Only the XAML is loaded; the protocol data arrives via binding.
		/// </summary>
		public HbciProtocolView()
		{
			InitializeComponent();
		}
	}
}
