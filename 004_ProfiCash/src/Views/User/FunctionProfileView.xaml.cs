using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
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

        /// <summary>
        /// Saving refills the template and profile lists (Clear, then AddRange), and a box whose
        /// list is emptied drops its entry; that empty entry is no choice of the user's. So the
        /// template box hands back only an entry chosen, and shows the view model's entry again
        /// once the view model is done.
        /// </summary>
        private void OnTemplateChanged(object sender, SelectionChangedEventArgs e)
        {
            var box = (ComboBox)sender;
            var binding = BindingOperations.GetBindingExpression(box, Selector.SelectedItemProperty);
            if (box.SelectedItem != null)
            {
                binding?.UpdateSource();
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(() => binding?.UpdateTarget()));
            }
        }

        /// <summary>
        /// The profile box hands back the name typed or chosen; an empty name while its list is
        /// empty waits until the view model is done: is the list refilled, the box shows the view
        /// model's name again, else the empty name is handed back.
        /// </summary>
        private void OnProfileTextChanged(object sender, TextChangedEventArgs e)
        {
            var box = (ComboBox)sender;
            var binding = BindingOperations.GetBindingExpression(box, ComboBox.TextProperty);
            if (box.Items.Count > 0 || box.Text.Length > 0)
            {
                binding?.UpdateSource();
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (box.Items.Count > 0)
                    {
                        binding?.UpdateTarget();
                    }
                    else
                    {
                        binding?.UpdateSource();
                    }
                }));
            }
        }
    }
}
