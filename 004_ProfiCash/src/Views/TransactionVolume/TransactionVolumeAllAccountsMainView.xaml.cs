/*
 * Code-behind for a WPF user control that gives its DevExpress grid table view a Ctrl+F shortcut,
 * which opens the view's search panel and then moves keyboard focus back to the view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Ribbon;
using ProfiCash.Common;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Views.TransactionVolume
{
    public partial class TransactionVolumeAllAccountsMainView : UserControl
    {
        public TransactionVolumeAllAccountsMainView()
        {
            InitializeComponent();
        }

        private void TableView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only plain Ctrl counts, because the equality check rejects Ctrl+Shift+F or
            // Ctrl+Alt+F.
            if (e.Key == Key.F && Keyboard.Modifiers == ModifierKeys.Control)
            {
                var command = new TableViewCommands(TransactionsAllAccountsTableView);
                command.ShowSearchPanel.Execute(null);
                TransactionsAllAccountsTableView.Focus();
            }
        }
    }
}
