/*
 * A user control whose code does nothing beyond building its XAML-declared content.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.NewPositionWizard
{
    public partial class SelectCustomerPage : UserControl
    {
        public SelectCustomerPage()
        {
            InitializeComponent();
        }
    }
}
