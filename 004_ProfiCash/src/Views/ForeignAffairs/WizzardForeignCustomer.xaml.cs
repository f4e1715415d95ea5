/*
 * User control code-behind that builds its content from XAML and adds nothing more.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.ForeignAffairs
{
    public partial class WizzardForeignCustomer : UserControl
    {
        public WizzardForeignCustomer()
        {
            InitializeComponent();
        }
    }
}
