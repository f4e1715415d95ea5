/*
 * User control code-behind that builds its content from XAML and adds nothing more.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.NewPositionWizard
{
    public partial class AddCustomerPage : UserControl
    {
        public AddCustomerPage()
        {
            InitializeComponent();
        }
    }
}
