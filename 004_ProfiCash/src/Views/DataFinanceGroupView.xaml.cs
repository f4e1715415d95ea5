using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaction logic for DataFinanceGroupView.xaml
    /// </summary>
    public partial class DataFinanceGroupView : UserControl
    {
        /// <summary>
        /// The markup is built by InitializeComponent; no other code-behind logic lives here.
        /// </summary>
        public DataFinanceGroupView()
        {
            InitializeComponent();
        }
    }
}
