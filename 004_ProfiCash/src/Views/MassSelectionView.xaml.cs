using System.Windows.Controls;

namespace ProfiCash.Views
{
	/// <summary>
	/// Interaktionslogik für MassSelectionView.xaml
	/// </summary>
	public partial class MassSelectionView : UserControl
	{
		/// <summary>
		/// Only the XAML is loaded; the selection state comes from binding.
		/// </summary>
		public MassSelectionView()
		{
			InitializeComponent();
		}
	}
}
