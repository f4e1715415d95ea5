/*
 * Only loads this control's XAML markup; the code-behind adds no further behaviour.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.NewPositionWizard
{
    public partial class AddAccountPage : UserControl
    {
        public AddAccountPage()
        {
            InitializeComponent();
        }
    }
}
