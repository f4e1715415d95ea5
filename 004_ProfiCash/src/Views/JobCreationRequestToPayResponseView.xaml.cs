/*
 * Code-behind of a user control whose constructor only loads its XAML-declared layout and nothing
 * else.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class JobCreationRequestToPayResponseView : UserControl
    {
        public JobCreationRequestToPayResponseView()
        {
            InitializeComponent();
        }
    }
}
