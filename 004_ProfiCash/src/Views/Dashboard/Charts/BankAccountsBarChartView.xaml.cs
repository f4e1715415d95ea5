/*
 * Code-behind with no logic of its own; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Dashboard.Charts
{
    public partial class BankAccountsBarChartView : UserControl
    {
        public BankAccountsBarChartView()
        {
            InitializeComponent();
        }
    }
}
