/*
 * User control with no behaviour in code; everything it shows is declared in its XAML.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin.NewHbciIdWizzard
{
    public partial class HbciWizzard1 : UserControl
    {
        public HbciWizzard1()
        {
            // Builds the elements declared in XAML; named elements are null before this call.
            InitializeComponent();
        }
    }
}
