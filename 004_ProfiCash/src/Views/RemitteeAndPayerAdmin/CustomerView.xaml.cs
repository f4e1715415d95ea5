using System.Windows.Controls;

namespace ProfiCash.Views.RemitteeAndPayerAdmin
{
    /// <summary>
    /// Interaction logic for CustomerView
    /// </summary>
    public partial class CustomerView : UserControl
    {
        /// <summary>
        /// Code-behind holds no logic; the control is built from XAML only.
        /// </summary>
        public CustomerView()
        {
            InitializeComponent();
        }
    }
}
