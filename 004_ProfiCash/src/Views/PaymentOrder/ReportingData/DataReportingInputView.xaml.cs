/*
 * Only loads this control's XAML markup; the code-behind adds no further behaviour at all.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.PaymentOrder.ReportingData
{
    public partial class DataReportingInputView : UserControl
    {
        public DataReportingInputView()
        {
            InitializeComponent();
        }
    }
}
