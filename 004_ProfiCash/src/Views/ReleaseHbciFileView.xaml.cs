/*
 * Code-behind of the HBCI file release control; construction only loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class ReleaseHbciFileView : UserControl
    {
        public ReleaseHbciFileView()
        {
            InitializeComponent();
        }
    }
}
