/*
 * A WPF UserControl for the RequestToPay grid, whose constructor calls InitializeComponent to
 * build the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaktionslogik für RequestToPayGridView.xaml
    /// </summary>
    public partial class RequestToPayGridView : UserControl
    {
        public RequestToPayGridView()
        {
            InitializeComponent();
        }
    }
}
