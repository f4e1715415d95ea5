/*
 * Constructs the print preview selection view, loading its XAML-declared layout when it is
 * created.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class PrintPreviewSelectionView
    {
        public PrintPreviewSelectionView()
        {
            InitializeComponent();
        }
    }
}
