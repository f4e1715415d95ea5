/*
 * Code-behind of the print document selection control; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class PrintDocumentSelectionView : UserControl
    {
        public PrintDocumentSelectionView()
        {
            InitializeComponent();
        }
    }
}
