/*
 * Code-behind of the PDF print preview control; construction only loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Print
{
    public partial class PdfPrintPreviewView : UserControl
    {
        public PdfPrintPreviewView()
        {
            InitializeComponent();
        }
    }
}
