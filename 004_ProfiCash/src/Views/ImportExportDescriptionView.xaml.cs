using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ProfiCash.ViewModels;

namespace ProfiCash.Views
{
    public partial class ImportExportDescriptionView : UserControl
    {
        public ImportExportDescriptionView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// The preview shows a column per entry of the view model's PreviewColumns, which it makes
        /// anew whenever the example file's fields change.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is ImportExportDescriptionViewModel oldViewModel)
            {
                oldViewModel.PreviewColumns.CollectionChanged -= OnPreviewColumnsChanged;
            }
            if (e.NewValue is ImportExportDescriptionViewModel viewModel)
            {
                viewModel.PreviewColumns.CollectionChanged += OnPreviewColumnsChanged;
            }
            ShowPreviewColumns();
        }

        private void OnPreviewColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ShowPreviewColumns();
        }

        /// <summary>
        /// Each preview row is an ExpandoObject keyed by the fields' names, so a column binds its
        /// field name as a property of the row.
        /// </summary>
        private void ShowPreviewColumns()
        {
            previewGrid.Columns.Clear();
            if (DataContext is ImportExportDescriptionViewModel viewModel)
            {
                foreach (var column in viewModel.PreviewColumns)
                {
                    previewGrid.Columns.Add(new DataGridTextColumn
                    {
                        Header = column.Header,
                        Binding = new Binding(column.FieldName) { Mode = BindingMode.OneWay },
                    });
                }
            }
        }
    }
}
