/*
 * Code-behind of the customer ID control in payee and payer administration; only loads XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.RemitteeAndPayerAdmin
{
    public partial class CustomerIDView : UserControl
    {
        public CustomerIDView()
        {
            InitializeComponent();
        }
    }
}
