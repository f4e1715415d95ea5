/*
 * User control whose constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class MaintenanceModeView : UserControl
    {
        public MaintenanceModeView()
        {
            InitializeComponent();
        }
    }
}
