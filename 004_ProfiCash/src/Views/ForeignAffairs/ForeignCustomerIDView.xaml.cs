/*
 * A user control whose code does nothing beyond building its XAML-declared content.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.ForeignAffairs
{
    public partial class ForeignCustomerIDView : UserControl
    {
        public ForeignCustomerIDView()
        {
            InitializeComponent();
        }
    }
}
