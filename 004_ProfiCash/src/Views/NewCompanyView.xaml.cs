/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaction logic for NewCompanyView.xaml
    /// </summary>
    public partial class NewCompanyView : UserControl
    {
        public NewCompanyView()
        {
            // Without this call the control stays empty.
            InitializeComponent();
        }
    }
}
