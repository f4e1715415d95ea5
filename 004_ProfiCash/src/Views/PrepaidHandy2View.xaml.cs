using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaction logic for PrepaidHandy2View.xaml
    /// </summary>
    public partial class PrepaidHandy2View : UserControl
    {
        /// <summary>
        /// A layout-only shell for mobile top-ups. Behaviour lives in the separately bound model.
        /// </summary>
        public PrepaidHandy2View()
        {
            InitializeComponent();
        }
    }
}
