/*
 * A user control whose code does nothing beyond building its XAML-declared content.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class JobCreationRequestToPayView : UserControl
    {
        public JobCreationRequestToPayView()
        {
            InitializeComponent();
        }
    }
}
