/*
 * A WPF UserControl for the RequestToPay status grid, whose constructor calls InitializeComponent
 * to build the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaktionslogik für RequestToPayStatusGridView.xaml
    /// </summary>
    public partial class RequestToPayStatusGridView : UserControl
    {
        public RequestToPayStatusGridView()
        {
            InitializeComponent();
        }
    }
}
