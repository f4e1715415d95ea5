/*
 * Code-behind of the scheduled order management control: the constructor loads its XAML, and IBAN
 * text edits go to the payment order editor's shared handler.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.PaymentOrder
{
    public partial class ScheduledOrderManagementView : UserControl
    {
        public ScheduledOrderManagementView()
        {
            InitializeComponent();
        }

        private void OnIbanTextChanged(object sender, TextChangedEventArgs e)
        {
            // The cast assumes the handler is attached only to a TextBox; any other sender throws.
            PaymentOrderEditorView.DropChosenAccountWhenTyped((TextBox)sender);
        }
    }
}
