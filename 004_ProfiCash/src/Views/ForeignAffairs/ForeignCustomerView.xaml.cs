/*
 * Code-behind with no logic of its own; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.ForeignAffairs
{
    public partial class ForeignCustomerView : UserControl
    {
        public ForeignCustomerView()
        {
            InitializeComponent();
        }
    }
}
