/*
 * A user control whose code does nothing beyond building its XAML-declared content.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Evaluations
{
    public partial class AccountPreviewView : UserControl
    {
        public AccountPreviewView()
        {
            InitializeComponent();
        }
    }
}
