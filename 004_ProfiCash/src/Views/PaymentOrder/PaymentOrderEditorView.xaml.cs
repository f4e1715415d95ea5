using System.Windows.Controls;

namespace ProfiCash.Views.PaymentOrder
{
    public partial class PaymentOrderEditorView : UserControl
    {
        public PaymentOrderEditorView()
        {
            InitializeComponent();
        }
    }
}
