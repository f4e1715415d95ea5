/*
 * Code-behind of a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class InputDialogView : UserControl
    {
        public InputDialogView()
        {
            InitializeComponent();
        }
    }
}
