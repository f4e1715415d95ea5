using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaktionslogik für PositionListView.xaml
    /// </summary>
    public partial class PositionListView : UserControl
    {
        /// <summary>
        /// A layout-only shell for the payment item list. Keep it free of logic so the bound model
        /// owns it.
        /// </summary>
        public PositionListView()
        {
            InitializeComponent();
        }
    }
}
