/*
 * Only loads this control's XAML markup; the code-behind adds no further behaviour.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class EbicsKeyAdministrationView : UserControl
    {
        public EbicsKeyAdministrationView()
        {
            InitializeComponent();
        }
    }
}
