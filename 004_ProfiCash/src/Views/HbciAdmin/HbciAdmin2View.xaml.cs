/*
 * WPF user control whose code-behind only loads its XAML markup, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class HbciAdmin2View : UserControl
    {
        public HbciAdmin2View()
        {
            InitializeComponent();
        }
    }
}
