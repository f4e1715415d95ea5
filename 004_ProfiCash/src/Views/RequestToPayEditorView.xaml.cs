using System.Windows;
using System.Windows.Controls;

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
    }
}
