/*
 * Code-behind of the user control; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.User
{
    public partial class UserView : UserControl
    {
        public UserView()
        {
            InitializeComponent();
        }
    }
}
