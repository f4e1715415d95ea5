/*
 * Only loads this control's XAML markup; no further code-behind is present.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class UpdKontenView : UserControl
    {
        public UpdKontenView()
        {
            InitializeComponent();
        }
    }
}
