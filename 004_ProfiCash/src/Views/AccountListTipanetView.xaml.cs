/*
 * A user control whose code does nothing beyond building its XAML-declared content.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class AccountListTipanetView : UserControl
    {
        public AccountListTipanetView()
        {
            InitializeComponent();
        }
    }
}
