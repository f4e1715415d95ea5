/*
 * Only loads this control's XAML markup; the code-behind adds no further behaviour.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class AliasVerwaltenView : UserControl
    {
        public AliasVerwaltenView()
        {
            InitializeComponent();
        }
    }
}
