/*
 * Code-behind of a user control whose constructor only loads its XAML-declared layout.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Controls
{
    public partial class PeriodSelectionControlView : UserControl
    {
        public PeriodSelectionControlView()
        {
            InitializeComponent();
        }
    }
}
