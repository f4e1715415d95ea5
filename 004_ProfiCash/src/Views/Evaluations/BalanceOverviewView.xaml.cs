/*
 * Code-behind with no logic of its own; the constructor just loads the XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Evaluations
{
    public partial class BalanceOverviewView : UserControl
    {
        public BalanceOverviewView()
        {
            InitializeComponent();
        }
    }
}
