/*
 * Only loads this control's XAML markup; the code-behind adds no further behaviour.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.ForeignAffairs
{
    public partial class ForeignPayerView : UserControl
    {
        public ForeignPayerView()
        {
            InitializeComponent();
        }
    }
}
