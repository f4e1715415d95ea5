/*
 * Code-behind of a user control whose constructor only loads its XAML-declared layout.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.PaymentOrder
{
    public partial class ImputedOrderGridView : UserControl
    {
        public ImputedOrderGridView()
        {
            InitializeComponent();
        }
    }
}
