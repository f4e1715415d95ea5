using System.Windows.Controls;

namespace ProfiCash.Views
{
	/// <summary>
	/// Interaktionslogik für LogbuchView.xaml
	/// </summary>
	public partial class LogbuchView : UserControl
	{
		/// <summary>
		/// Only the XAML is loaded; the logbook data arrives via binding.
		/// </summary>
		public LogbuchView()
		{
			InitializeComponent();
		}
	}
}
