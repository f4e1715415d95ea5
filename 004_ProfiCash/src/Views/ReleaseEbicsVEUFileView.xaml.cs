/*
 * Code-behind of the ReleaseEbicsVEUFile control; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class ReleaseEbicsVEUFileView : UserControl
    {
        public ReleaseEbicsVEUFileView()
        {
            InitializeComponent();
        }
    }
}
