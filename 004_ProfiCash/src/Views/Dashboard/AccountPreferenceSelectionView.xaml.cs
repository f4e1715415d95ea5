/*
 * User control code-behind that builds its content from XAML and adds no behaviour.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Dashboard
{
    public partial class AccountPreferenceSelectionView : UserControl
    {
        public AccountPreferenceSelectionView()
        {
            InitializeComponent();
        }
    }
}
