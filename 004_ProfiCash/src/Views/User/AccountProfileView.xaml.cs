/*
 * Code-behind of the account profile control; construction only loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.User
{
    public partial class AccountProfileView : UserControl
    {
        public AccountProfileView()
        {
            InitializeComponent();
        }
    }
}
