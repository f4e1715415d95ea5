/*
 * Code-behind of the purpose editor control; construction only loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class PurposeEditorView : UserControl
    {
        public PurposeEditorView()
        {
            InitializeComponent();
        }
    }
}
