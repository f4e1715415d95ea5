/*
 * A user control whose code does nothing beyond building its XAML-declared content on
 * construction.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.PaymentOrder
{
    public partial class MassOrderCustomerSelectionView : UserControl
    {
        public MassOrderCustomerSelectionView()
        {
            InitializeComponent();
        }
    }
}
