using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Views.User
{
    public partial class FunctionProfileView : UserControl
    {
        public FunctionProfileView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model acts on the page or the function chosen last, and the functions list
        /// chooses its first function whenever a page is chosen; so a double click first hands the
        /// clicked list's row back, and then acts on that row.
        /// </summary>
        private void OnRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            BindingOperations.GetBindingExpression(((TableView)sender).DataControl, GridControl.SelectedItemProperty)?.UpdateSource();
        }
    }
}
