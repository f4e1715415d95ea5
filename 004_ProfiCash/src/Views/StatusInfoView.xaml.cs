/*
 * Code-behind of the status info control; construction only loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class StatusInfoView : UserControl
    {
        public StatusInfoView()
        {
            InitializeComponent();
        }
    }
}
