/*
 * WPF user control code-behind whose constructor only loads the layout defined in its XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Views
{
    public partial class VoPCustomerUpdateView : UserControl
    {
        public VoPCustomerUpdateView()
        {
            InitializeComponent();
        }
    }
}
