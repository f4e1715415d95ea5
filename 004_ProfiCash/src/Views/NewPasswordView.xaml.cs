/*
 * Constructs the new password view by loading its XAML-declared layout.
 */
using System.Windows;

namespace ProfiCash.Views
{
    public partial class NewPasswordView
    {
        public NewPasswordView()
        {
            InitializeComponent();
        }
    }
}
