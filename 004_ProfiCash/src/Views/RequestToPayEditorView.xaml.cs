using System.Windows;
using System.Windows.Controls;
using ProfiCash.ViewModels;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaktionslogik für RequestToPayEditorView.xaml
    /// </summary>
    public partial class RequestToPayEditorView : UserControl
    {
        /// <summary>
        /// The base type UserControl must match the XAML root, or compilation fails.
        /// </summary>
        public RequestToPayEditorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Typing an IBAN drops the payer account chosen before, as a lookup box of the payer's
        /// accounts does; so the editor takes the IBAN it is handed as a new one instead of looking
        /// it up under that account.
        /// </summary>
        private void OnIbanTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only typing happens while the box has the keyboard focus.
            if (((TextBox)sender).IsKeyboardFocusWithin)
            {
                ((BaseRequestToPayOrderManagementViewModel)DataContext).SelectedCustomerAccountAndBankViewModel = null;
            }
        }
    }
}
