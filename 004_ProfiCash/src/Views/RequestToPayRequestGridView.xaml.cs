/*
 * A WPF UserControl for the RequestToPay request grid, whose constructor calls InitializeComponent
 * to build the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaktionslogik für RequestToPayRequestGridView.xaml
    /// </summary>
    public partial class RequestToPayRequestGridView : UserControl
    {
        public RequestToPayRequestGridView()
        {
            InitializeComponent();
        }
    }
}
