/*
 * WPF user control whose only code is building its XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class UserParameterView : UserControl
    {
        public UserParameterView()
        {
            // Loads the XAML-defined content, so it must run before anything reads its named
            // elements.
            InitializeComponent();
        }
    }
}
