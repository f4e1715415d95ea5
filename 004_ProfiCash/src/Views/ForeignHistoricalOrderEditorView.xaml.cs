/*
 * Code-behind of a user control whose constructor only loads its XAML-declared layout.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class ForeignHistoricalOrderEditorView : UserControl
    {
        public ForeignHistoricalOrderEditorView()
        {
            InitializeComponent();
        }
    }
}
