/*
 * Code-behind with no logic of its own; the constructor just loads the control's XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Dashboard
{
    public partial class DuePaymentPeriodPreferenceView : UserControl
    {
        public DuePaymentPeriodPreferenceView()
        {
            InitializeComponent();
        }
    }
}
