/*
 * A user control whose code does nothing beyond building its XAML-declared content.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Dashboard
{
    public partial class DuePaymentOrderOverviewView : UserControl
    {
        public DuePaymentOrderOverviewView()
        {
            InitializeComponent();
        }
    }
}
