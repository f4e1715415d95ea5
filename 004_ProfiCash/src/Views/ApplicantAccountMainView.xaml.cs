/*
 * Only loads this control's XAML markup; the code-behind adds no further behaviour.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class ApplicantAccountMainView : UserControl
    {
        public ApplicantAccountMainView()
        {
            InitializeComponent();
        }
    }
}
