/*
 * User control code-behind that builds its content from XAML and adds nothing more.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.PaymentOrder
{
    public partial class DueOrdersGridView : UserControl
    {
        public DueOrdersGridView()
        {
            InitializeComponent();
        }
    }
}
