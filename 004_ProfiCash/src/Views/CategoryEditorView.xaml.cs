/*
 * Code-behind of a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class CategoryEditorView : UserControl
    {
        public CategoryEditorView()
        {
            InitializeComponent();
        }
    }
}
