/*
 * User control code-behind that builds its content from XAML and adds nothing more.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.ForeignAffairs
{
    public partial class BankRoutingCodeView : UserControl
    {
        public BankRoutingCodeView()
        {
            InitializeComponent();
        }
    }
}
