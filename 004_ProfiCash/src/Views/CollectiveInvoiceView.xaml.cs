/*
 * Code-behind for a WPF user control: construction loads the XAML-defined layout, and nothing else
 * runs here.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    using ProfiCash.ViewModels;

    /// <summary>
    /// Interaction logic for CollectiveInvoiceView.xaml
    /// </summary>
    public partial class CollectiveInvoiceView : UserControl
    {
        public CollectiveInvoiceView()
        {
            InitializeComponent();
        }
    }
}
