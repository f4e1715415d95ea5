/*
 * A user control whose code does nothing beyond building its XAML-declared content on
 * construction.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Dashboard
{
    public partial class BankAccountsTableOverviewView : UserControl
    {
        public BankAccountsTableOverviewView()
        {
            InitializeComponent();
        }
    }
}
