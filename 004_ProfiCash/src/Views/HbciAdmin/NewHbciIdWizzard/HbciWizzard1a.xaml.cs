/*
 * Code-behind for a user control that does nothing beyond building its XAML content.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin.NewHbciIdWizzard
{
    public partial class HbciWizzard1a : UserControl
    {
        public HbciWizzard1a()
        {
            InitializeComponent();
        }
    }
}
