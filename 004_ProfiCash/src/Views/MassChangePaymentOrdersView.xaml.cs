/*
 * User control code-behind; construction loads the XAML-defined view, and the class adds no
 * behaviour.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaction logic for MassChangePaymentOrdersView.xaml
    /// </summary>
    public partial class MassChangePaymentOrdersView : UserControl
    {
        public MassChangePaymentOrdersView()
        {
            InitializeComponent();
        }

    }
}
