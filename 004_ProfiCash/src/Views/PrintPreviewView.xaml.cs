/*
 * Code-behind of the print preview control; construction only loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class PrintPreviewView : UserControl
    {
        public PrintPreviewView()
        {
            InitializeComponent();
        }
    }
}
