/*
 * Code-behind with no logic of its own; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class DataReportingInputZ8View : UserControl
    {
        public DataReportingInputZ8View()
        {
            InitializeComponent();
        }
    }
}
