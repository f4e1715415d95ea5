/*
 * User control code-behind that builds its content from XAML and adds nothing more.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class CashManagementParameterView : UserControl
    {
        public CashManagementParameterView()
        {
            InitializeComponent();
        }
    }
}
