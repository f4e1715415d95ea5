/*
 * User control code-behind that builds its content from XAML, nothing more.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class LicenseInfoView : UserControl
    {
        public LicenseInfoView()
        {
            InitializeComponent();
        }
    }
}
