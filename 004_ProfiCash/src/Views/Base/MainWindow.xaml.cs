using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.Views.Base
{
    /// <summary>
    /// The main window: the ribbon, the docked views and the status bar of the main window view
    /// model, which the bootstrapper makes its DataContext.
    /// </summary>
    public partial class MainWindow : DXWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// The view model rebuilds the bound drop zones off the UI thread after each login, under
        /// the collection's lock, so their collection takes changes from any thread.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is MainWindowViewModel viewModel)
            {
                BindingOperations.EnableCollectionSynchronization(viewModel.FileDragAndDropZones, viewModel.FileDragAndDropZones);
            }
        }

        /// <summary>
        /// F9 and Ctrl+F4 anywhere in the window go to the view model's key command.
        /// </summary>
        private void OnMainWindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            ExecuteKeyCommand((DataContext as MainWindowViewModel)?.MainWindowPreviewKeyDownCommand, e);
        }

        /// <summary>
        /// Escape in the docking area goes to the view model's key command of the docked views.
        /// </summary>
        private void OnDocumentGroupPreviewKeyDown(object sender, KeyEventArgs e)
        {
            ExecuteKeyCommand((DataContext as MainWindowViewModel)?.DocumentGroupPreviewKeyDownCommand, e);
        }

        private static void ExecuteKeyCommand(ICommand command, KeyEventArgs e)
        {
            if (command != null && command.CanExecute(e))
            {
                command.Execute(e);
            }
        }
    }
}
