/*
 * User control code-behind that builds its content from XAML and adds nothing.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class DataReportingGridView : UserControl
    {
        public DataReportingGridView()
        {
            InitializeComponent();
        }
    }
}
