/*
 * Code-behind of a user control whose constructor only loads its XAML-declared layout and nothing
 * more.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Dashboard
{
    public partial class AccountPreferenceSelectionWithChartOptionsView : UserControl
    {
        public AccountPreferenceSelectionWithChartOptionsView()
        {
            InitializeComponent();
        }
    }
}
