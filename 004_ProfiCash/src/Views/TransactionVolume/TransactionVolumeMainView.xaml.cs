/*
 * Code-behind for the transaction list view. It opens the TransactionsTableView search panel when
 * Ctrl+F is pressed in the table view, then focuses that table.
 */
using System.Windows.Input;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Views.TransactionVolume
{
    /// <summary>
    /// Interaction logic for TransactionVolumeMainView
    /// </summary>
    public partial class TransactionVolumeMainView
    {
        public TransactionVolumeMainView()
        {
            InitializeComponent();
        }

        private void TableView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl+Shift+F does not open the search
            // panel.
            if (e.Key == System.Windows.Input.Key.F && Keyboard.Modifiers == ModifierKeys.Control)
            {
                var commands = new TableViewCommands(TransactionsTableView);
                commands.ShowSearchPanel.Execute(null);
                TransactionsTableView.Focus();
            }
        }
    }
}
