/*
 * A user control whose code does nothing beyond building its XAML content.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class ForeignOrderGroupView : UserControl
    {
        public ForeignOrderGroupView()
        {
            InitializeComponent();
        }
    }
}
