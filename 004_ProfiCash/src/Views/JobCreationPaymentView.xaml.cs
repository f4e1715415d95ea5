/*
 * Code-behind for a WPF user control whose whole layout comes from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaction logic for JobCreationPaymentView.xaml
    /// </summary>
    public partial class JobCreationPaymentView : UserControl
    {
        public JobCreationPaymentView()
        {
            // Builds the content declared in the XAML markup.
            InitializeComponent();
        }
    }
}
