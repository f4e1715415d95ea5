using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaction logic for LoginView.xaml
    /// </summary>
    public partial class LoginView : UserControl
    {
        /// <summary>
        /// Keep this constructor free of sign-in logic. The separately bound model handles the
        /// password and password-change work.
        /// </summary>
        public LoginView()
        {
            // Named elements from the XAML exist only after this call, so any code that touches
            // them must follow it.
            InitializeComponent();
        }
    }
}
