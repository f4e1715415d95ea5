using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaction logic for LoggedInUserView.xaml
    /// </summary>
    public partial class LoggedInUserView : UserControl
    {
        /// <summary>
        /// Loads the XAML layout. The control holds no logic, because the current-user display
        /// comes from its separately bound model.
        /// </summary>
        public LoggedInUserView()
        {
            InitializeComponent();
        }
    }
}
