/*
 * Code-behind with no logic of its own; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.PaymentOrder
{
    public partial class PaymentOrderGridView : UserControl
    {
        public PaymentOrderGridView()
        {
            InitializeComponent();
        }
    }
}
