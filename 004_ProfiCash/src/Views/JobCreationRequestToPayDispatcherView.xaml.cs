/*
 * User control code-behind that builds its content from XAML and adds no behaviour at all.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class JobCreationRequestToPayDispatcherView : UserControl
    {
        public JobCreationRequestToPayDispatcherView()
        {
            InitializeComponent();
        }
    }
}
