/*
 * Only loads this control's XAML markup; no further code-behind is present.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class BankEditorView : UserControl
    {
        public BankEditorView()
        {
            InitializeComponent();
        }
    }
}
