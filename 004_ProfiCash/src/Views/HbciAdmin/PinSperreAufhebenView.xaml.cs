/*
 * WPF user control; its layout and any bindings come from the paired XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class PinSperreAufhebenView : UserControl
    {
        public PinSperreAufhebenView()
        {
            InitializeComponent();
        }
    }
}
