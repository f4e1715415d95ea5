/*
 * A WPF UserControl for the RequestToPay history grid, whose constructor calls InitializeComponent
 * to build the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaktionslogik für RequestToPayHistoryGridView.xaml
    /// </summary>
    public partial class RequestToPayHistoryGridView : UserControl
    {
        public RequestToPayHistoryGridView()
        {
            InitializeComponent();
        }
    }
}
