using System.Windows.Controls;
using ProfiCash.ViewModels.PaymentOrder;

namespace ProfiCash.Views.PaymentOrder
{
    public partial class PaymentOrderEditorView : UserControl
    {
        public PaymentOrderEditorView()
        {
            InitializeComponent();
        }

        private void OnIbanTextChanged(object sender, TextChangedEventArgs e)
        {
            DropChosenAccountWhenTyped((TextBox)sender);
        }

        /// <summary>
        /// Typing an IBAN drops the payee account chosen before, as a lookup box of the payee's
        /// accounts does; so the editor takes the IBAN it is handed as a new one instead of looking
        /// it up under that account. The standing order editor's IBAN box does the same.
        /// </summary>
        internal static void DropChosenAccountWhenTyped(TextBox ibanBox)
        {
            // Only typing happens while the box has the keyboard focus.
            if (ibanBox.IsKeyboardFocusWithin)
            {
                ((BaseOrderManagementViewModel)ibanBox.DataContext).SelectedCustomerAccountAndBankViewModel = null;
            }
        }
    }
}
