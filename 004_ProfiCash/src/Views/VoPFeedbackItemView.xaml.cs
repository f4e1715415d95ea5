/*
 * WPF user control code-behind that only initializes its XAML-defined components when constructed.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Views
{
    public partial class VoPFeedbackItemView : UserControl
    {
        public VoPFeedbackItemView()
        {
            InitializeComponent();
        }
    }
}
