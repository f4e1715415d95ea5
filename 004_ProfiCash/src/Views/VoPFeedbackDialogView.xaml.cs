/*
 * WPF user control whose constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class VoPFeedbackDialogView : UserControl
    {
        public VoPFeedbackDialogView()
        {
            InitializeComponent();
        }
    }
}
