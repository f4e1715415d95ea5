/*
 * User control code-behind that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
	public partial class MandatesGenerationView : UserControl
	{
		public MandatesGenerationView()
		{
			InitializeComponent();
		}
	}
}
