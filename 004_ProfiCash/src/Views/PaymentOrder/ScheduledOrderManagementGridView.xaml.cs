/*
 * User control code-behind that builds its content from XAML and adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.PaymentOrder
{
    public partial class ScheduledOrderManagementGridView : UserControl
    {
        public ScheduledOrderManagementGridView()
        {
            InitializeComponent();
        }
    }
}
