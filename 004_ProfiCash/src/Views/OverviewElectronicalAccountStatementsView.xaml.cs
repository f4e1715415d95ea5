/*
 * Constructs OverviewElectronicalAccountStatementsView, loading its XAML-declared layout through
 * InitializeComponent when created.
 */
using System.Windows;

namespace ProfiCash.Views
{
    public partial class OverviewElectronicalAccountStatementsView
    {
        public OverviewElectronicalAccountStatementsView()
        {
            InitializeComponent();
        }
    }
}
